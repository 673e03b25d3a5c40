/*
 * Tracks hit points for an enemy object: each hit lowers them and updates an optional health bar,
 * and at zero a child particle emitter starts and Detonate spawns an explosion, lowers the
 * mission's objective counter and destroys the reticle, origin, listed children and the object
 * itself.
 */
using UnityEngine;

[System.Serializable] public class DamageReceiver_AI_SP : MonoBehaviour {
	public float hitPoints = 100.0f;
	public float detonationDelay;	
	public Transform explosion;
	public Rigidbody deadReplacement;
	public GameObject[] children;
	public GameObject HealthBarObj;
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

		// Negative damage counts as its magnitude, so a hit of -30 still removes 30 points.
		if (damage < 0)
			damage = -damage;

		hitPoints -= damage;

		if (HealthBarObj){
			((HealthbarFull) HealthBarObj.GetComponent(typeof(HealthbarFull))).setHealthBar(hitPoints);
		}

		if (hitPoints <= 0)
		{
			ParticleEmitter emitter = (ParticleEmitter) GetComponentInChildren(typeof(ParticleEmitter));

			if (emitter)
				emitter.emit = true;

			DelayedDetonate();
		}
	}

	public virtual void DelayedDetonate () {
		Detonate();
	}

	public virtual void Detonate () {
		if (explosion)
			Instantiate (explosion, transform.position, transform.rotation);

		// This runs once per death, since any later ApplyDamage returns early at zero hit points.
		if (MissionMgr) MissionMgr.ObejctiveFlags -= 1;
		
		Destroy(this.Reticle);						

		Destroy(Origin);		

		DestroyAll();
		Destroy (gameObject);
	}

	public virtual void DestroyAll(){
		int i = 0;
		foreach(GameObject _child in children)
		{
			Destroy(children[i]);
			i++;
		}
	}
}
