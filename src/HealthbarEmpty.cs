using UnityEngine;
 
[ExecuteInEditMode,
System.Serializable]
public class HealthbarEmpty : MonoBehaviour {
	/**Textures***************/
	//healht bar guitextures assigned in inspector
	public Texture2D HealthBarEmpty;

	//The target we are following
	public Transform target;
	//The offset from target's position that we want to display the GUI,
	//make it show up above our 3D Object by specifiying Y = how many units above it should be
	public Vector3 offset = Vector3.up;
 
	public bool clampToScreen = false;
 
	public float clampBorderSize = 0.05f;

	public bool useMainCamera = true;

	public Camera cameraToUse;
	public Camera cam;
	
	public Vector3 thisTransform ;
	public Transform camTransform;
	
	
	
	
 
	#region Start()
	// Use this for initialization
	public virtual void Start () {
		
	}
	#endregion
	#region gDepth()
	/// <summary>
	/// Draws the empty bar background; GUI.depth 1 puts it behind HealthbarFull, which uses depth
	/// 0.
	/// </summary>
	public virtual void   gDepth() {
		GUI.depth = 1;

	
		if (!Camera.main) return;
 
		// WorldToScreenPoint has a bottom-left origin while GUI uses top-left, so y is flipped
		// below.
		Vector3 pos = Camera.main.WorldToScreenPoint(target.position + offset);
 
		float ypos = pos.y;
		ypos = Screen.height- ypos;
		
		pos.y = ypos;
		
		
		// A negative z means the target is behind the camera; drawing it would show a mirrored
		// bar.
		if (pos.z < 0) return;

		// Fixed 50x3 pixel box starting 20 px left of and 30 px above the projected point;
		// HealthbarFull uses the same corner so the two overlap.
		Rect boundingBox = new Rect(pos.x-20, pos.y-30, 50, 3);
		
	
		GUI.DrawTexture(boundingBox, HealthBarEmpty, ScaleMode.ScaleAndCrop,false,0);
		
	
	
	}
	#endregion
	#region OnGUI()
	public virtual void OnGUI () {
 
 
		gDepth();
		
	}
	#endregion
}
