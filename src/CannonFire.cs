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

	#region FixedUpdate
	// FixedUpdate is called every fixed framerate frame
	public virtual void FixedUpdate () {
		// One bullet per physics step while held, so the fire rate follows the fixed timestep; for
		// example, 0.02 s gives 50 shots a second.
		if(Input.GetKey("left shift")){
			FireParticles.emit = true;
			Rigidbody o=null;
			o = (Rigidbody) Instantiate (projectile, transform.position, transform.rotation);
			o.velocity = transform.TransformDirection (Vector3.forward * Speed);
	   	}
		
		
		// GetKeyDown and GetKeyUp are read from FixedUpdate, so a press can be missed or seen
		// twice when the frame rate and physics rate differ.
		if(Input.GetKeyDown ("left shift" ))
		{
			GatlingA.Play();
			GatlingB.Play();
		}
		
		if(Input.GetKeyUp ("left shift" ))
		{
			FireParticles.emit = false;

  			
			GatlingB.Stop();
			GatlingC.Play();
		}
	}	
	#endregion
}
