/*
 * Drives one placeable thruster. Before launch, the player hovers over it to load fuel into its
 * force with the scroll wheel, turn it by 45 degrees with the right button, and bind it to
 * whatever key is held. Space makes it and the Rocket dynamic and records its pose; after that,
 * holding the bound key burns force and pushes the thruster. A left-click after the death, read
 * through rocketScript's static flags, freezes it back at the recorded pose, and touching a planet
 * destroys it.
 */
using UnityEngine;

public class ThrusterProgramScript : MonoBehaviour {

    public float force;

    public KeyCode key;
    public KeyCode currentKey;
    TextMesh text;
    bool used;
    bool launched;
    float fuse;
    GameObject ground;
    float distanceToGround;

    Vector3 screenPoint;
    Vector3 scanPos;
    Vector3 offset;
    /// <summary>
    /// Shared by every thruster; set on a right-button press and cleared on release, but in
    /// OnMouseOver only while the pointer is over a thruster.
    /// </summary>
    public static bool turning;


    public ParticleSystem explosion;

    Vector3 startPos;
    Quaternion startRot;

    public AudioSource kasausMusa;
    public AudioSource lentoMusa;
    public AudioSource audioSource;
    public AudioClip sound;
    

	// Use this for initialization
	void Start () {
        currentKey = KeyCode.LeftArrow;
        
        audioSource = GetComponent<AudioSource>();
        ground = GameObject.Find("ground");
        // Force starts at zero whatever the inspector holds and is filled only from fuel.
        force = 0;
        kasausMusa = GameObject.Find("KasausMusa").GetComponent<AudioSource>();
        lentoMusa = GameObject.Find("LentoMusa").GetComponent<AudioSource>();
	}

    void OnGUI()
    {

        // The label is looked up anew on each OnGUI call; it shows the bound key and the force
        // rounded to whole units.
        text = transform.Find("text").GetComponent<TextMesh>();
        text.text = currentKey.ToString() + "\n" + force.ToString("f0");
    }
    /// <summary>
    /// Scans KeyCode values from 0 up to the count of enum names and returns the first one held that
    /// is not a mouse button, or None.
    /// </summary>
    KeyCode FetchKey()
    {
        
        
        int valuesLength = System.Enum.GetNames(typeof(KeyCode)).Length;
        for (int i = 0; i < valuesLength; i++)
        {
            if (Input.GetKey((KeyCode)i) && !((KeyCode)i).ToString().StartsWith("Mouse"))
            {
                return (KeyCode)i;
            }
            
        }
        return KeyCode.None;
    }




    void OnMouseOver()
    {
        // Scroll back moves 10 force back into fuel while the thruster holds at least 10.
        if (Input.GetAxis("Mouse ScrollWheel") < 0) // back
        {
            if (force >= 10)
            {
                force -= 10;
                DataRepo.fuel += 10;
                Debug.Log("TESTI");
            }
        }
        else if (Input.GetAxis("Mouse ScrollWheel") > 0) // forward
        {

            // Each scrolled frame moves exactly 10 between fuel and force, so scrolling never
            // changes their sum.
            if (DataRepo.fuel >= 10)
            {
                audioSource.PlayOneShot(sound);
                DataRepo.fuel -= 10;
                force += 10;
            }
            
        }

        if (Input.GetKeyDown(KeyCode.Mouse1))
        {
            
                turning = true;
            
        }
        if (Input.GetKeyUp(KeyCode.Mouse1))
        {
            
                turning = false;
            
        }



        if (Input.GetKeyDown(KeyCode.Mouse1))
        {
            if (!rocketScript.launched)
            {
                transform.Rotate(new Vector3(0, 0, 45),Space.Self);
            }
        }

        // Binding happens only while hovering; with no key held FetchKey gives None, which keeps
        // the previous binding, so the default stays LeftArrow.
        key = FetchKey();
        if (key != KeyCode.None)
        {
            currentKey = key;
        }
        


        
    }


    
    void ShutDown()
    {
        CancelInvoke("Explode");
    }

    void Explode()
    {
        // Called once per frame while firing: force drops by 10 per second of scaled time, so 10
        // force lasts about one second, or about three real seconds at the 0.3 time scale. It can
        // end slightly below zero, which stops firing.
        if (force > 0)
        {
            force -= Time.deltaTime * 10;
            GetComponent<Rigidbody2D>().AddRelativeForce(new Vector2(0, -1000) * Time.deltaTime);
        
            Instantiate(explosion, transform.position, transform.rotation);
        }
        
    }


	// Update is called once per frame
	void Update () {



        if (Input.GetKey(KeyCode.LeftShift))
        {
            // Every thruster writes the time scale each frame, so the slowdown lasts only while
            // Left Shift is held.
            Time.timeScale = 0.3f;
        }
        else
        {
            Time.timeScale = 1f;
        }
        distanceToGround = Vector3.Distance(transform.position, ground.transform.position) - 51;
        if (launched)
        {

            
                // Fires while its own bound key is held, so thrusters on other keys fire too.
                if (Input.GetKey(currentKey) && force > 0)
                {
                    
                    Explode();
                    audioSource.pitch = Random.RandomRange(0.7f, 1.2f);
                    audioSource.volume = 1;
                }
                else
                {
                    audioSource.volume = 0f;
                }
            
            
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            GameObject.Find("Rocket").GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            GetComponent<Rigidbody2D>().gravityScale = 0;
            GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            // The pose is recorded only on the first Space of a launch, so repeated presses do not
            // move the return point.
            if (!launched)
            {
                startPos = transform.position;
                startRot = transform.rotation;
                launched = true;
            }
        }

        // A click after a death freezes a launched thruster and puts it back in its launch pose.
        if (Input.GetKey(KeyCode.Mouse0) && !rocketScript.bearAlive && launched)
        {
            GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            transform.position = startPos;
            transform.rotation = startRot;
            launched = false;
        }
    }



    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "planet")
        {
            Destroy(this.gameObject);
        }
    }
}
