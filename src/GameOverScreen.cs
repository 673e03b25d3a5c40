using System;
using UnityEngine;

[Serializable]
public class GameOverScreen : MonoBehaviour
{
	public int time;

	public virtual void OnGUI()
	{
		// Counts OnGUI calls, which can happen several times per frame. Scene 1 loads after 400
		// calls.
		time = checked(time + 1);
		GUI.Label(checked(new Rect((float)(Screen.width / 2 - 20), (float)(Screen.height / 2 - 10), (float)300, (float)200)), "Game Over!");
		if (time >= 400)
		{
			Application.LoadLevel(1);
		}
	}
}
