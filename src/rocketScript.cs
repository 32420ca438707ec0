/*
 * Runs the rocket through cycles of building, launching, crashing and resetting, and publishes the
 * static launched and bearAlive flags that the thruster scripts read. Update pulls the rocket
 * toward the ground object and scales the camera and info text with its distance. On Space it
 * gathers every object tagged part and ties each one to the rocket with a FixedJoint2D. Hitting a
 * planet or pressing R calls Boom, which destroys the parts and marks the bear dead; a left-click
 * then plants a flag and schedules Reset, which restores the start pose and the building state.
 */
using UnityEngine;

public class rocketScript : MonoBehaviour {


    float distanceToThruster;
    float distanceToGround;
    public GameObject[] parts;
    public float[] distances;
    public FixedJoint2D[] joints;
    GameObject launchPad;
    Camera mainCam;
    GameObject ground, ground2, ground3, ground4,ground5;
    TextMesh infoText, infoText2,infoText3;
    public GameObject indicator;




    Vector3 startPos;
    Quaternion startRot;

    public AudioSource kasausMusa;
    public AudioSource lentoMusa;
    public GameObject explosion;
    public static bool bearAlive;
    public GameObject flag;
    int tryNumber;
    public static bool launched;
    public GameObject flyingBear;

    

	// Use this for initialization
	void Start () {
        // Static fields keep their values across scene loads, so Start sets them again.
        launched = false;
        tryNumber = 0;
        bearAlive = true;
 
        kasausMusa.volume = 0.5f;
        lentoMusa.volume = 0;
        startPos = transform.position;
        startRot = transform.rotation;
        launchPad = GameObject.Find("LaunchPad");
        mainCam = GameObject.Find("Main Camera").GetComponent<Camera>();
        ground = GameObject.Find("ground");
        ground2 = GameObject.Find("ground2");
        ground3 = GameObject.Find("ground3");
        ground4 = GameObject.Find("ground4");
        ground5 = GameObject.Find("ground5");
        infoText = GameObject.Find("infoText").GetComponent<TextMesh>();
        infoText2 = GameObject.Find("infoText2").GetComponent<TextMesh>();
        infoText3 = GameObject.Find("infoText3").GetComponent<TextMesh>();
        indicator = GameObject.Find("indicator");

	}

    void Reset()
    {
        // The counter shows in the info text as the volunteer number; the first reset turns 0 into
        // 1.
        tryNumber += 1;
        kasausMusa.volume = 1;
        lentoMusa.volume = 0;
          transform.position = startPos;
          transform.rotation = startRot;
          GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
          // A trail time of 0 clears the flight trail; launching sets it back to 99.
          GetComponent<TrailRenderer>().time = 0;
          GetComponent<Renderer>().enabled = true;
          infoText.GetComponent<Renderer>().enabled = true;
          infoText2.GetComponent<Renderer>().enabled = true;
          infoText3.GetComponent<Renderer>().enabled = false;
          bearAlive = true;
        
    }
    void ChangeNormalCam()
    {
        GameObject.Find("Main Camera").GetComponent<Camera>().enabled = true;
        GameObject.Find("KarhuCam").GetComponent<Camera>().enabled = false;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "planet")
        {
            // The rocket is frozen before Boom so it stays at the crash point, where the flag
            // later appears.
            GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            kasausMusa.volume = 1;
            lentoMusa.volume = 0;
            Boom();
        }
    }

    void Boom()
    {
        // joints and parts share indices; Space sizes joints to parts.
        for (int i = 0; i < parts.Length; i++)
        {
            Destroy(joints[i]);
            Destroy(parts[i]);
        }

        Instantiate(flyingBear, transform.position, transform.rotation);
        Instantiate(explosion, transform.position, transform.rotation);
        GetComponent<Renderer>().enabled = false;
        infoText.GetComponent<Renderer>().enabled = false;
        infoText2.GetComponent<Renderer>().enabled = false;
        infoText3.GetComponent<Renderer>().enabled = true;
        launched = false;
        bearAlive = false;
    }






    // Update is called once per frame
    void Update()
    {
        // Jos kuoli niin resetti
        if (Input.GetKeyDown(KeyCode.Mouse0) && !bearAlive && !IsInvoking("Reset"))
        {
            // IsInvoking keeps repeated clicks during the two-second wait from planting more flags
            // or scheduling Reset twice.
            Instantiate(flag, transform.position, transform.rotation);
            Invoke("Reset", 2);
        }
        if (Input.GetKey(KeyCode.R) && bearAlive)
        {
            // R is read with GetKey, yet this fires once per hold, because Boom clears bearAlive
            // on the first frame.
            Boom();
            Invoke("Reset", 2);
        }

        if (Input.GetKey(KeyCode.M))
        {
            // Holding M switches to the FarCam view; FarCam is looked up by name on every frame.
            mainCam.enabled = false;
            GameObject.Find("FarCam").GetComponent<Camera>().enabled = true;
            
        }
        else
        {

            mainCam.enabled = true;
            GameObject.Find("FarCam").GetComponent<Camera>().enabled = false;
            
        }





        infoText.text = "Volunteer #"+tryNumber.ToString()+"\nScrap: "+DataRepo.scrap+"\nVodka: "+DataRepo.vodka;
        // This scale uses the distance from the previous frame, because it is recomputed below; at
        // 200 it is 0.4 + 1 = 1.4.
        infoText.transform.localScale = new Vector3(0.4f + distanceToGround /200, 0.4f + distanceToGround / 200, 1);
        // Gravitaatio aina päälle
        GetComponent<Rigidbody2D>().AddForce((ground.transform.position - transform.position).normalized * 30);
        // The distance is measured to the ground object's position minus 51, and the camera zooms
        // out with it: at 150 the orthographic size is 150 / 30 + 5 = 10.
        distanceToGround = Vector3.Distance(transform.position, ground.transform.position)-51;
        mainCam.orthographicSize = (distanceToGround/30) + 5;
        // Katsotaaam onko osia...
        if (Input.GetKeyDown(KeyCode.Space) && !launched)
        {
            // Parts are collected on the Space that launches, and joints and distances sized to them.
            parts = GameObject.FindGameObjectsWithTag("part");
            joints = new FixedJoint2D[parts.Length];
            distances = new float[parts.Length];
            // With no tagged parts nothing launches, and the arrays are left empty.
            if (parts.Length > 0)
            {
                launched = true;
                kasausMusa.volume = 0;
                lentoMusa.volume = 1;
                GetComponent<TrailRenderer>().time = 99;
                for (int i = 0; i < parts.Length; i++)
                {
                    // Joints are added to the rocket itself, with the part's body as the connected
                    // one.
                    FixedJoint2D newFixedJoint2D = gameObject.AddComponent(typeof(FixedJoint2D)) as FixedJoint2D;
                    newFixedJoint2D.connectedBody = parts[i].GetComponent<Rigidbody2D>();
                    joints[i] = newFixedJoint2D;
                }
            
            }
            
        }

        // On every frame a joint holds only while its part is within 3 units, so a part pushed
        // farther drifts free and is held again once it comes back within range. Parts already
        // destroyed are skipped.
        for (int i = 0; i < parts.Length; i++)
        {
            if (parts.Length > 0 && parts[i] != null)
            {
                distances[i] = Vector3.Distance(transform.position, parts[i].transform.position);
                if (distances[i] < 3)
                {
                    joints[i].enabled = true;
                }
                else
                {
                    joints[i].enabled = false;
                }
            }
        }
        
	





    }
}
