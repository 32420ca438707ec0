using UnityEngine;

/// <summary>
/// Fixed 1 degree per frame, so the spin rate follows the frame rate.
/// </summary>
public class RotateScript2 : MonoBehaviour {

    float speed;
	// Use this for initialization
	void Start () {
        speed = 1;
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(new Vector3(0, 0, speed));
	}
}
