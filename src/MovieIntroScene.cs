/*
 * Plays the movie on this object's material and, 5.5 seconds after an Update, loads the level
 * named "Menu RDK".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class MovieIntroScene : MonoBehaviour
{
	public MovieTexture movie;
	
	public virtual void  Update ()
	{
		this.StartCoroutine(espera2());
		((MovieTexture)renderer.material.mainTexture).Play();
		this.StartCoroutine(espera());
	}
	
	public virtual System.Collections.IEnumerator espera()
	{
		yield return new UnityEngine.WaitForSeconds(5.5f);
		Application.LoadLevel("Menu RDK");
	}
	
	public virtual System.Collections.IEnumerator espera2()
	{
		yield return new UnityEngine.WaitForSeconds(2);
	}
}
