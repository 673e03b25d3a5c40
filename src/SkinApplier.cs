using UnityEngine;

[System.Serializable]
public class SkinApplier : MonoBehaviour {



	//una plantilla de GUI propia
    public GUISkin RDKSkin;

	#region OnGUI()
	public virtual void OnGUI(){
		
		// This must run in OnGUI on every GUI pass, since GUI.skin is not kept between OnGUI
		// calls.
		GUI.skin = RDKSkin;
		
	}
	#endregion
}
