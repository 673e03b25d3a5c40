using UnityEngine;

[System.Serializable]
public class BombsLauncher_SP : MonoBehaviour {
	
	//Launch variables
	public Rigidbody projectile; //the projectile being shot
	public float initialSpeed = 500.0f;	//the speed of the projectiels after being fired
	
	public int ammoCount = 10; //number of shots available
	public int ammoCount2 = 10;
	//GUISkin
	public GUISkin skin;

	
	public int LastBomb = 1; //last launcher used (1 = right, 2 = left)
	
	
	public GameObject BombtLeft;
	public GameObject BombtRight;
	BombLeftShootTime LeftBombTime;
	BombRightShootTime RightBombTime;
	
	public Collider Acollider; 
	
	public GameObject bSystem; //variaveis para ajudar na hora do lancamento da bomba
	
	
	
	
    /// <summary>
    /// Awake runs before the first OnEnable, so bSystem has already been looked up by tag here.
    /// </summary>
    public virtual void  OnEnable (){
        if (bSystem)
            bSystem.SetActiveRecursively(true);
    }
    
    public virtual void  OnDisable (){
        if (bSystem)
			bSystem.SetActiveRecursively(false);
    }
	
	public virtual void Awake ()
	{
		// This object needs a parent holding BombLeftShootTime and BombRightShootTime. Each side's
		// reload is decided there.
		LeftBombTime = (BombLeftShootTime)gameObject.transform.parent.GetComponent (typeof(BombLeftShootTime)); //BombTime script link
		RightBombTime = (BombRightShootTime)gameObject.transform.parent.GetComponent (typeof(BombRightShootTime)); //BombTime script link
		bSystem = GameObject.FindWithTag ("BombAmingSystem"); //find GameObject with tag BombAmingSystem
		
		
	}
	
	
	
	//Alternating Bomb Launcher
	public virtual void  Fire (){
		// LastBomb starts at 1, so the first Fire uses the left point. If that side cannot shoot
		// yet, LastBomb stays unchanged and the same side is tried again next call.
		if (LastBomb == 2) { // se a ultima bomba a ser lanccada foi a da esquerda faz a visadda
			Fire1 ();
		} else if (LastBomb == 1) {// se a ultima bomba a ser lanccada foi a da direita faz a visadda
			Fire2 ();
		}
	}
	
	//Bomb Right Launcher
	public virtual void  Fire1 (){
		if (RightBombTime.canShoot ()) {
			// Plain Instantiate, so this bomb exists only on this peer.
			var clone = (Rigidbody)Instantiate (projectile, BombtRight.transform.position, BombtRight.transform.rotation); //...create a clone of the projectile and store in clone
			clone.velocity = BombtRight.transform.TransformDirection (new Vector3 (0, 0, initialSpeed));	//... and then set the clone moving infront of the turret
			// Acollider must be assigned the vehicle's collider.
			if (clone.GetComponent (typeof(Collider)) != null) //if the clone has a Collider script attached
                Physics.IgnoreCollision (clone.collider, Acollider);	//make sure the clone dosen't hit the vehicle it  is attached to
			RightBombTime.setTime (Time.time);	//store the time of this shot
			// Right shots count down ammoCount and left shots ammoCount2. Only ammoCount is drawn
			// in OnGUI.
			ammoCount--; //decrease the ammo count
			LastBomb = 1; //para fazer a visada novamente
		}

	}
	
	//Bomb Left Launcher
	public virtual void  Fire2 (){ 
		if (LeftBombTime.canShoot ()) {
			var clone = (Rigidbody)Instantiate (projectile, BombtLeft.transform.position, BombtLeft.transform.rotation); //...create a clone of the projectile and store in clone
			clone.velocity = BombtLeft.transform.TransformDirection (new Vector3 (0, 0, initialSpeed));	//... and then set the clone moving infront of the turret
			if (clone.GetComponent (typeof(Collider)) != null) //if the clone has a Collider script attached
                Physics.IgnoreCollision (clone.collider, Acollider);	//make sure the clone dosen't hit the vehicle it  is attached to
			LeftBombTime.setTime (Time.time);	//store the time of this shot
			ammoCount2--; //decrease the ammo count
			LastBomb = 2; //para fazer a visada novamente
		}

	}

	
	public virtual void  OnGUI (){
        GUI.skin = skin;
        GUI.Box(new Rect(Screen.width / 2 + 250, Screen.height * 0.9f, 100, 20), "Bombs Left: " + ammoCount.ToString("0"));//draw ammo text
		GUI.Box(new Rect(Screen.width * 0.36f, Screen.height * 0.95f, 220, 20), "Press Key (1) to Activate Rockets"); //draw help text
    }
    
    public virtual void  Main () {}

}
