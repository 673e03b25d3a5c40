using UnityEngine;

[System.Serializable]
public class CannonFire : MonoBehaviour {

	public Rigidbody projectile;
	//velocidad misil
	public int Speed= 500;
	public AudioSource GatlingA;
	public AudioSource GatlingB;
	public AudioSource GatlingC;
	
	public ParticleEmitter FireParticles;
	private bool firing;

	#region FixedUpdate
	// FixedUpdate is called every fixed framerate frame
	public virtual void FixedUpdate () {
		// One bullet per physics step while held, so the fire rate follows the fixed timestep; for
		// example, 0.02 s gives 50 shots a second.
		if(Input.GetKey("left shift")){
			FireParticles.emit = true;
			Rigidbody bullet = (Rigidbody) Instantiate (projectile, transform.position, transform.rotation);
			bullet.velocity = transform.TransformDirection (Vector3.forward * Speed);
	   	}
		
		
		// The key is read as held or not on each physics step, so a press or release that falls
		// between steps is seen once, on the next step.
		if(Input.GetKey ("left shift" ) && !firing)
		{
			firing = true;
			GatlingA.Play();
			GatlingB.Play();
		}
		
		if(!Input.GetKey ("left shift" ) && firing)
		{
			firing = false;
			FireParticles.emit = false;

  			
			GatlingB.Stop();
			GatlingC.Play();
		}
	}	
	#endregion
}
