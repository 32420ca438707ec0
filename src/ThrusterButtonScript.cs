/*
 * Sells a thruster for 10 money when this button is clicked, spawning it one unit below the
 * button.
 */
using UnityEngine;

public class ThrusterButtonScript : MonoBehaviour {

    public GameObject thruster;
    int thrusterPrice;
    public AudioClip clip;
	// Use this for initialization
	void Start () {
        thrusterPrice = 10;
	}
	
	// Update is called once per frame
	void Update () {

        // OnMouseDown needs an enabled collider, so turning it off on Space after launch stops
        // purchases in flight; a click after the death, or R, turns it back on.
        if (Input.GetKeyDown(KeyCode.Space) && rocketScript.launched)
        {
            GetComponent<BoxCollider>().enabled = false;
        }
        if (Input.GetKeyDown(KeyCode.Mouse0) && !rocketScript.bearAlive)
        {
            GetComponent<BoxCollider>().enabled = true;
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            GetComponent<BoxCollider>().enabled = true;
        }

	}

    void OnMouseDown()
    {
        // Buying needs money at least the price.
        if (DataRepo.money >= thrusterPrice)
        {
            GetComponent<AudioSource>().PlayOneShot(clip);
            DataRepo.money -= thrusterPrice;
            Instantiate(thruster, transform.position + new Vector3(0, -1, 0), transform.rotation);
        }
    }
}
