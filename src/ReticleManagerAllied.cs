/*
 * Creates one reticle under ReticlesParent for each object tagged Allied. It chooses the nearest
 * on-screen reticle to the player as target and locks it once it is within minTargetDistance.
 * Update picks a target when none exists, lets Tab switch to another reticle, and resets the lock
 * when the target leaves the view. getTargetTransform gives callers the locked ally's transform.
 * Reticles are destroyed on disable and rebuilt on enable.
 */
using UnityEngine;

[System.Serializable]
public class ReticleManagerAllied : MonoBehaviour {

	
	public GameObject ReticlePref ;
	public GameObject ReticlesParent ;
	public Transform player ;	
	public float minTargetDistance ;
	public Texture2D None ;
	
	public Reticle target ;

	
	
	public ReticleManagerAllied()
	{
		// Distance limit in world units for locking, also used as the pick range in checkTargets2.
		minTargetDistance = 4000 ;
	}
	public virtual void  OnEnable (){
		// Reticles are built here rather than in Start, so each re-enable rebuilds them for the
		// allies present at that moment.
		GameObject[] allies = GameObject.FindGameObjectsWithTag ("Allied");	
		for(int i = 0; i<allies.Length; i++)
		{
			GameObject tmp = (GameObject)Instantiate(ReticlePref, transform.position, transform.rotation);
           
			tmp.transform.parent = ReticlesParent.transform;
			
			Reticle reticle = (Reticle)tmp.gameObject.GetComponent(typeof(Reticle));			
			reticle.setParent (allies [i].transform);
		}
	
	}
	
	public virtual void  OnDisable (){
		
		if (ReticlesParent) {
			// Destroy takes effect at the end of the frame, so these children are still found by
			// GetComponentsInChildren until then.
			foreach(Transform child in  ReticlesParent.transform)
				{
					Destroy(child.gameObject);
				}
		}
		
	}
	
	public virtual void  Start (){
		player = GameObject.FindWithTag("Player").transform;
	}
	
	public virtual void  Update (){
		
		if (target == null) 
		{
			checkTargets();
		}
		
		
		
		if (target) 
		{
			
			if (Input.GetKeyDown ("tab") && target) 
			{
				changeTarget() ;
			}
			
			
			if (OutOfScreen (target.getCamPosition ())) {
				target.recetLocker ();
			}
		
			//if enemy enters circle then lock
			
			if (target.getLockerState () != "Locked" && !OutOfScreen (target.getCamPosition ())) 
			{
					
				  // Locking needs the target on screen and its parent closer than
				  // minTargetDistance to the player. At exactly 4000 with the default, it stays
				  // unlocked.
				  Vector3 heading = target.getParent().position  - player.position ;
					float distance = heading.magnitude;
					
						if (!(distance >= minTargetDistance)) 
						{
							target.SetLocker ("Locked");
						}
				}
		}	

		
	}
	
	public virtual void  addReticle (GameObject ally){
			GameObject tmp = (GameObject)Instantiate(ReticlePref, transform.position, transform.rotation);
           
			tmp.transform.parent = ReticlesParent.transform;
			
			Reticle reticle = (Reticle)tmp.gameObject.GetComponent(typeof(Reticle));			
			reticle.setParent (ally.transform);

		}
	
	public virtual void  SetGuiTexture (Transform Enemy, Texture2D texture){
		// Every reticle whose parent is Enemy gets the texture, so several reticles on the same
		// transform all change.
		object[] _reticleArray = ReticlesParent.GetComponentsInChildren(typeof(Reticle));
		foreach(Reticle reticle in _reticleArray)
			{
				if (reticle.getParent () ==Enemy) 
				{
					reticle.SetGuiTexture (texture);
				}
			}


	}
	
	public virtual Transform  getTargetTransform (){
		// Returns null unless a target exists and its locker state is exactly "Locked", so a
		// target that is only "Tracked" yields no transform.
		return (null == target) ? null : ((target.getLockerState () ==  "Locked") ? target.getParent () : null);
	}
	
	public virtual void  checkTargets (){
		object[]
		_reticleArray = ReticlesParent.GetComponentsInChildren(typeof(Reticle));
		Reticle selectedObject = null;
		// The squared limit 1e10 equals 100000 units. Candidates must be nearer than that, on
		// screen, and not the current target.
		float minTargetModuleSquared = 10000000000f;
		foreach(Reticle reticle in _reticleArray)
			{
				if ((target != reticle) && !OutOfScreen(reticle.getCamPosition())) 
				{
					var v = reticle.getParent().position - player.position;
					var vSquared = v.sqrMagnitude;					
					if (!(vSquared >= minTargetModuleSquared))
					{
						selectedObject = reticle;
						minTargetModuleSquared = vSquared;
					}					
				}
			}
		if (selectedObject != null)
		{
			target = selectedObject;
			target.SetLocker("Tracked");
		}
	}
	
		public virtual void  checkTargets2 (){
			if (ReticlesParent) {
			object[] _reticleArray = ReticlesParent.GetComponentsInChildren(typeof(Reticle));
			float minTargetModule = 1000000000;
			foreach(Reticle reticle in _reticleArray)
				{
					
					if (reticle.getParent () != null && target == null) {
						var v = reticle.getParent().position - Camera.main.transform.position;
						var distance = v.magnitude;
						if (!(distance >= minTargetDistance))
						{
							target = reticle;
						}
					}
				}
			}
		}
		
			public virtual void  changeTarget (){
			object[] _reticleArray = ReticlesParent.GetComponentsInChildren(typeof(Reticle));
			Reticle selectedObject = null;
			// Here the squared limit is 1e9, about 31623 units, which is tighter than in
			// checkTargets. If no other reticle qualifies, the current target is kept.
			float minTargetModuleSquared = 1000000000 ;
			foreach (Reticle reticle in _reticleArray) {
				if ((target != reticle) && !OutOfScreen(reticle.getCamPosition())) {
					var v = reticle.getParent().position - player.position;
					var vSquared = v.sqrMagnitude;					
					if (!(vSquared >= minTargetModuleSquared))
					{
						selectedObject = reticle;
						minTargetModuleSquared = vSquared;
					}					
				}
			}	
			
			if (selectedObject)
			{
				// The old target drops back to "Normal" before the new one is marked "Tracked".
				// Update calls this only once target is set.
				target.SetLocker("Normal");
				target = selectedObject;
				target.SetLocker("Tracked");
			}
		}
		
		/// <summary>
		/// Off screen means x or y outside 0 to 1, or z below 0. For example, (0.5, 1.2, 10) is off
		/// screen and (0.5, 0.5, 10) is on screen.
		/// </summary>
		public virtual bool OutOfScreen(Vector3 thisTransform) { 
				var outOfScreen = false;
				if (!(thisTransform.x >= 0)) outOfScreen = true; 
				if (!(thisTransform.x <= 1)) outOfScreen = true; 
				if (!(thisTransform.y <= 1)) outOfScreen = true;
				if (!(thisTransform.y >= 0)) outOfScreen = true;
				if (!(thisTransform.z >= 0)) outOfScreen = true;
		
				return outOfScreen;} virtual public void Main() { } 

}
