/*
 * Tilts this object about its local Y axis from the S and W keys and eases it back to neutral once
 * a key is released. Holding S turns it one degree per frame in the negative direction, counted in
 * gradosArriba; holding W turns it positively, counted in gradosAbajo; each counter stops at
 * GradosMax. Releasing a key starts a coroutine that unwinds both counters one degree every 0.05
 * s, leaving the released key's own direction until last. The counters are the only record of the
 * offset from neutral, so every rotation step must move its counter along with it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class Toberas : MonoBehaviour
{
	/// <summary>
	/// Degrees turned negatively by S and not yet undone; Update keeps it from 0 to GradosMax while
	/// the coroutines count it down.
	/// </summary>
	public int gradosArriba;
	/// <summary>
	/// Degrees turned positively by W and not yet undone, in the same range.
	/// </summary>
	public int gradosAbajo;
	/// <summary>
	/// Cap on each counter; each unwind coroutine takes at most ten steps per counter, so with a
	/// cap above 10 one release leaves the remainder turned.
	/// </summary>
	public int GradosMax = 10;
	public virtual void  Start ()
	{
	}
	
	/// <summary>
	/// The two keys are checked independently, so holding both turns -1 then +1 in the same frame:
	/// both counters climb while the net angle stays put.
	/// </summary>
	public virtual void  Update ()
	{
		if(Input.GetKey("s") && gradosArriba < GradosMax)
		{
			transform.Rotate(0,-1f,0);
			gradosArriba++;
		}
		// Runs only on the frame S is let go; releasing it again while an earlier unwind is still
		// running starts a second coroutine on the same counters.
		if(Input.GetKeyUp("s"))
			StartCoroutine(DoKeyS());
		if(Input.GetKey("w") && gradosAbajo < GradosMax)
		{
			transform.Rotate(0,1f,0);
			gradosAbajo++;
		}
		if(Input.GetKeyUp("w"))
			StartCoroutine(DoKeyW());
		// Two returns running at once can both take the last step, carrying the nozzle past
		// neutral and its counter below zero; the surplus is turned back here.
		if (gradosArriba < 0)
		{
			// Turning by the negative counter itself reverses the extra +1 steps: gradosArriba =
			// -1 turns by -1 and leaves the nozzle at neutral.
			transform.Rotate(0,gradosArriba,0);
			gradosArriba = 0;
		}
		if (gradosAbajo < 0)
		{
			// Mirror case: gradosAbajo = -2 means two extra -1 steps, so the nozzle turns by +2.
			transform.Rotate(0,-gradosAbajo,0);
			gradosAbajo = 0;
		}
	}
	
	/// <summary>
	/// Undoes the W steps first, then the S steps. Each counter is checked before every wait, so
	/// key presses during the unwind change what is left. Example: gradosArriba = 10 and
	/// gradosAbajo = 0 gives ten +1 steps over about 0.5 s.
	/// </summary>
	public virtual System.Collections.IEnumerator DoKeyS()
	{
		// Ten identical blocks, one per possible degree; a counter already at 0 skips all of its
		// blocks without waiting.
		if(gradosAbajo > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,-1f,0);
			gradosAbajo--;
		}
		if(gradosAbajo > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,-1f,0);
			gradosAbajo--;
		}
		if(gradosAbajo > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,-1f,0);
			gradosAbajo--;
		}
		if(gradosAbajo > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,-1f,0);
			gradosAbajo--;
		}
		if(gradosAbajo > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,-1f,0);
			gradosAbajo--;
		}
		if(gradosAbajo > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,-1f,0);
			gradosAbajo--;
		}
		if(gradosAbajo > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,-1f,0);
			gradosAbajo--;
		}
		if(gradosAbajo > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,-1f,0);
			gradosAbajo--;
		}
		if(gradosAbajo > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,-1f,0);
			gradosAbajo--;
		}
		if(gradosAbajo > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,-1f,0);
			gradosAbajo--;
		}
		// Undoes the S steps, each +1 turn reversing a -1 turn from Update.
		if(gradosArriba > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,1f,0);
			gradosArriba--;
		}
		if(gradosArriba > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,1f,0);
			gradosArriba--;
		}
		if(gradosArriba > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,1f,0);
			gradosArriba--;
		}
		if(gradosArriba > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,1f,0);
			gradosArriba--;
		}
		if(gradosArriba > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,1f,0);
			gradosArriba--;
		}
		if(gradosArriba > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,1f,0);
			gradosArriba--;
		}
		if(gradosArriba > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,1f,0);
			gradosArriba--;
		}
		if(gradosArriba > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,1f,0);
			gradosArriba--;
		}
		if(gradosArriba > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,1f,0);
			gradosArriba--;
		}
		if(gradosArriba > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,1f,0);
			gradosArriba--;
		}
	}
	
	/// <summary>
	/// Mirror of DoKeyS for a W release: it undoes S steps first with +1 turns, then W steps with
	/// -1 turns, up to ten of each, one every 0.05 s.
	/// </summary>
	public virtual System.Collections.IEnumerator DoKeyW()
	{
		if(gradosArriba > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,1f,0);
			gradosArriba--;
		}
		if(gradosArriba > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,1f,0);
			gradosArriba--;
		}
		if(gradosArriba > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,1f,0);
			gradosArriba--;
		}
		if(gradosArriba > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,1f,0);
			gradosArriba--;
		}
		if(gradosArriba > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,1f,0);
			gradosArriba--;
		}
		if(gradosArriba > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,1f,0);
			gradosArriba--;
		}
		if(gradosArriba > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,1f,0);
			gradosArriba--;
		}
		if(gradosArriba > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,1f,0);
			gradosArriba--;
		}
		if(gradosArriba > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,1f,0);
			gradosArriba--;
		}
		if(gradosArriba > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,1f,0);
			gradosArriba--;
		}
		// Undoes the W steps last. Example: gradosArriba = 0 and gradosAbajo = 3 skips the first
		// ten blocks at once, then takes three -1 steps over 0.15 s.
		if(gradosAbajo > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,-1f,0);
			gradosAbajo--;
		}
		if(gradosAbajo > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,-1f,0);
			gradosAbajo--;
		}
		if(gradosAbajo > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,-1f,0);
			gradosAbajo--;
		}
		if(gradosAbajo > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,-1f,0);
			gradosAbajo--;
		}
		if(gradosAbajo > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,-1f,0);
			gradosAbajo--;
		}
		if(gradosAbajo > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,-1f,0);
			gradosAbajo--;
		}
		if(gradosAbajo > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,-1f,0);
			gradosAbajo--;
		}
		if(gradosAbajo > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,-1f,0);
			gradosAbajo--;
		}
		if(gradosAbajo > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,-1f,0);
			gradosAbajo--;
		}
		if(gradosAbajo > 0)
		{
			yield return new UnityEngine.WaitForSeconds(0.05f);
			transform.Rotate(0,-1f,0);
			gradosAbajo--;
		}
	}
}
