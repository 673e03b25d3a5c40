/*
 * Shows a centred 600 by 250 credits box. Back or a held Escape loads the main menu.
 */
using UnityEngine;

public class CreditsScreen : MonoBehaviour {
	
	
	void  FixedUpdate (){
		if(Input.GetKey(KeyCode.Escape))
			Application.LoadLevel("Menu Principal");
	}
	
	void  OnGUI (){
		
		Screen.showCursor = true;
		
		GUI.Box( new Rect((Screen.width - 600) / 2, (Screen.height - 250) / 2, 600, 250), "Credits:");
		
		// The button's bottom edge lands at (H + 230) / 2, inside the box's bottom at (H + 250) /
		// 2.
		if(GUI.Button( new Rect((Screen.width - 580) / 2, (Screen.height + 170) / 2, 50, 30), "Back"))
		{
			Application.LoadLevel("Menu Principal");
		}
	}	
	
}
