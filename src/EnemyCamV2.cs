using UnityEngine;

/// <summary>
/// Follows whatever the aiming system has locked on, staying behind and above the target. Yaw and
/// height are damped so the camera lags smoothly instead of snapping.
/// </summary>
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class EnemyCamV2 : MonoBehaviour {
	
	// The target we are following
	public Transform target;
	// The distance in the x-z plane to the target
	public float distance = 10.0f;
	// the height we want the camera to be above the target
	public float height = 5.0f;
	/// <summary>
	/// Higher damping values close the gap faster, because each is multiplied by Time.deltaTime to
	/// give the lerp fraction.
	/// </summary>
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public Camera camara;
    public GameObject AimingSystemObject;
    public ArrowSystem aSystem;
	// Early update to set up our script
    void Awake()
    {
        // Looked up by path once at startup, so the scene must contain this object with an
        // ArrowSystem component before this script wakes.
        AimingSystemObject = GameObject.Find("RocketAimingSystem/ArrowSystyem");
        aSystem = (ArrowSystem)AimingSystemObject.GetComponent(typeof(ArrowSystem));
    }
	void Update () 
	{
        // The target is re-read every frame so the camera switches as soon as the aiming system
        // locks onto something else.
        if (AimingSystemObject)
            target = aSystem.target;

	}
	// Update is called once per frame
	void LateUpdate () {
		// Early out if we don't have a target
		if (!target)
			return;
		
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		// Only the target's yaw and height are followed; its pitch and roll never tilt the camera.
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// The offset follows the damped yaw, not the target's own facing. With distance 10 the
		// camera sits 10 units behind the heading it has turned to so far.
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
		
		// Always look at the target
		transform.LookAt (target);
	}
}
