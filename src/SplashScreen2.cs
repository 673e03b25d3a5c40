/*
 * Loads the menu scene after 5 s, while Update starts a new waiting coroutine every frame.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SplashScreen2 : MonoBehaviour
{
	public virtual void Update()
	{
		StartCoroutine(esperar());
	}

	public virtual IEnumerator esperar()
	{
		yield return new WaitForSeconds(5);
		Application.LoadLevel("Menu Syvonex Studios");
	}
}
