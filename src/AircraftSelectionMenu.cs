/*
 * Draws a full-screen aircraft picker with Unity's immediate-mode GUI. The arrow buttons change
 * currentAircraft, pass it to the AircraftSelection object found in Start, and shift targetXPos by
 * spacing. Each frame, OnGUI eases the jet strip toward targetXPos and shows the matching info
 * texture. Select plays the sound and loads scene index 3.
 */
using UnityEngine;
using System.Collections;

public class AircraftSelectionMenu : MonoBehaviour {
	public GUIStyle customButton;
	public GUISkin customSkin;
	public AudioSource Sonido;
	public float widthSize;
	public float heightSize;
	public float widthPos;
	public float heightPos;
	
	public			int currentAircraft;
	public 			int aircraftNum = 3;
	/// <summary>
	/// Found once in Start and used by both arrow handlers, so an AircraftSelection must exist in
	/// the scene.
	/// </summary>
	private  		AircraftSelection aSelection;
	 
	public 			Texture JetsTexture;
	public 			Texture[] JetsInfoTextures;
	
	public 			float jetXpos = 0.575f;
	public 			float jetYpos = 0.62f;
	 
	public 			float smoothTime = 0.3f;
	private			float xVelocity;
	/// <summary>
	/// Holds the frame number of the last SmoothDamp step. Starting at -1 means the first OnGUI
	/// call always eases.
	/// </summary>
	private			int easedFrame = -1;
	 
	public 			float spacing = 0.1551f;
	/// <summary>
	/// Example: one right-arrow press from 0.575 gives 0.575 - 0.1551 = 0.4199, sliding the strip
	/// left by that fraction of the screen width.
	/// </summary>
	public 			float targetXPos = 0.575f;

 	void  Start (){
		aSelection = (AircraftSelection)FindObjectOfType(typeof(AircraftSelection));
		Screen.showCursor = true;
	}
	
	void  OnGUI (){
		widthSize = Screen.width;
		heightSize = Screen.height;
		GUI.skin = customSkin;
		
		GUI.Box(new Rect(0,0, Screen.width, Screen.height), "", "SelectAircraftBackGround");
		
		// xVelocity persists between frames so the slide eases smoothly. OnGUI runs for every GUI
		// event, so it steps once a frame.
		float jetPos = Time.frameCount == easedFrame ? jetXpos : Mathf.SmoothDamp (jetXpos, targetXPos, ref xVelocity, smoothTime);
		easedFrame = Time.frameCount;

		GUI.DrawTexture(new Rect (widthSize * jetPos,heightSize * jetYpos, 500,200), JetsTexture);
		// The arrows keep currentAircraft between 0 and aircraftNum, so JetsInfoTextures needs an
		// entry for each of those indices.
		GUI.DrawTexture(new Rect(0,0, 500, 200), JetsInfoTextures[currentAircraft]);
		jetXpos = jetPos;

		Screen.showCursor = true;
		if(GUI.Button( new Rect(widthSize * 0.86f, heightSize * 0.915f, widthSize * 0.1f, heightSize * 0.068f), " ", "Select"))
		{
			Sonido.Play();  
		    Application.LoadLevel(3 );
        }
		if(GUI.Button(new Rect((widthSize * 0.52f),heightSize * 0.67f, widthSize * 0.1f, heightSize * 0.2f), " ", "Flecha Izquierda"))
		{
			Sonido.Play();  
			if(currentAircraft > 0)
			{
				// Going back raises targetXPos, so the strip slides right.
				targetXPos += spacing;
				currentAircraft--;
				aSelection.SelectAircraft(currentAircraft);
			}
		}
		if(GUI.Button(new Rect(widthSize * 0.756f, heightSize * 0.67f, widthSize * 0.1f, heightSize * 0.2f), " ", "Flecha Derecha"))
		{
			Sonido.Play();  
			if(currentAircraft < aircraftNum)
			{
				targetXPos -= spacing;
				currentAircraft++;
				aSelection.SelectAircraft(currentAircraft);
			}
		}
	}
	
	IEnumerator  Esperar (){
		Sonido.Play();	    
        yield return new WaitForSeconds (0.5f);	    
        Application.LoadLevel("Menu Missions");	
    }
}
