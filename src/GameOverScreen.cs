/*
 * Shows a "Game Over!" label, then loads scene index 1.
 */
using System;
using UnityEngine;

[Serializable]
public class GameOverScreen : MonoBehaviour
{
	public int time;

	public virtual void OnGUI()
	{
		// This counts OnGUI calls, which can exceed frames.
		time = time + 1;
		GUI.Label(new Rect(Screen.width / 2 - 20, Screen.height / 2 - 10, 300, 200), "Game Over!");
		if (time >= 400)
		{
			Application.LoadLevel(1);
		}
	}
}
