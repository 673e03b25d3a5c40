/*
 * Keeps a GUIText marker on the target given by ReticleManager, projected into viewport space each
 * physics step. When clamping is on, it holds the marker inside the screen border and gives it an
 * arrow texture pointing toward an off-screen target. The edge test in CheckArrow runs on the
 * unclamped point, and its result in OutOfWindows is kept for isOutOfScreen and for the next step.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(GUIText))]
public class ArrowSystem : MonoBehaviour {

	public bool OutOfWindows=false;
	public Transform target;
	public Texture2D[] Arrows;
	ReticleManager ReticleMgr;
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
		ReticleMgr = (ReticleManager)FindObjectOfType(typeof(ReticleManager));
	}

    
    
	public virtual void  FixedUpdate (){
		// Relies on the manager found in Start.
		target = ReticleMgr.getTargetTransform ();

		if(target == null) thisTransform.position = new Vector3(-1,-1,0);
		GameObject[] gos = GameObject.FindGameObjectsWithTag ("Enemy");

		if(target != null){
			if(clampToScreen)
			{
				// The target is converted to camera-local space, so the depth clamp and the offset
				// below act relative to the camera.
				var relativePosition = Camera.main.transform.InverseTransformPoint(target.position);
				
				if(OutOfWindows){
					target = null;
					guiTexture.texture = None;
					
				}
				relativePosition.z = Mathf.Max(relativePosition.z, 1.0f);
				thisTransform.position = Camera.main.WorldToViewportPoint( Camera.main.transform.TransformPoint(relativePosition+offset));
				CheckArrow();					
				// Keeps the marker clampBorderSize from each edge; with 0.05, a y of -0.4 becomes
				// 0.05.
				thisTransform.position =  new Vector3(Mathf.Clamp(thisTransform.position.x, clampBorderSize, 1.0f-(clampBorderSize)), Mathf.Clamp(thisTransform.position.y,clampBorderSize, 1.0f-(clampBorderSize)),thisTransform.position.z);
			}
			else
				thisTransform.position = Camera.main.WorldToViewportPoint(target.position + offset);
		}
	}
	
	
    /// <summary>
    /// Each side test assigns in turn, so the last matching assignment wins: at y 0.675 on the left
    /// both of the first two bands match and index 6 is kept, and in a corner the top or bottom
    /// choice overrides left or right.
    /// </summary>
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

      /// <summary>
      /// Returns the flag from the latest CheckArrow, which only runs while clamping is on and a
      /// target exists.
      /// </summary>
      public virtual bool isOutOfScreen()
      {
          return OutOfWindows;
      }  
    
    public virtual void  Main (){}
}
