using UnityEngine;

[System.Serializable]
public class AmmoCannon : MonoBehaviour {
	public Rigidbody projectile;
	public float initialSpeed = 1000.0f;
	public float reloadTime = 0.1f;
	public int ammoCount = 200;

	private float lastShot = -1.0f;
	
	
	//Cuando se utiliza AmmoCannon, se añade por inspector el AudioSource (en este caso 3 AudioSources)
	public AudioSource GatlingA;
	public AudioSource GatlingB;
	public AudioSource GatlingC;	
	
	#region Fire()
	// Fire is called for each weapon by message.
	public virtual void Fire () {
		// Key edges are read inside Fire, so they only register on frames when Fire is called.
		if(Input.GetKeyUp ("left shift" ))
		{
			GatlingA.Stop();
			GatlingB.Play();
		}

		if(Input.GetKeyDown ("left shift" ))
		{
			GatlingA.Stop();
			GatlingC.Play();
			GatlingA.Play();
		}
	
		//EMPEZA EN INFINITO now() - time < reload time es falso.
		if(Time.time > reloadTime + lastShot && ammoCount > 0){
			Rigidbody instantiatedProjectile = (Rigidbody)Instantiate (
				projectile,
				transform.position,
				transform.rotation );
			instantiatedProjectile.velocity = transform.TransformDirection (
				new Vector3 (0,0,initialSpeed) );
			if (instantiatedProjectile.GetComponent(typeof(Collider)) != null)
			{
				// Keeps the bullet from hitting the firing aircraft; this needs a collider on
				// transform.root.
				Physics.IgnoreCollision(instantiatedProjectile.collider, transform.root.collider);
			}
			lastShot = Time.time;
			ammoCount--;
		}
	}	
	#endregion

	#region OnGUI()
	public virtual void OnGUI () {
		// Drawn 135 px right of and 50 px above the screen center.
		GUI.Label(new Rect ((Screen.width/2)+135, (Screen.height/2)-50, 200, 30), "Bullets Left: "+ammoCount.ToString() );
	}
	#endregion
}
