/*
 * Turns keyboard input into deflections of four control-surface objects. The q and e keys swing
 * the rudder, up and down swing the elevators, and left and right turn the two flaps in opposite
 * directions, one degree per frame while held. Six counters record how many degrees each direction
 * is currently turned out, each capped at GradosMax. Releasing a key starts a coroutine that winds
 * both counters of that surface back to zero, two degrees or fewer every 0.05 seconds. Update and
 * any running coroutines share these counters, so a return and fresh input can overlap.
 */
using System;

[Serializable]
public class movimiento_superficies : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject Elevadores;
	public UnityEngine.GameObject Timon;
	public UnityEngine.GameObject FlapRight;
	public UnityEngine.GameObject FlapLeft;
	/// <summary>
	/// Cap for each counter, in whole degrees; it also sets how many return steps each coroutine
	/// loop runs.
	/// </summary>
	public int GradosMax = 20;
	/// <summary>
	/// Degrees the rudder is turned by q (izquierda) or e (derecha); the net turn from the start is
	/// izquierda minus derecha, so it stays within plus or minus GradosMax.
	/// </summary>
	public int izquierda;
	public int derecha;
	/// <summary>
	/// arribaElev counts degrees added by the up key (negative Y turns), abajoElev those added by
	/// down (positive Y turns).
	/// </summary>
	public int arribaElev;
	public int abajoElev;
	/// <summary>
	/// derechaAler counts right-key degrees and izquierdaAler left-key degrees; each degree turns
	/// both flaps, one each way.
	/// </summary>
	public int derechaAler;
	public int izquierdaAler;

	public virtual void Update()
	{
		// Holding both keys of a pair moves neither; the counter check stops the surface once that
		// direction reaches GradosMax, e.g. after 20 held frames at the default.
		if (UnityEngine.Input.GetKey("q") && !UnityEngine.Input.GetKey("e") && izquierda < GradosMax)
		{
			Timon.transform.Rotate(0, 1, 0);
			izquierda = izquierda + 1;
		}
		// GetKeyUp is true only on the release frame, so one coroutine starts per release; a quick
		// re-press and release can start another while the first is still running.
		if (UnityEngine.Input.GetKeyUp("q"))
		{
			StartCoroutine(DoKeyQ());
		}
		if (UnityEngine.Input.GetKey("e") && !UnityEngine.Input.GetKey("q") && derecha < GradosMax)
		{
			Timon.transform.Rotate(0, -1, 0);
			derecha = derecha + 1;
		}
		if (UnityEngine.Input.GetKeyUp("e"))
		{
			StartCoroutine(DoKeyE());
		}
		if (UnityEngine.Input.GetKey("right") && !UnityEngine.Input.GetKey("left") && derechaAler < GradosMax)
		{
			FlapRight.transform.Rotate(0, 1, 0);
			FlapLeft.transform.Rotate(0, -1, 0);
			derechaAler = derechaAler + 1;
		}
		if (UnityEngine.Input.GetKeyUp("right"))
		{
			StartCoroutine(DoKeyRight());
		}
		if (UnityEngine.Input.GetKey("left") && !UnityEngine.Input.GetKey("right") && izquierdaAler < GradosMax)
		{
			FlapRight.transform.Rotate(0, -1, 0);
			FlapLeft.transform.Rotate(0, 1, 0);
			izquierdaAler = izquierdaAler + 1;
		}
		if (UnityEngine.Input.GetKeyUp("left"))
		{
			StartCoroutine(DoKeyLeft());
		}
		if (UnityEngine.Input.GetKey("up") && !UnityEngine.Input.GetKey("down") && arribaElev < GradosMax)
		{
			Elevadores.transform.Rotate(0, -1, 0);
			arribaElev = arribaElev + 1;
		}
		if (UnityEngine.Input.GetKeyUp("up"))
		{
			StartCoroutine(DoKeyUp());
		}
		if (UnityEngine.Input.GetKey("down") && !UnityEngine.Input.GetKey("up") && abajoElev < GradosMax)
		{
			Elevadores.transform.Rotate(0, 1, 0);
			abajoElev = abajoElev + 1;
		}
		if (UnityEngine.Input.GetKeyUp("down"))
		{
			StartCoroutine(DoKeyDown());
		}
	}

	/// <summary>
	/// Sends the elevators back: up-key degrees first with positive Y steps, then down-key degrees
	/// with negative steps, each undoing the one-degree turns Update made.
	/// </summary>
	public virtual System.Collections.IEnumerator DoKeyDown()
	{
		// One pass of at most 2 degrees for every 2 degrees of GradosMax (ten for the default 20)
		// returns the whole limit. A pass with a zero counter does not wait, so an empty counter
		// costs no time.
		for (int i = 0; i * 2 < GradosMax; i++)
		{
			if (arribaElev > 0)
			{
				yield return new UnityEngine.WaitForSeconds(0.05f);
				// The counter is read after the wait because Update or another coroutine may have
				// changed it meanwhile; clamping to 0..2 keeps the step from going past what is
				// left or below zero. A counter of 5 returns as 2, 2, 1 over three waits, about
				// 0.15 seconds.
				int paso = UnityEngine.Mathf.Clamp(arribaElev, 0, 2);
				Elevadores.transform.Rotate(0, paso, 0);
				arribaElev = arribaElev - paso;
			}
		}
		for (int i = 0; i * 2 < GradosMax; i++)
		{
			if (abajoElev > 0)
			{
				yield return new UnityEngine.WaitForSeconds(0.05f);
				int paso = UnityEngine.Mathf.Clamp(abajoElev, 0, 2);
				Elevadores.transform.Rotate(0, -paso, 0);
				abajoElev = abajoElev - paso;
			}
		}
	}

	/// <summary>
	/// Same returns as DoKeyDown in the other order, clearing the down-key counter first.
	/// </summary>
	public virtual System.Collections.IEnumerator DoKeyUp()
	{
		for (int i = 0; i * 2 < GradosMax; i++)
		{
			if (abajoElev > 0)
			{
				yield return new UnityEngine.WaitForSeconds(0.05f);
				int paso = UnityEngine.Mathf.Clamp(abajoElev, 0, 2);
				Elevadores.transform.Rotate(0, -paso, 0);
				abajoElev = abajoElev - paso;
			}
		}
		for (int i = 0; i * 2 < GradosMax; i++)
		{
			if (arribaElev > 0)
			{
				yield return new UnityEngine.WaitForSeconds(0.05f);
				int paso = UnityEngine.Mathf.Clamp(arribaElev, 0, 2);
				Elevadores.transform.Rotate(0, paso, 0);
				arribaElev = arribaElev - paso;
			}
		}
	}

	/// <summary>
	/// Each step turns both flaps opposite to how the held key moved them, left-key degrees first,
	/// then right-key degrees.
	/// </summary>
	public virtual System.Collections.IEnumerator DoKeyRight()
	{
		for (int i = 0; i * 2 < GradosMax; i++)
		{
			if (izquierdaAler > 0)
			{
				yield return new UnityEngine.WaitForSeconds(0.05f);
				int paso = UnityEngine.Mathf.Clamp(izquierdaAler, 0, 2);
				FlapRight.transform.Rotate(0, paso, 0);
				FlapLeft.transform.Rotate(0, -paso, 0);
				izquierdaAler = izquierdaAler - paso;
			}
		}
		for (int i = 0; i * 2 < GradosMax; i++)
		{
			if (derechaAler > 0)
			{
				yield return new UnityEngine.WaitForSeconds(0.05f);
				int paso = UnityEngine.Mathf.Clamp(derechaAler, 0, 2);
				FlapRight.transform.Rotate(0, -paso, 0);
				FlapLeft.transform.Rotate(0, paso, 0);
				derechaAler = derechaAler - paso;
			}
		}
	}

	/// <summary>
	/// Mirror of DoKeyRight, clearing right-key degrees first.
	/// </summary>
	public virtual System.Collections.IEnumerator DoKeyLeft()
	{
		for (int i = 0; i * 2 < GradosMax; i++)
		{
			if (derechaAler > 0)
			{
				yield return new UnityEngine.WaitForSeconds(0.05f);
				int paso = UnityEngine.Mathf.Clamp(derechaAler, 0, 2);
				FlapRight.transform.Rotate(0, -paso, 0);
				FlapLeft.transform.Rotate(0, paso, 0);
				derechaAler = derechaAler - paso;
			}
		}
		for (int i = 0; i * 2 < GradosMax; i++)
		{
			if (izquierdaAler > 0)
			{
				yield return new UnityEngine.WaitForSeconds(0.05f);
				int paso = UnityEngine.Mathf.Clamp(izquierdaAler, 0, 2);
				FlapRight.transform.Rotate(0, paso, 0);
				FlapLeft.transform.Rotate(0, -paso, 0);
				izquierdaAler = izquierdaAler - paso;
			}
		}
	}

	/// <summary>
	/// Returns the rudder: e-key degrees first with positive Y steps, then q-key degrees with
	/// negative steps.
	/// </summary>
	public virtual System.Collections.IEnumerator DoKeyQ()
	{
		for (int i = 0; i * 2 < GradosMax; i++)
		{
			if (derecha > 0)
			{
				yield return new UnityEngine.WaitForSeconds(0.05f);
				int paso = UnityEngine.Mathf.Clamp(derecha, 0, 2);
				Timon.transform.Rotate(0, paso, 0);
				derecha = derecha - paso;
			}
		}
		for (int i = 0; i * 2 < GradosMax; i++)
		{
			if (izquierda > 0)
			{
				yield return new UnityEngine.WaitForSeconds(0.05f);
				int paso = UnityEngine.Mathf.Clamp(izquierda, 0, 2);
				Timon.transform.Rotate(0, -paso, 0);
				izquierda = izquierda - paso;
			}
		}
	}

	/// <summary>
	/// Same as DoKeyQ with the q-key counter cleared first.
	/// </summary>
	public virtual System.Collections.IEnumerator DoKeyE()
	{
		for (int i = 0; i * 2 < GradosMax; i++)
		{
			if (izquierda > 0)
			{
				yield return new UnityEngine.WaitForSeconds(0.05f);
				int paso = UnityEngine.Mathf.Clamp(izquierda, 0, 2);
				Timon.transform.Rotate(0, -paso, 0);
				izquierda = izquierda - paso;
			}
		}
		for (int i = 0; i * 2 < GradosMax; i++)
		{
			if (derecha > 0)
			{
				yield return new UnityEngine.WaitForSeconds(0.05f);
				int paso = UnityEngine.Mathf.Clamp(derecha, 0, 2);
				Timon.transform.Rotate(0, paso, 0);
				derecha = derecha - paso;
			}
		}
	}
}
