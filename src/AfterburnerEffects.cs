/*
 * Polls the keyboard each frame to drive an engine glow, a trail and engine sounds. Holding "up"
 * or "down" counts frames in TrailTime and turns the trail renderer on at 100, and releasing
 * either key resets the count. Holding "s" shrinks eleven light ranges toward a floor. Holding "w"
 * grows them so they cycle between set bounds, and releasing "w" snaps them back. Pressing "w"
 * starts one sound and Esperar, which may start a second sound 0.5 s later; releasing "w" stops
 * both.
 */
using UnityEngine;
using System.Collections;

using System;

[System.Serializable]
public class AfterburnerEffects : MonoBehaviour {


	public Light light1;
	public Light light2;
	public Light light3;
	public Light light4;
	public Light light5;
	public Light light6;
	public Light light7;
	public Light light8;
	public Light light9;
	public Light light10;
	public Light light11;
	
	public float MaxRange = 0.8f;
	
	public int NormalRange;
	public int MinRange;
	
	
	public int TrailTime;
	
	public TrailRenderer TrailRenderer;
	
	public AudioSource SonidoAfter;
	public AudioSource SonidoAfter2;

	private int m_LastFrameShot = -1;
	
	#region Awake()
	public virtual void Awake()
	{
		// The trail starts hidden, so it shows only after Update reaches the hold threshold.
		TrailRenderer.enabled = false;
		
	}
	#endregion
	
	#region Update()
	public virtual void Update(){
	
		// TrailTime counts frames, not seconds. With both keys held it rises by 2 per frame, so
		// the trail appears after 50 frames instead of 100.
		if (Input.GetKey ("up") )
		{
				TrailTime = TrailTime + 1;
		
				if (TrailTime >=100)
				TrailRenderer.enabled = true;
		}
		if (Input.GetKey ("down") )
		{
				TrailTime = TrailTime + 1;
		
				if (TrailTime >=100)
				TrailRenderer.enabled = true;
		}
		// Releasing either key resets the count even while the other key is still held, so
		// counting starts again from 0.
		if (Input.GetKeyUp ("up")||Input.GetKeyUp("down"))
		{
				TrailTime = 0;
				TrailRenderer.enabled = false;
		}
		
		// This block runs before the "w" blocks. With both keys held, the "w" block then overrides
		// light1 and adds its growth back in the same frame.
		if (Input.GetKey ("s"))
		{
			light1.range = light1.range - 0.2f;
			light2.range = light2.range - 0.2f;
			light3.range = light3.range - 0.2f;
			light4.range = light4.range - 0.3f;
			light5.range = light5.range - 0.3f;
			light6.range = light6.range - 0.4f;
			light6.range = light6.range - 0.4f;
			light7.range = light7.range - 0.4f;
			light8.range = light8.range - 0.5f;
			light9.range = light9.range - 0.5f;
			light10.range = light10.range - 0.5f;
			light11.range = light11.range - 0.5f;
			
			
			if(light1.range <= 1)
			light1.range = 1;
			
			if(light2.range <= 0)
			light2.range = MinRange;
			
			if(light3.range <= 0)
			light3.range = MinRange;
			
			if(light4.range <= 0)
			light4.range = MinRange;
			
			if(light5.range <= 0)
			light5.range = MinRange;
			
			if(light6.range <= 0)
			light6.range = MinRange;
			
			if(light7.range <= 0)
			light7.range = MinRange;
			
			if(light8.range <= 0)
			light8.range = MinRange;
			
			if(light9.range <= 0)
			light9.range = MinRange;
			
			if(light10.range <= 0)
			light10.range = MinRange;
			
			if(light11.range <= 0)
			light11.range = MinRange;

		}
		// GetKey is already false on the release frame, so the growth block below does not undo
		// these resets.
		if (Input.GetKeyUp ("w"))
		{
			light1.range = 1;
			light2.range = 0;
			light3.range = 0;
			light4.range = 0;
			light5.range = 0;
			light6.range = 0;
			light7.range = 0;
			light8.range = 0;
			light9.range = 0;
			light10.range = 0;
			light11.range = 0;
		}
		// light1 stays at 1.5 on every held frame. Each other light climbs 0.2 per frame and drops
		// back once it passes its ceiling. For example, light2 runs 0.9, 1.1, 1.3, then 1.5
		// crosses 1.4 and returns it to 0.9.
		if (Input.GetKey ("w"))
		{
			light1.range = 1.5f;
			light2.range = light2.range + 0.2f;
			light3.range = light3.range + 0.2f;
			light4.range = light4.range + 0.2f;
			light5.range = light5.range + 0.2f;
			light6.range = light6.range + 0.2f;
			light7.range = light7.range + 0.2f;
			light8.range = light8.range + 0.2f;
			light9.range = light9.range + 0.2f;
			light10.range = light10.range + 0.2f;
			light11.range = light11.range + 0.2f;

			if(light1.range >= 1.8f)
			light1.range = 1.3f;
			
			if(light2.range >= 1.4f)
			light2.range = 0.9f;
			
			if(light3.range >= 1.05f)
			light3.range = 0.85f;
			
			if(light4.range >= 1f)
			light4.range = 0.8f;
			
			if(light5.range >= 0.95f)
			light5.range = 0.75f;
			
			if(light6.range >= 0.9f)
			light6.range = 0.7f;
			
			if(light7.range >= 0.85f)
			light7.range = 0.65f;
			
			if(light8.range >= 0.8f)
			light8.range = 0.6f;
			
			if(light9.range >= 0.7f)
			light9.range = 0.5f;
			
			if(light10.range >= 0.6f)
			light10.range = 0.4f;
			
			if(light11.range >= 0.5f)
			light11.range = 0.3f;

		}
		
		if (Input.GetKeyDown ("w"))
		{
			SonidoAfter.Play();
			StartCoroutine(Esperar());
			
		}
		// A quick release under 0.5 s comes before the coroutine, which then plays nothing.
		if (Input.GetKeyUp ("w"))
		{
			SonidoAfter.Stop();
			SonidoAfter2.Stop();
		}

	}
	#endregion
	#region Esperar
	public virtual IEnumerator Esperar()
	{
		yield return new WaitForSeconds(0.5f);
		
		if (Input.GetKey ("w"))
		SonidoAfter2.Play();
		
	}
	#endregion
}
