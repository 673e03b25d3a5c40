/*
 * Applies damage over the network: ApplyDamage broadcasts the amount by RPC, and each peer's
 * ApplyRemoteDamage subtracts it from its own hit points; at zero a child particle emitter starts,
 * an explosion spawns, the mission's objective counter drops by one, and the reticle and origin
 * objects are destroyed.
 */
using UnityEngine;

[System.Serializable] public class DamageReceiver_MP : MonoBehaviour {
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
	
	//Como base de prueba uso el que esta en SP para poder tener el SC
	
	public virtual void ApplyDamage (float damage) {
		// RPCMode.All also runs the call on the sender, so the local copy loses health through the
		// same path as remote ones.
		networkView.RPC("ApplyRemoteDamage",RPCMode.All,damage);
	}
	[RPC]
	public virtual void ApplyRemoteDamage (float damage) {
		
		// already dead...
		if (hitPoints <= 0.0f)
			return;
		
		hitPoints -= damage;

		if (hitPoints <= 0) {
			ParticleEmitter emitter = (ParticleEmitter) GetComponentInChildren (typeof(ParticleEmitter));
			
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
		
		MissionMgr.ObejctiveFlags -= 1;		
		
		Destroy(this.Reticle);												
		
		Destroy(Origin);		
		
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
