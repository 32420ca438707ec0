using UnityEngine;

public class ScrapButtonScript : MonoBehaviour {
    public AudioClip clip;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {
        // Sells one scrap for 30 money; does nothing at zero scrap.
        if (DataRepo.scrap > 0)
        {
            GetComponent<AudioSource>().PlayOneShot(clip);
            DataRepo.money += 30;
            DataRepo.scrap -= 1;
        }
        
    }
}
