/*
 * Tracks hit points for an object that takes 100 damage from any collision with an object not
 * tagged Missile. At zero a child particle emitter starts and Detonate spawns an explosion and,
 * when deadReplacement is set, a replacement body carrying this rigidbody's linear and angular
 * velocity, before the listed children and the object are destroyed.
 */
using UnityEngine;

[System.Serializable] public class DamageReceiver_SP : MonoBehaviour {
	public float hitPoints = 100.0f;
	public float detonationDelay;	
	public Transform explosion;
	public Rigidbody deadReplacement;
	public GameObject[] children;
	public GameObject Reticle;
	public GameObject Origin;
	AIManager AImanager;
	MissionManager MissionMgr;

	
	
	public virtual void Start () {
		
		AImanager = (AIManager) FindObjectOfType(typeof(AIManager));
		MissionMgr = (MissionManager) FindObjectOfType(typeof(MissionManager));		

	}

	public virtual void ApplyDamage (float damage) {
		// already dead...
		if (hitPoints <= 0.0f)
			return;
				
		// Damage is used as given here, so a negative amount raises hitPoints.
		hitPoints -= damage;
		
		if (hitPoints <= 0) {
			ParticleEmitter emitter = (ParticleEmitter) GetComponentInChildren (typeof(ParticleEmitter));
			
			if (emitter)
				emitter.emit = true;
			
			DelayedDetonate ();

		}
	}

	public virtual void DelayedDetonate () {
		Detonate();
	}

	public virtual void Detonate () {
		if (explosion)
			Instantiate (explosion, transform.position, transform.rotation);
		
		if (deadReplacement) {
			
			DestroyAll();
			Destroy (gameObject);
			
			// spawn a dead body
			// This still runs after Destroy, because Destroy only takes effect at the end of the
			// frame.
			Rigidbody clone = (Rigidbody) Instantiate (deadReplacement, transform.position, transform.rotation);
		
			// give the dead vehicle the same velocity as the live one
			if (rigidbody) {
				clone.rigidbody.velocity = rigidbody.velocity;
				clone.angularVelocity = rigidbody.angularVelocity;
			}
		}
		DestroyAll();
		Destroy (gameObject);
	}
	public virtual void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag != "Missile"){
			// With the default 100 hit points, one such collision brings hitPoints to 0 and
			// detonates at once.
			ApplyDamage(100);
		}
	}
	
	public virtual void DestroyAll(){
		int i=0;
		foreach(GameObject _child in children)
		{
			Destroy(children[i]);
			i++;
		}
	}
}
