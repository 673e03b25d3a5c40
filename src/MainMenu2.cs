/*
 * Draws a full-screen skinned main menu with two buttons, and both buttons play the Sonido sound.
 * Single Player also loads scene 2. Awake unmutes the scene's GameMusic and shows the cursor.
 */
using System;
using UnityEngine;

[Serializable]
public class MainMenu2 : MonoBehaviour
{
	public virtual void Awake()
	{
		GameMusic gameMusic = (GameMusic)GameObject.FindObjectOfType(typeof(GameMusic));
		gameMusic.audioMute(false);
		Screen.showCursor = true;
	}

	public virtual void FixedUpdate()
	{
	}

	public GUIStyle customButton;

	public GUISkin customSkin;

	public AudioSource Sonido;

	public float widthSize;

	public float heightSize;

	public float widthPos;

	public float heightPos;

	public virtual void OnGUI()
	{
		// Sizes are reread on every call, so the buttons follow resizes. At 1920×1080 the first
		// button sits at (19.2, 324) and measures 384×73.44.
		widthSize = Screen.width;
		heightSize = Screen.height;
		GUI.skin = customSkin;
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "BackGroundMenuPrincipal");
		if (GUI.Button(new Rect(widthSize * 0.01f, heightSize * 0.3f, widthSize * 0.2f, heightSize * 0.068f), " ", "Single Player"))
		{
			OnMouseOver();
			Application.LoadLevel(2);
		}
		if (GUI.Button(new Rect(widthSize * 0.01f, heightSize * 0.38f, widthSize * 0.2f, heightSize * 0.068f), " ", "Multiplayer"))
		{
			OnMouseOver();
		}
	}

	public virtual void OnMouseOver()
	{
		Sonido.Play();
	}
}
