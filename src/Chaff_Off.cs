/*
 * Releases its children at start; after timeOut seconds it stops a child particle emitter,
 * releases children again and destroys itself.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody))]
[System.Serializable] public class Chaff_Off : MonoBehaviour {

	public float timeOut = 5.0f;

	public virtual void Start () {

		transform.DetachChildren();
		
		Invoke(@"Kill", timeOut);
	}

	public virtual void Kill () {
		ParticleEmitter emitter = (ParticleEmitter) GetComponentInChildren(typeof(ParticleEmitter));
		if (emitter)
			emitter.emit = false;

		transform.DetachChildren();
		Destroy(gameObject);
	}

}
