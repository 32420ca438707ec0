using UnityEngine;

public class SpawnScript : MonoBehaviour {

    public GameObject spawnable;
	// Use this for initialization
	void Start () {
        Invoke("Spawn", Random.RandomRange(0.2f,1.5f));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Reschedules itself every 0.2 to 1.5 seconds, so spawning never stops on its own.
    /// </summary>
    void Spawn()
    {
        Instantiate(spawnable, transform.position, transform.rotation);
        Invoke("Spawn", Random.RandomRange(0.2f, 1.5f));
    }
}
