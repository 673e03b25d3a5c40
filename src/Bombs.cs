using UnityEngine;

/// <summary>
/// Explodes on first contact and deals falloff damage inside a sphere of radius Rage.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(Rigidbody))]
public class Bombs : MonoBehaviour {
    public GameObject explosion; //explosion
    public float timeOut = 50.0f; //time to disappear
    public float Rage = 100.0f;
	
	public virtual void  Start (){
		// With the default 50, a bomb that never collides is removed after 50 seconds.
		Invoke ("Kill", timeOut); //call Kill() script after timeOut secs
	}
	
	public virtual void  OnCollisionEnter (Collision collision){
		// Only the first contact sets the explosion position and facing.
		var hit = collision.contacts [0];	//the first contact point
		var rotation = Quaternion.FromToRotation (Vector3.up, hit.normal);	//create a quaternion that rotates the explosion so it faces in the hit.normal direction
		
		Instantiate (explosion, hit.point, rotation); //instantiate explosion with created rotation
		
		// Rage is the radius. The peak damage is fixed at 100.
		AreaDamageEnemies (hit.point, Rage, 100.0f); //Damage all enemies if in radius of explosion
		
		Kill (); //destroy gameobject

	}
    
	
	public virtual void  Kill (){
		var particle = (ParticleEmitter)GetComponentInChildren (typeof(ParticleEmitter)); //if there is a particle emitter link to particle var
		if (particle) 
		particle.emit = false; //stop it emitting so it doesn't emit in one spot if there are any left over particles
		
		transform.DetachChildren(); //detach any children before destroying to avoid children being destroyed
		Destroy (gameObject); //destroy the main gameobject
	}
	
	
	public virtual void  AreaDamageEnemies (Vector3 location, float radius, float damage){
		var enemies = Physics.OverlapSphere (location, radius); //find all colliders in area
		
		foreach (Collider col in enemies) {
			var dmgReceiver = (DamageReceiver_MP)col.GetComponent (typeof(DamageReceiver_MP));	//for each collider, see if it has a DamageReceiver script
			if (dmgReceiver != null) { //if collider belongs to a hitBox
				var hitDistance = (location - col.transform.position).magnitude; //work out distance from hit

				
				// With radius 100, a receiver 25 units away gets 1 - 0.25 = 0.75, so 75 damage.
				// Every peer runs this, but only the server applies the damage.
				var hitDamage = Mathf.Max(0, 1 - hitDistance / radius); //work out damage using linear interpolation, none past the radius
        
				//Network damage
				if(Network.isServer)
					dmgReceiver.ApplyDamage (damage * hitDamage); //apply falloff damage so further away takes less damage
			}
		}
	}
    
    public virtual void  Main () {}
}
