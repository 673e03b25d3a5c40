/*
 * Shows a centred box titled Extra. Back or a held Escape returns to the main menu.
 */
using UnityEngine;

public class ExtraScreen : MonoBehaviour {
	
	
	void  FixedUpdate (){
		if(Input.GetKey(KeyCode.Escape))
			Application.LoadLevel("Menu Principal");
	}
	
	void  OnGUI (){
		
		Screen.showCursor = true;
		
		GUI.Box( new Rect((Screen.width - 600) / 2, (Screen.height - 250) / 2, 600, 250), "Extra");
		
		// The x position (W - 580) / 2 puts the button 10 pixels inside the box's left edge.
		if(GUI.Button( new Rect((Screen.width - 580) / 2, (Screen.height + 170) / 2, 50, 30), "Back"))
		{
			Application.LoadLevel("Menu Principal");
		}
	}	
	
}
