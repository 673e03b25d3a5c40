/*
 * Spawns projectile rigidbodies along the object's forward at Speed while left shift is held,
 * spaced by fireRate regardless of frame rate. Every shot restarts the cockpit sound and enables
 * the particles, and releasing shift stops both.
 */
using UnityEngine;

[System.Serializable]
public class MinigunShooter : MonoBehaviour {

	public Rigidbody projectile;

	//velocidad misil
	public int Speed= 3000;
	public float fireRate = 0.1f;
	private float nextFireTime = 0f;

	//SONIDOS

	//Cockpit Gatling
	public AudioSource GatlingB;
	
	public ParticleEmitter FireParticles;
	#region LateUpdate()
	// LateUpdate is called after DefaultExecutionOrder::Update functions
	public virtual void LateUpdate () {
		if(Input.GetKey("left shift")){
			// A pause longer than fireRate resets the schedule to one frame back, so a fresh press
			// fires about deltaTime divided by fireRate shots at once.
			if(Time.time - fireRate > nextFireTime)
			nextFireTime = Time.time - Time.deltaTime;
			while(nextFireTime<Time.time){
				GatlingOn();
				Rigidbody bullet = (Rigidbody) Instantiate (projectile, transform.position, transform.rotation);
				bullet.velocity = transform.TransformDirection (Vector3.forward * Speed);
	         	nextFireTime += fireRate;
	      	}	
	   	}
		
		if(Input.GetKeyUp ("left shift" ))
		GatlingOff();
	
	}
	#endregion
	#region GatlingOn()
	public virtual void GatlingOn()
	{
  		GatlingB.Play();
		FireParticles.emit = true;
	}
	#endregion
	#region GatlingOff()
	public virtual void GatlingOff()
	{
		GatlingB.Stop();
 		FireParticles.emit = false;
	}
	#endregion
}
