using UnityEngine;

/// <summary>
/// Quits when this object's collider is clicked; the editor ignores Application.Quit.
/// </summary>
public class QuitScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {
        Application.Quit();
    }
}
