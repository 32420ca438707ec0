using UnityEngine;

/// <summary>
/// Trails the target by distance and sits height above it, easing height and yaw over time.
/// </summary>
public class SmoothCameraFollow : MonoBehaviour {

    public Transform target;
    public float distance = 15.0f;
    public float height = 5.0f;
    public float heightDamping = 3.0f;
    public float rotationDamping = 3.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
    void Update()
    {
        // Early out if we don't have a target
        if (!target)
            return;

        // Calculate the current rotation angles
        var wantedRotationAngle = target.eulerAngles.y;
        var wantedHeight = target.position.y + height;

        var currentRotationAngle = transform.eulerAngles.y;
        var currentHeight = transform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        var wantedPosition = target.position;
        // Only the eased yaw sets the offset; the target's pitch and roll are ignored.
        wantedPosition -= currentRotation * Vector3.forward * distance;
        wantedPosition.y = currentHeight;
        transform.position = wantedPosition;

        // Always look at the target
        transform.LookAt(target);
    }
}
