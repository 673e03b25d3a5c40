/*
 * Shows the mission description full screen. Combat loads scene index 4, Back returns to aircraft
 * selection, and holding Escape opens the exit menu.
 */
using UnityEngine;

public class CombatBriefingScreen : MonoBehaviour {
	public GUIStyle customButton;
	public GUISkin customSkin;
	public AudioSource Sonido;
	public float widthSize;
	public float heightSize;
	public float widthPos;
	public float heightPos;

	/// <summary>
	/// GetKey stays true while the key is held, so this runs on every physics step until the scene
	/// changes.
	/// </summary>
	void  FixedUpdate (){
		if(Input.GetKey(KeyCode.Escape))
			Application.LoadLevel("Menu Exit");
	}
	
	void  OnGUI (){
		widthSize = Screen.width;
		heightSize = Screen.height;
		GUI.skin = customSkin;
		
		GUI.Box(new Rect(0,0, Screen.width, Screen.height), "", "MissionDescription");

		Screen.showCursor = true;
		
		if(GUI.Button( new Rect(widthSize * 0.86f, heightSize * 0.915f, widthSize * 0.1f, heightSize * 0.068f), " ", "Combat"))
			Application.LoadLevel(4);
		
		if(GUI.Button(new Rect(widthSize * 0.15f, heightSize * 0.915f, widthSize * 0.1f, heightSize * 0.068f), " ", "Back"))
			Application.LoadLevel("Menu Select Aircraft");
	}
}
