/*
 * Tracks hit points for a protected allied object: each hit lowers them and updates an optional
 * health bar, and at zero a child particle emitter starts, the mission's protected-objective count
 * drops by one, an explosion spawns, and the object and its listed children are destroyed.
 */
using UnityEngine;

[System.Serializable] public class DamageReceiver_Allied_SP : MonoBehaviour {
	public float hitPoints = 100.0f;
	public float detonationDelay;	
	public Transform explosion;
	public Rigidbody deadReplacement;
	public GameObject[] children;
	MissionManager MissionMgr;
	public GameObject HealthBarObj;
		
	public virtual void Start () {MissionMgr = (MissionManager) FindObjectOfType(typeof(MissionManager));}
	
	public virtual void ApplyDamage (float damage) {
		// already dead...
		if (hitPoints <= 0.0f)
			return;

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
		
		// MissionMgr is looked up in Start and used here without a check, so a MissionManager must
		// be in the scene.
		MissionMgr.ProtectedObjectives -= 1;
		
		if (explosion)
			Instantiate (explosion, transform.position, transform.rotation);
		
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
