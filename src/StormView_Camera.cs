/*
 * Follows the player-tagged transform from behind on each physics step, easing position and
 * rotation toward goals set in the target's local space. The look-at point moves sideways with the
 * Horizontal axis and up or down with the arrow keys. A backward ray from the target pulls the
 * camera in when something blocks the space behind it.
 */
using UnityEngine;
   
[System.Serializable]
public class StormView_Camera : MonoBehaviour {
	
		public Transform target ;
		public float distance = 2f ;		   
		public float height = 2f ;		   
		public float damping = 10f ;
		public bool smoothRotation = true ;
		public float rotationDamping = 2f;		   
		public Vector3 targetLookAtOffset; 
		public float bumperDistanceCheck = 2.5f ;
		public float bumperCameraHeight = 1f ;
		public Vector3 bumperRayOffset ;
		
		public virtual void Start(){
			target = GameObject.FindWithTag("Player").transform;
		}		   
		
		
		
		public virtual void FixedUpdate () {
			if(!target) return;
					
			targetLookAtOffset.x = Input.GetAxis("Horizontal") * 8 ;		
			
			
			// Held keys are read, as a press between physics steps has no key-down on a step.
			if (Input.GetKey("up")) 
			{
				targetLookAtOffset.y = -5;
			}
			
			if (Input.GetKey("down")) 
			{
				targetLookAtOffset.y = 5;
			}
			
			if (Input.GetKeyUp("up")) 
			{
				targetLookAtOffset.y = -5;
			}
			
			if (Input.GetKeyUp("down")) 
			{
				targetLookAtOffset.y = 5;
			}
			
			   // The goal is height above and distance behind the target in its local frame, for
			   // example 2 up and 2 back with the defaults.
			   Vector3 wantedPosition = target.TransformPoint(0, height, -distance); 
				RaycastHit hitInfo = new RaycastHit() ;
			Vector3 forward = target.TransformDirection(-1 * Vector3.forward) ;
			// The ray runs backward from bumperRayOffset for bumperDistanceCheck units. On a hit,
			// the goal's x and z snap to the hit point, and y eases toward bumperCameraHeight
			// above it.
			if (Physics.Raycast(target.TransformPoint(bumperRayOffset), forward, out hitInfo , bumperDistanceCheck))
				{
					wantedPosition.x = hitInfo.point.x;
					
					wantedPosition.z = hitInfo.point.z;
				wantedPosition.y = Mathf.Lerp(hitInfo.point.y + bumperCameraHeight, wantedPosition.y, Time.deltaTime * damping);
				
				}							
				// Each step closes a fraction of the gap equal to Time.deltaTime times damping.
				// With a 0.02 step and damping 10, that is 0.2 of the remaining distance.
				transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * damping);
				
				
				Vector3 lookAtTarget = target.TransformPoint(targetLookAtOffset);
				
				
				if (smoothRotation) 
				{
					Quaternion rotation = Quaternion.LookRotation(lookAtTarget - transform.position, target.up);        
					transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationDamping);
  
				} else transform.rotation = Quaternion.LookRotation(lookAtTarget - transform.position, target.up);
		
		}
		
		virtual public void Main() { } 
		}
