/*
 * A self-destructing projectile: Start schedules Kill after timeOut seconds. A collision deals 10
 * damage to a DamageReceiver_SP, or else 1 to a DamageReceiver_Allied_SP on the hit object's root,
 * and kills the projectile at once. Hitting neither leaves it flying until the timeout.
 */
using UnityEngine;

[System.Serializable]
public class Projectile : MonoBehaviour {
	public float timeOut = 5.0f;
	public GameObject effect;
	#region Start()
	// Use this for initialization
	public virtual void Start () {
		Invoke( "Kill", timeOut);
	}
	#endregion
	#region Kill()
	public virtual void Kill () {
       ParticleEmitter emitter = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
		if (emitter)
		emitter.emit = false;
		
		// Detaching the children before Destroy keeps them, such as the stopped emitter, in the
		// scene.
		transform.DetachChildren();
		Destroy( gameObject );
	}
	#endregion
	#region OnCollisionEnter()
	public virtual void OnCollisionEnter(Collision collision) {
	 	ContactPoint contact = collision.contacts[0];
		Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
		DamageReceiver_SP dmg = (DamageReceiver_SP)collision.gameObject.GetComponent(typeof(DamageReceiver_SP));
		
		if(dmg)
		{
			
			dmg.ApplyDamage(10);
	    	Kill();
		}
		else
		{
			DamageReceiver_Allied_SP dmgA = (DamageReceiver_Allied_SP)collision.gameObject.transform.root.GetComponent(typeof(DamageReceiver_Allied_SP));
		
			if(dmgA)
			{
				dmgA.ApplyDamage(1);
	    		Kill();
	    	}
		}
	}
	#endregion
}
