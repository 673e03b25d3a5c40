/*
 * Wraps the object across its far edges: once z or x reaches 22000, that coordinate jumps to
 * -22000 and a message is printed.
 */
using UnityEngine;

[System.Serializable] public class BoundsReset : MonoBehaviour {
	public virtual void Update () {
		if(transform.position.z >= 22000){

			int oppositeEdge=-22000;
			// The position is copied, edited and reassigned, because a Vector3 returned by a
			// property can't be changed in place.
			Vector3 vec3 = transform.position;
			vec3.z = oppositeEdge;
			transform.position = vec3;
			print (transform.position.z+"YOU ARE DEAD");

		}
		
		if(transform.position.x >= 22000){

			int oppositeEdge=-22000;
			Vector3 vec3 = transform.position;
			vec3.x = oppositeEdge;
			transform.position = vec3;
			print (transform.position.x+"YOU ARE DEAD");

		}
		
	}
}
