using UnityEngine;

/// <summary>
/// Speed grows by 1 each frame, so the spin keeps accelerating.
/// </summary>
public class RotateScript : MonoBehaviour {

    float speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        speed += 1;
        transform.Rotate(new Vector3(0,0, speed));
	}
}
