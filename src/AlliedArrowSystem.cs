/*
 * Places a GUIText marker in viewport space over the target that the reticle manager reports. When
 * clamping is on, it pins the marker inside the screen border and swaps its texture for an edge
 * arrow once the target leaves the view. Start caches the transform and the manager. Each
 * FixedUpdate fetches the target, projects it, lets CheckArrow pick an arrow from the unclamped
 * point, then clamps it. The OutOfWindows flag from one step decides, at the next step, whether
 * the texture is reset first.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(GUIText))]
public class AlliedArrowSystem : MonoBehaviour {

	public bool OutOfWindows=false;
	public Transform target;
	/// <summary>
	/// CheckArrow reads indexes 0 to 7, so this array needs at least eight textures.
	/// </summary>
	public Texture2D[] Arrows;
	ReticleManagerAllied ReticleMgr;
	public Texture2D None;

	public Vector3 offset = Vector3.up;
	public bool clampToScreen = false;
	public float clampBorderSize = 0.05f;
	public bool useMainCamera = true;
	public Camera cameraToUse; 
	Camera cam;
	Transform thisTransform;
	Transform camTransform;

	public virtual void  Start (){
		thisTransform = transform;	
		ReticleMgr = (ReticleManagerAllied)FindObjectOfType(typeof(ReticleManagerAllied));
	}

    
    
	public virtual void  FixedUpdate (){
		target = ReticleMgr.getTargetTransform ();

		if(target == null) thisTransform.position = new Vector3(-1,-1,0);
		GameObject[] gos = GameObject.FindGameObjectsWithTag ("Allied");

		if(target != null){
			if(clampToScreen)
			{
				var relativePosition = Camera.main.transform.InverseTransformPoint(target.position);
				
				// Uses the flag from the previous step: the texture goes back to None, and
				// CheckArrow below puts an arrow back only if the target is still outside, so a
				// target that returns to view keeps None.
				if(OutOfWindows){
					target = null;
					guiTexture.texture = None;
					
				}
				
				
				// A point behind the camera is pushed to one unit in front of it, so it still
				// projects toward the side it lies on.
				relativePosition.z = Mathf.Max(relativePosition.z, 1.0f);
				thisTransform.position = Camera.main.WorldToViewportPoint( Camera.main.transform.TransformPoint(relativePosition+offset));
				// Must run before the clamp below, because clamped values always sit inside the
				// screen and would never pass the edge tests.
				CheckArrow();					
				// With clampBorderSize 0.05, a viewport x of 1.3 becomes 0.95.
				thisTransform.position =  new Vector3(Mathf.Clamp(thisTransform.position.x, clampBorderSize, 1.0f-(clampBorderSize)), Mathf.Clamp(thisTransform.position.y,clampBorderSize, 1.0f-(clampBorderSize)),thisTransform.position.z);
				
				
			}
			else
				thisTransform.position = Camera.main.WorldToViewportPoint(target.position + offset);
		}
	}
	
	
    public virtual void  CheckArrow (){
		OutOfWindows=false;
		//Left
		if(thisTransform.position.x<0)
		{
			OutOfWindows=true;
			transform.localScale = new Vector3(0.15f, 0.15f);
			if(thisTransform.position.y>0.67f){
				guiTexture.texture = Arrows[7];
			}
			if(thisTransform.position.y>0.33f&&thisTransform.position.y<0.68f){
				guiTexture.texture = Arrows[6];
			}
			if(thisTransform.position.y>-5&&thisTransform.position.y<0.34f){
				guiTexture.texture = Arrows[5];
			}
		}
		
		//Right
		if(thisTransform.position.x>1)
		{
			OutOfWindows=true;
			transform.localScale = new Vector3(0.15f, 0.15f);
			if(thisTransform.position.y>0.67f){
				guiTexture.texture = Arrows[1];
			}
			if(thisTransform.position.y>0.33f&&thisTransform.position.y<0.68f){
				guiTexture.texture = Arrows[2];
			}
			if(thisTransform.position.y>0&&thisTransform.position.y<0.34f){
				guiTexture.texture = Arrows[3];
			}
		}
		
		
		//TOP
		if(thisTransform.position.y>1) 
		{
			OutOfWindows=true;
			transform.localScale = new Vector3(0.15f, 0.15f);
			if(thisTransform.position.x>0.8f){
				guiTexture.texture = Arrows[1];
			}
			if(thisTransform.position.x>0.2f&&thisTransform.position.x<0.79f){
				guiTexture.texture = Arrows[0];
			}
			if(thisTransform.position.x>-5&&thisTransform.position.x<0.19f){
				guiTexture.texture = Arrows[7];
			}	
		}
		//BOTTOM
		if(thisTransform.position.y<0) 
		{
			OutOfWindows=true;
			transform.localScale = new Vector3(0.15f, 0.15f);
			if(thisTransform.position.x>0.8f){
				guiTexture.texture = Arrows[3];
			}
			if(thisTransform.position.x>0.2f&&thisTransform.position.x<0.79f){
				guiTexture.texture = Arrows[4];
			}  
			if(thisTransform.position.x>0&&thisTransform.position.x<0.19f){
				guiTexture.texture = Arrows[5];
			}	
		}
    }

      public virtual bool isOutOfScreen()
      {
          return OutOfWindows;
      }
    
    public virtual void  Main (){}
}
