/*
 * Drives jet engine lights, four trail objects and engine sounds from keyboard state polled each
 * frame. Holding "up" or "down" counts frames in TrailTime and activates the trails at 100, and
 * releasing resets them. Holding "s" dims light1 and shrinks the other ranges toward floors while
 * BajarPitch lowers DownPitch; releasing "s" restores them. Holding "w" makes the ranges cycle
 * between bounds. Pressing and releasing "w" start and stop two sounds, with Esperar and Esperar2
 * acting 0.5 s later.
 */
using UnityEngine;
using System.Collections;

using System;



[System.Serializable]
public class JetEngineEffects : MonoBehaviour {


	public Light light1;
	public Light light2;
	public Light light3;
	public Light light4;
	public Light light5;
	public Light light6;
	public Light light7;
	
	public int MinRange;
	
	
	public int TrailTime;
	
	public GameObject TrailRenderer1;
	public GameObject TrailRenderer2;
	public GameObject TrailRenderer3;
	public GameObject TrailRenderer4;
	
	public AudioSource SonidoAfter;
	public AudioSource SonidoAfter2;
	
	public AudioSource DownPitch;

	private int m_LastFrameShot = -1;

	#region Awake()
	public virtual void Awake()
	{
		TrailRenderer1.active = false;
		TrailRenderer2.active = false;
		TrailRenderer3.active = false;
		TrailRenderer4.active = false;
		
	}
	#endregion
	#region Update()

	public virtual void Update(){
		
		if (Input.GetKey ("up") )
		{
				TrailTime = TrailTime + 1;
		
				if (TrailTime >=100)
				{
					TrailRenderer1.active = true;
					TrailRenderer2.active = true;
					TrailRenderer3.active = true;
					TrailRenderer4.active = true;
				}
		}
		if (Input.GetKey ("down") )
		{
				TrailTime = TrailTime + 1;
		
				if (TrailTime >=100)
				{
					TrailRenderer1.active = true;
					TrailRenderer2.active = true;
					TrailRenderer3.active = true;
					TrailRenderer4.active = true;
				}
		}
		// Each key's release resets the count and hides all four trails, even while the other key
		// is still held.
		if (Input.GetKeyUp ("up"))
		{
			TrailTime = 0;
			TrailRenderer1.active = false;
			TrailRenderer2.active = false;
			TrailRenderer3.active = false;
			TrailRenderer4.active = false;
		}
		if (Input.GetKeyUp ("down"))
		{
			TrailTime = 0;
			TrailRenderer1.active = false;
			TrailRenderer2.active = false;
			TrailRenderer3.active = false;
			TrailRenderer4.active = false;
		}
		
		// This runs before the "w" blocks. With both keys held, light1's range is overridden to
		// 1.3, but its intensity keeps falling.
		if (Input.GetKey ("s"))
		{
			light1.range = light1.range - 0.2f;
			// Intensity drops 0.1 per frame to a floor of 0.4. Starting from the 2.25 set on
			// release of "s", it bottoms out after about 19 frames.
			light1.intensity = light1.intensity - 0.1f;
			light2.range = light2.range - 0.2f;
			light3.range = light3.range - 0.2f;
			light4.range = light4.range - 0.3f;
			light5.range = light5.range - 0.3f;
			light6.range = light6.range - 0.4f;
			light6.range = light6.range - 0.4f;
			light7.range = light7.range - 0.4f;
			
			// This starts a new Esperar2 on every frame "s" is held, and each one stops
			// SonidoAfter2 0.5 s later.
			StartCoroutine(Esperar2());
			
			
			if(light1.range <= 0.8f)
			light1.range = 0.8f;

			if(light1.intensity <= 0.4f)
			light1.intensity = 0.4f;
			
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
		}
		if (Input.GetKeyUp ("w"))
		{
			light1.range = 1.1f;
			light2.range = 0;
			light3.range = 0;
			light4.range = 0;
			light5.range = 0;
			light6.range = 0;
			light7.range = 0;
			
			StartCoroutine(Esperar2());
		}
		if (Input.GetKey ("w"))
		{
			// light1 stays at 1.3 while "w" is held. The other lights climb 0.2 per frame and drop
			// back past their ceilings; light7, for example, runs 0.6, 0.8, 1.0, then 1.2 crosses
			// 1.1 and returns it to 0.6.
			light1.range = 1.3f;
			light2.range = light2.range + 0.2f;
			light3.range = light3.range + 0.2f;
			light4.range = light4.range + 0.2f;
			light5.range = light5.range + 0.2f;
			light6.range = light6.range + 0.2f;
			light7.range = light7.range + 0.2f;

			if(light1.range >= 1.6f)
			light1.range = 1.1f;
			
			if(light2.range >= 1.4f)
			light2.range = 0.9f;
			
			if(light3.range >= 1.4f)
			light3.range = 0.9f;
			
			if(light4.range >= 1.4f)
			light4.range = 0.9f;
			
			if(light5.range >= 1.3f)
			light5.range = 0.8f;
			
			if(light6.range >= 1.2f)
			light6.range = 0.7f;
			
			if(light7.range >= 1.1f)
			light7.range = 0.6f;

		}
		
		if (Input.GetKeyDown ("w"))
		{
			SonidoAfter.Play();
			StartCoroutine(Esperar());
			
		}
		if (Input.GetKeyUp ("w"))
		{
			SonidoAfter.Stop();
			SonidoAfter2.Stop();
		}
		if (Input.GetKeyDown("s"))
		{
			StartCoroutine(BajarPitch());
		}
		// Restores the values changed by the "s" branch and BajarPitch. BajarPitch only sets a
		// pitch while "s" stays held, so after release the pitch settles at 0.75.
		if (Input.GetKeyUp("s"))
		{
			light1.intensity = 2.25f;
			light1.range = 1;
			DownPitch.pitch = 0.75f;
		}


	}

	#endregion

	#region Esperar()
	
	public virtual IEnumerator Esperar(){
		yield return new WaitForSeconds(0.5f);
		// Nothing plays if "w" was released meanwhile.
		if (Input.GetKey ("w"))
		SonidoAfter2.Play();
	}
	#endregion

	#region Esperar2
	
	public virtual IEnumerator  Esperar2(){
		yield return new WaitForSeconds(0.5f);
		SonidoAfter2.Stop();
	}
	#endregion

	#region BajarPitch()
	public virtual IEnumerator BajarPitch()
	{
		// Each yield waits one frame, so pitch goes 0.6, 0.5, 0.4 over three frames, while "s" is
		// still held.
		yield return null;
		if (Input.GetKey("s")) DownPitch.pitch = 0.6f;
		yield return null;
		if (Input.GetKey("s")) DownPitch.pitch = 0.5f;
		yield return null;
		if (Input.GetKey("s")) DownPitch.pitch = 0.4f;
	}
	#endregion
}
