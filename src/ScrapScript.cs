using UnityEngine;

/// <summary>
/// Scrap pickup, or a planet when planet is set.
/// </summary>
public class ScrapScript : MonoBehaviour {
    public int amountOfScrap;
    GameObject ship;
    float distanceToShip;
    public bool planet;
	// Use this for initialization
	void Start () {
        ship = GameObject.Find("Rocket");
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(new Vector3(0, 0, 10)*Time.deltaTime);

        distanceToShip = Vector3.Distance(transform.position, ship.transform.position);
        // Collected within 5 units. A planet is never destroyed, so it adds its scrap every frame
        // the rocket stays close.
        if (distanceToShip < 5)
        {
            CollectScrap();
        }
	}

    void OnCollisionEnter2D(Collision2D collision)
    {
        CollectScrap();
    }

    void CollectScrap()
    {
        Debug.Log("JEE");
        DataRepo.scrap += amountOfScrap;
        if (!planet)
        {
            Destroy(this.gameObject);
            // Destroy waits for the frame's end: no Update may collect it again before then.
            enabled = false;
        }
    }
}
