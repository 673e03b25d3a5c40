using UnityEngine;

[System.Serializable]
public class BombsLauncher : MonoBehaviour {
	
	//Launch variables
	public Rigidbody projectile; //the projectile being shot
	public float initialSpeed = 500.0f;	//the speed of the projectiels after being fired
	public float reloadTime = 0.5f; //the min time between shots

	//General variables
	public int ammoCount = 20; //number of shots available
	float lastShot = -1.0f; //the last time we shot
    
	
	
	public virtual void  Fire (){
		// lastShot starts at -1, so with reloadTime 0.5 the first shot is allowed from the start.
		if (Time.time > reloadTime + lastShot && ammoCount > 0) //if it is time to fire and there is some ammo left
        {
			// Network.Instantiate spawns the bomb on every connected peer, in group 0.
			var clone = (Rigidbody)Network.Instantiate (projectile, transform.position, transform.rotation, 0);			//...create a clone of the projectile and store in clone
			clone.velocity = transform.TransformDirection (new Vector3(0,0,initialSpeed));	//... and then set the clone moving infront of the turret
			// The root of this launcher's hierarchy is expected to carry the vehicle's Collider.
			if (clone.GetComponent(typeof(Collider)) != null) //if the clone has a Collider script attached
                Physics.IgnoreCollision(clone.collider, transform.root.collider);	//make sure the clone dosen't hit the vehicle it  is attached to
			lastShot = Time.time;	//store the time of this shot in lastShot
			ammoCount--; //decrease the ammo count
        }
    }
	
	public virtual void  OnGUI (){
		// The label is drawn 135 px right of and 50 px above the screen center.
		GUI.Label (new Rect (Screen.width / 2 + 135, Screen.height / 2 - 50, 200, 30), "Bombs Left: " + ammoCount.ToString ("0")); //draw ammo text
	}
    
    public virtual void  Main () {}
}
