/*
 * Draws a full-screen menu with a skinned background and four styled buttons sized as screen
 * fractions, loading other scenes on button clicks or escape.
 */
using UnityEngine;
using System;

[Serializable]
public class MainMenu : UnityEngine.MonoBehaviour
{
	public GUIStyle customButton;
	public GUISkin customSkin;
	public AudioSource Sonido;
	public float widthSize;
	public float heightSize;
	public float widthPos;
	public float heightPos;
	public virtual void FixedUpdate()
	{
		// Checked on each physics step, so holding escape loads the exit scene.
		if (Input.GetKey("escape")) Application.LoadLevel("Menu Exit");
	}
	public virtual void OnGUI()
	{
		// Read on every GUI pass, so the layout follows window resizes.
		widthSize = Screen.width;
		heightSize = Screen.height;
		GUI.skin = customSkin;
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "BackGroundSinglePlayer");
		Screen.showCursor = true;
		// Rows start at 40% of the height and step down 8%, each 6.8% tall; on a 1000x800 screen
		// this button is (100, 320, 200, 54.4).
		if (GUI.Button(new Rect(widthSize * 0.1f, heightSize * 0.4f, widthSize * 0.2f, heightSize * 0.068f), " ", "Single Mission")) Application.LoadLevel("Menu Missions");
		if (GUI.Button(new Rect(widthSize * 0.1f, heightSize * 0.48f, widthSize * 0.2f, heightSize * 0.068f), " ", "Campaing"))
		{
		}
		if (GUI.Button(new Rect(widthSize * 0.1f, heightSize * 0.56f, widthSize * 0.2f, heightSize * 0.068f), " ", "Free Flight"))
		{
		}
		// Half the column's width and centred under it.
		if (GUI.Button(new Rect(widthSize * 0.15f, heightSize * 0.915f, widthSize * 0.1f, heightSize * 0.068f), " ", "Back")) Application.LoadLevel("Menu Principal");
	}
}
