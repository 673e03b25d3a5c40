/*
 * A mission picker that works like the aircraft picker. The arrows step currentMission between 0
 * and MissionNum and move targetXPos by spacing. Each frame, OnGUI eases the mission strip toward
 * targetXPos and shows the info texture for currentMission. Select opens aircraft selection, Back
 * opens the single-player menu, and a held Escape opens the exit menu.
 */
using UnityEngine;

public class MissionSelection : MonoBehaviour {
	public GUIStyle customButton;
	public GUISkin customSkin;
	public AudioSource Sonido;
	public float widthSize;
	public float heightSize;
	public float widthPos;
	public float heightPos;
	
	public 			int currentMission;
	public 			int MissionNum = 3;
	public 			Texture MissionsTexture;
	public 			Texture[] MissionInfoTextures;
	
	public 			float MissionXpos = 0.575f;
	public 			float MissionYpos = 0.62f;
	
	public 			float smoothTime = 0.3f;
	private			float xVelocity;
	private			int easedFrame = -1;
	 
	public 			float spacing = 0.1551f;	
	public 			float targetXPos = 0.575f;

    void  FixedUpdate (){
		if(Input.GetKey(KeyCode.Escape))
			Application.LoadLevel("Menu Exit");
	}
	
	void  OnGUI (){
		widthSize = Screen.width;
		heightSize = Screen.height;
		GUI.skin = customSkin;
		
		GUI.Box(new Rect(0,0, Screen.width, Screen.height), "", "SelectMissionBackground_1");
		// The boxes are drawn in order, so this background paints over the one above it.
		GUI.Box(new Rect(0,0, Screen.width, Screen.height), "", "SelectMissionBackGround");
		// SmoothDamp carries xVelocity between frames, easing the strip toward targetXPos in
		// roughly smoothTime seconds. OnGUI runs for every GUI event, so it steps once a frame.
		float missionPos = Time.frameCount == easedFrame ? MissionXpos : Mathf.SmoothDamp (MissionXpos, targetXPos, ref xVelocity, smoothTime);
		// Recording the frame means later GUI events in the same frame reuse MissionXpos instead
		// of stepping SmoothDamp again.
		easedFrame = Time.frameCount;

		GUI.DrawTexture(new Rect (widthSize * missionPos,heightSize * MissionYpos, 500,200), MissionsTexture);
		GUI.DrawTexture(new Rect(0,0, 500, 200), MissionInfoTextures[currentMission]);
		// Storing the eased value lets the next frame's SmoothDamp step continue from here.
		MissionXpos = missionPos;

		Screen.showCursor = true;
		
		if(GUI.Button( new Rect(widthSize * 0.86f, heightSize * 0.915f, widthSize * 0.1f, heightSize * 0.068f), " ", "Select"))
			Application.LoadLevel("Menu Select Aircraft" );
		
		if(GUI.Button(new Rect(widthSize * 0.42f,heightSize * 0.67f, widthSize * 0.1f, heightSize * 0.2f), " ", "Flecha Izquierda"))
		{
			if(currentMission > 0)
			{
				// Example: one press from 0.575 gives 0.575 + 0.1551 = 0.7301, so the strip slides
				// right.
				targetXPos += spacing;
				currentMission--;
			}
		}
		
		if(GUI.Button(new Rect(widthSize * 0.856f, heightSize * 0.67f, widthSize * 0.1f, heightSize * 0.2f), " ", "Flecha Derecha"))
		{
			if(currentMission < MissionNum)
			{
				targetXPos -= spacing;
				currentMission++;
			}
		}
		if(GUI.Button(new Rect((widthSize * 0.15f),heightSize * 0.915f, widthSize * 0.1f, heightSize * 0.068f), " ", "Back"))
			Application.LoadLevel("Menu Single Player");
	}
}
