using UnityEngine;
 
[RequireComponent(typeof(GUIText)),
ExecuteInEditMode,
System.Serializable]
public class HealthbarFull : MonoBehaviour {
	/**Textures***************/
	//healht bar guitextures assigned in inspector
	public Texture2D HealthBarFull;
	public float HealthBarFullWidth = 500;

	/************Variables******************/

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
		// The label starts at 100 percent before any damage arrives through setHealthBar.
		this.guiText.text ="100" + "%";
		
		GUI.depth = 0;
		
	}
	
	public virtual void  OnGUI () {
	 
		gDepth();
		
	}
	#endregion

	#region gDepth()
	public virtual void  gDepth (){
		GUI.depth = 0;
	
		if (! Camera.main) return;
 
		Vector3 pos = Camera.main.WorldToScreenPoint(target.position + offset);
 
		float ypos = pos.y;
		ypos = Screen.height- ypos;
		pos.y = ypos;

		if (pos.z < 0) return;
		
		// Width is HealthBarFullWidth divided by 10, so 500 (full health) gives 50 px, matching the
		// empty bar's width.
		Rect boundingBox = new Rect(pos.x-20, pos.y-30, HealthBarFullWidth/10, 3);
		GUI.DrawTexture(boundingBox, HealthBarFull, ScaleMode.ScaleAndCrop,false,0);
		
		
	}
	#endregion

	#region sethealthbar()
	/// <summary>
	/// val is a percentage: 100 shows "100%" with the full 50 px bar (width 500), 70 a 35 px one.
	/// </summary>
	public virtual  HealthbarFull  setHealthBar (float val){
		HealthBarFullWidth   = val * 5;
		
		this.guiText.text = val + "%";
		return this;
	}
	
	#endregion
}
