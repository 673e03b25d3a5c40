/*
 * Turns four objects from the keyboard, one degree per frame while a key is held, each about its
 * own y axis: q and e turn Timon, up and down turn Elevadores, and left and right turn FlapRight
 * and FlapLeft in opposite directions. Six public counters record how many degrees each key has
 * added, and each counter stops rising at GradosMax. Releasing a key starts a coroutine that waits
 * one frame per step and turns the object back 2 degrees per step. Each of these runs clears the
 * opposite key's counter first and then the released key's own. Update and the coroutines share
 * the counters, and Update takes back any turn that leaves a counter below zero.
 */
using System;
using UnityEngine;

[Serializable]
public class movimiento_superficiesV4 : MonoBehaviour
{
	/// <summary>
	/// Turned by the up and down keys: up adds a -1 degree turn per frame and down a +1 turn, about
	/// its own y axis.
	/// </summary>
	public GameObject Elevadores;

	/// <summary>
	/// Turned by q, which adds +1 degree per frame, and by e, which adds -1.
	/// </summary>
	public GameObject Timon;

	/// <summary>
	/// Always turned in the same call group as FlapLeft, by the same amount in the opposite
	/// direction, so their added turns always sum to zero; the right key gives this one +1 per
	/// frame and the left key -1.
	/// </summary>
	public GameObject FlapRight;

	/// <summary>
	/// Receives the opposite of each turn given to FlapRight.
	/// </summary>
	public GameObject FlapLeft;

	/// <summary>
	/// Cap on each counter. The constructor sets 20, which the ten 2-degree steps per side in one
	/// return run exactly cover; a value saved on the component in the scene replaces it.
	/// </summary>
	public int GradosMax;

	/// <summary>
	/// Degrees added to Timon by q and not yet returned: rises by 1 per frame held and falls by 2
	/// per return step.
	/// </summary>
	public int izquierda;

	/// <summary>
	/// The same count for e, whose turns go the other way, so izquierda and derecha can both be
	/// non-zero at once, for example when e is pressed while a q return is still running, and their
	/// turns partly cancel on Timon.
	/// </summary>
	public int derecha;

	/// <summary>
	/// Degrees added by up, each one a -1 turn of Elevadores.
	/// </summary>
	public int arribaElev;

	/// <summary>
	/// Degrees added by down, each one a +1 turn of Elevadores.
	/// </summary>
	public int abajoElev;

	/// <summary>
	/// Degrees added by right, each one turning FlapRight +1 and FlapLeft -1.
	/// </summary>
	public int derechaAler;

	/// <summary>
	/// Degrees added by left, with both flap turns reversed.
	/// </summary>
	public int izquierdaAler;

	/// <summary>
	/// Only GradosMax is set here; all six counters start at 0, so every object starts with no
	/// added turn.
	/// </summary>
	public movimiento_superficiesV4()
	{
		GradosMax = 20;
	}

	/// <summary>
	/// Runs once per frame. Each hold branch tests the cap before adding, so a counter stops at
	/// exactly GradosMax: at 19, one more frame gives 20, and the next frame fails the test.
	/// </summary>
	public virtual void Update()
	{
		// Holding q and e together matches neither branch, so Timon stays still until one of them
		// is let go.
		if (Input.GetKey("q") && (!Input.GetKey("e")) && izquierda < GradosMax)
		{
			Timon.transform.Rotate(0, 1, 0);
			// If q is pressed again while DoKeyQ is still returning, this +1 and that run's -2
			// both act on izquierda in the same frames.
			izquierda = izquierda + 1;
		}
		// GetKeyUp is true only in the frame the key comes up, so each release starts one run;
		// releasing again before the last run ends starts a second run beside it on the same
		// counters.
		if (Input.GetKeyUp("q"))
		{
			StartCoroutine_Auto(DoKeyQ());
		}
		// Mirror of the q branch: Timon turns -1 and derecha counts it.
		if (Input.GetKey("e") && (!Input.GetKey("q")) && derecha < GradosMax)
		{
			Timon.transform.Rotate(0, -1, 0);
			derecha = derecha + 1;
		}
		// Releasing e starts DoKeyE, which clears izquierda before derecha.
		if (Input.GetKeyUp("e"))
		{
			StartCoroutine_Auto(DoKeyE());
		}
		// Both flaps move in the same frame with opposite signs, and the pair is counted once in
		// derechaAler.
		if (Input.GetKey("right") && (!Input.GetKey("left")) && derechaAler < GradosMax)
		{
			FlapRight.transform.Rotate(0, 1, 0);
			FlapLeft.transform.Rotate(0, -1, 0);
			derechaAler = derechaAler + 1;
		}
		// Releasing right starts DoKeyRight, which clears izquierdaAler before derechaAler.
		if (Input.GetKeyUp("right"))
		{
			StartCoroutine_Auto(DoKeyRight());
		}
		// Left reverses both flap turns and counts the pair in izquierdaAler.
		if (Input.GetKey("left") && (!Input.GetKey("right")) && izquierdaAler < GradosMax)
		{
			FlapRight.transform.Rotate(0, -1, 0);
			FlapLeft.transform.Rotate(0, 1, 0);
			izquierdaAler = izquierdaAler + 1;
		}
		// Releasing left starts DoKeyLeft, which clears derechaAler before izquierdaAler.
		if (Input.GetKeyUp("left"))
		{
			StartCoroutine_Auto(DoKeyLeft());
		}
		// Up turns Elevadores the negative way about its y axis; down, below, turns it the
		// positive way. Holding both matches neither branch.
		if (Input.GetKey("up") && (!Input.GetKey("down")) && arribaElev < GradosMax)
		{
			Elevadores.transform.Rotate(0, -1, 0);
			arribaElev = arribaElev + 1;
		}
		// Releasing up starts DoKeyUp, which clears abajoElev before arribaElev.
		if (Input.GetKeyUp("up"))
		{
			StartCoroutine_Auto(DoKeyUp());
		}
		if (Input.GetKey("down") && (!Input.GetKey("up")) && abajoElev < GradosMax)
		{
			Elevadores.transform.Rotate(0, 1, 0);
			abajoElev = abajoElev + 1;
		}
		// Releasing down starts DoKeyDown, which clears arribaElev before abajoElev.
		if (Input.GetKeyUp("down"))
		{
			StartCoroutine_Auto(DoKeyDown());
		}
		// A 2-degree return step from an odd count, or two returns running at once, can carry a
		// surface past neutral and its counter below zero; the surplus is turned back here.
		if (izquierda < 0)
		{
			// Example: izquierda 3 on release gives steps to 1 and then to -1, a turn of -4 for +3
			// added; turning Timon by -izquierda, here +1, leaves a net 0. Since yield return null
			// resumes after Update, a counter driven negative in one frame is corrected in the
			// next frame's Update.
			Timon.transform.Rotate(0, -izquierda, 0);
			izquierda = 0;
		}
		if (derecha < 0)
		{
			// derecha's return steps turn Timon the positive way, so the surplus is taken back
			// with a turn by the negative counter itself.
			Timon.transform.Rotate(0, derecha, 0);
			derecha = 0;
		}
		if (derechaAler < 0)
		{
			// A derechaAler of -1 gives FlapRight +1 and FlapLeft -1, undoing the extra part of
			// the last -2/+2 step.
			FlapRight.transform.Rotate(0, -derechaAler, 0);
			FlapLeft.transform.Rotate(0, derechaAler, 0);
			derechaAler = 0;
		}
		if (izquierdaAler < 0)
		{
			// izquierdaAler's return steps turn FlapRight positive, so here FlapRight takes the
			// negative counter and FlapLeft its opposite.
			FlapRight.transform.Rotate(0, izquierdaAler, 0);
			FlapLeft.transform.Rotate(0, -izquierdaAler, 0);
			izquierdaAler = 0;
		}
		if (arribaElev < 0)
		{
			// arribaElev's return steps turn Elevadores +2, so the surplus comes back as a turn by
			// the negative counter.
			Elevadores.transform.Rotate(0, arribaElev, 0);
			arribaElev = 0;
		}
		if (abajoElev < 0)
		{
			// abajoElev's return steps turn Elevadores -2, so the surplus comes back as a positive
			// turn.
			Elevadores.transform.Rotate(0, -abajoElev, 0);
			abajoElev = 0;
		}
	}

	/// <summary>
	/// Runs when the down key is released. It first unwinds any up deflection and then any down
	/// deflection, turning 2 degrees per frame. Ten steps per side cover the default limit: from
	/// 20, ten steps of 2 bring the counter to 0. Down deflection still left after that, from a
	/// GradosMax above 20, starts the return again unless down is held once more.
	/// </summary>
	public virtual System.Collections.IEnumerator DoKeyDown()
	{
		// Each block tests the counter again, so once it reaches 0 or less the remaining blocks of
		// this side are skipped without waiting a frame.
		if (arribaElev > 0)
		{
			// Waiting before turning means nothing moves in the release frame; with a counter of
			// 20, the ten steps land in the ten frames after it.
			yield return null;
			// +2 undoes two frames of the up key, which turned Elevadores -1 each.
			Elevadores.transform.Rotate(0, 2, 0);
			arribaElev = arribaElev - 2;
		}
		if (arribaElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, 2, 0);
			arribaElev = arribaElev - 2;
		}
		if (arribaElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, 2, 0);
			arribaElev = arribaElev - 2;
		}
		if (arribaElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, 2, 0);
			arribaElev = arribaElev - 2;
		}
		if (arribaElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, 2, 0);
			arribaElev = arribaElev - 2;
		}
		if (arribaElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, 2, 0);
			arribaElev = arribaElev - 2;
		}
		if (arribaElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, 2, 0);
			arribaElev = arribaElev - 2;
		}
		if (arribaElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, 2, 0);
			arribaElev = arribaElev - 2;
		}
		if (arribaElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, 2, 0);
			arribaElev = arribaElev - 2;
		}
		if (arribaElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, 2, 0);
			arribaElev = arribaElev - 2;
		}
		// This side runs only after the opposite side's steps, so the two sides of the
		// surface never unwind in the same frame.
		if (abajoElev > 0)
		{
			yield return null;
			// -2 undoes two frames of the down key's +1 turns.
			Elevadores.transform.Rotate(0, -2, 0);
			abajoElev = abajoElev - 2;
		}
		if (abajoElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, -2, 0);
			abajoElev = abajoElev - 2;
		}
		if (abajoElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, -2, 0);
			abajoElev = abajoElev - 2;
		}
		if (abajoElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, -2, 0);
			abajoElev = abajoElev - 2;
		}
		if (abajoElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, -2, 0);
			abajoElev = abajoElev - 2;
		}
		if (abajoElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, -2, 0);
			abajoElev = abajoElev - 2;
		}
		if (abajoElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, -2, 0);
			abajoElev = abajoElev - 2;
		}
		if (abajoElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, -2, 0);
			abajoElev = abajoElev - 2;
		}
		if (abajoElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, -2, 0);
			abajoElev = abajoElev - 2;
		}
		if (abajoElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, -2, 0);
			abajoElev = abajoElev - 2;
		}
		// Example: with GradosMax 30 and abajoElev 30, ten steps leave 10, so a new run starts and
		// takes five more. While down is held, Update is adding to abajoElev, and its next release
		// starts a run anyway.
		if (abajoElev > 0 && !Input.GetKey("down"))
			StartCoroutine_Auto(DoKeyDown());
	}

	/// <summary>
	/// The mirror of DoKeyDown for the up key. Down deflection is undone first, then up deflection,
	/// 2 degrees per frame for at most ten steps per side in one run.
	/// </summary>
	public virtual System.Collections.IEnumerator DoKeyUp()
	{
		// Down-side steps turn Elevadores -2; a counter already at 0 or below skips straight to
		// the up side.
		if (abajoElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, -2, 0);
			abajoElev = abajoElev - 2;
		}
		if (abajoElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, -2, 0);
			abajoElev = abajoElev - 2;
		}
		if (abajoElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, -2, 0);
			abajoElev = abajoElev - 2;
		}
		if (abajoElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, -2, 0);
			abajoElev = abajoElev - 2;
		}
		if (abajoElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, -2, 0);
			abajoElev = abajoElev - 2;
		}
		if (abajoElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, -2, 0);
			abajoElev = abajoElev - 2;
		}
		if (abajoElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, -2, 0);
			abajoElev = abajoElev - 2;
		}
		if (abajoElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, -2, 0);
			abajoElev = abajoElev - 2;
		}
		if (abajoElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, -2, 0);
			abajoElev = abajoElev - 2;
		}
		if (abajoElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, -2, 0);
			abajoElev = abajoElev - 2;
		}
		// Up-side steps turn +2, undoing the up key's -1 turns.
		if (arribaElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, 2, 0);
			arribaElev = arribaElev - 2;
		}
		if (arribaElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, 2, 0);
			arribaElev = arribaElev - 2;
		}
		if (arribaElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, 2, 0);
			arribaElev = arribaElev - 2;
		}
		if (arribaElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, 2, 0);
			arribaElev = arribaElev - 2;
		}
		if (arribaElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, 2, 0);
			arribaElev = arribaElev - 2;
		}
		if (arribaElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, 2, 0);
			arribaElev = arribaElev - 2;
		}
		if (arribaElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, 2, 0);
			arribaElev = arribaElev - 2;
		}
		if (arribaElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, 2, 0);
			arribaElev = arribaElev - 2;
		}
		if (arribaElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, 2, 0);
			arribaElev = arribaElev - 2;
		}
		if (arribaElev > 0)
		{
			yield return null;
			Elevadores.transform.Rotate(0, 2, 0);
			arribaElev = arribaElev - 2;
		}
		// Restarts only while up deflection remains and up is not held.
		if (arribaElev > 0 && !Input.GetKey("up"))
			StartCoroutine_Auto(DoKeyUp());
	}

	/// <summary>
	/// Runs when the right key is released. It unwinds the left aileron deflection, then the right,
	/// for at most ten 2-degree steps per side in one run, with both flaps turned in opposite directions.
	/// </summary>
	public virtual System.Collections.IEnumerator DoKeyRight()
	{
		// Left-side steps turn FlapRight +2 and FlapLeft -2, reversing the left key's per-frame
		// turns.
		if (izquierdaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, 2, 0);
			FlapLeft.transform.Rotate(0, -2, 0);
			izquierdaAler = izquierdaAler - 2;
		}
		if (izquierdaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, 2, 0);
			FlapLeft.transform.Rotate(0, -2, 0);
			izquierdaAler = izquierdaAler - 2;
		}
		if (izquierdaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, 2, 0);
			FlapLeft.transform.Rotate(0, -2, 0);
			izquierdaAler = izquierdaAler - 2;
		}
		if (izquierdaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, 2, 0);
			FlapLeft.transform.Rotate(0, -2, 0);
			izquierdaAler = izquierdaAler - 2;
		}
		if (izquierdaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, 2, 0);
			FlapLeft.transform.Rotate(0, -2, 0);
			izquierdaAler = izquierdaAler - 2;
		}
		if (izquierdaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, 2, 0);
			FlapLeft.transform.Rotate(0, -2, 0);
			izquierdaAler = izquierdaAler - 2;
		}
		if (izquierdaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, 2, 0);
			FlapLeft.transform.Rotate(0, -2, 0);
			izquierdaAler = izquierdaAler - 2;
		}
		if (izquierdaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, 2, 0);
			FlapLeft.transform.Rotate(0, -2, 0);
			izquierdaAler = izquierdaAler - 2;
		}
		if (izquierdaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, 2, 0);
			FlapLeft.transform.Rotate(0, -2, 0);
			izquierdaAler = izquierdaAler - 2;
		}
		if (izquierdaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, 2, 0);
			FlapLeft.transform.Rotate(0, -2, 0);
			izquierdaAler = izquierdaAler - 2;
		}
		// Ten steps of 2 cover a counter of 20. With a higher GradosMax, the rest is returned by
		// the new run started at the end.
		if (derechaAler > 0)
		{
			yield return null;
			// Right-side steps reverse the right key's +1 and -1 turns.
			FlapRight.transform.Rotate(0, -2, 0);
			FlapLeft.transform.Rotate(0, 2, 0);
			derechaAler = derechaAler - 2;
		}
		if (derechaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, -2, 0);
			FlapLeft.transform.Rotate(0, 2, 0);
			derechaAler = derechaAler - 2;
		}
		if (derechaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, -2, 0);
			FlapLeft.transform.Rotate(0, 2, 0);
			derechaAler = derechaAler - 2;
		}
		if (derechaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, -2, 0);
			FlapLeft.transform.Rotate(0, 2, 0);
			derechaAler = derechaAler - 2;
		}
		if (derechaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, -2, 0);
			FlapLeft.transform.Rotate(0, 2, 0);
			derechaAler = derechaAler - 2;
		}
		if (derechaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, -2, 0);
			FlapLeft.transform.Rotate(0, 2, 0);
			derechaAler = derechaAler - 2;
		}
		if (derechaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, -2, 0);
			FlapLeft.transform.Rotate(0, 2, 0);
			derechaAler = derechaAler - 2;
		}
		if (derechaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, -2, 0);
			FlapLeft.transform.Rotate(0, 2, 0);
			derechaAler = derechaAler - 2;
		}
		if (derechaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, -2, 0);
			FlapLeft.transform.Rotate(0, 2, 0);
			derechaAler = derechaAler - 2;
		}
		if (derechaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, -2, 0);
			FlapLeft.transform.Rotate(0, 2, 0);
			derechaAler = derechaAler - 2;
		}
		// Same restart rule as the other runs, tied to the right key and derechaAler.
		if (derechaAler > 0 && !Input.GetKey("right"))
			StartCoroutine_Auto(DoKeyRight());
	}

	/// <summary>
	/// Runs when the left key is released. Right deflection is undone first, then left, for at
	/// most ten 2-degree steps per side in one run.
	/// </summary>
	public virtual System.Collections.IEnumerator DoKeyLeft()
	{
		// Right-side steps come first, turning FlapRight -2 and FlapLeft +2.
		if (derechaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, -2, 0);
			FlapLeft.transform.Rotate(0, 2, 0);
			derechaAler = derechaAler - 2;
		}
		if (derechaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, -2, 0);
			FlapLeft.transform.Rotate(0, 2, 0);
			derechaAler = derechaAler - 2;
		}
		if (derechaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, -2, 0);
			FlapLeft.transform.Rotate(0, 2, 0);
			derechaAler = derechaAler - 2;
		}
		if (derechaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, -2, 0);
			FlapLeft.transform.Rotate(0, 2, 0);
			derechaAler = derechaAler - 2;
		}
		if (derechaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, -2, 0);
			FlapLeft.transform.Rotate(0, 2, 0);
			derechaAler = derechaAler - 2;
		}
		if (derechaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, -2, 0);
			FlapLeft.transform.Rotate(0, 2, 0);
			derechaAler = derechaAler - 2;
		}
		if (derechaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, -2, 0);
			FlapLeft.transform.Rotate(0, 2, 0);
			derechaAler = derechaAler - 2;
		}
		if (derechaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, -2, 0);
			FlapLeft.transform.Rotate(0, 2, 0);
			derechaAler = derechaAler - 2;
		}
		if (derechaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, -2, 0);
			FlapLeft.transform.Rotate(0, 2, 0);
			derechaAler = derechaAler - 2;
		}
		if (derechaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, -2, 0);
			FlapLeft.transform.Rotate(0, 2, 0);
			derechaAler = derechaAler - 2;
		}
		// Then the left side, with the signs swapped.
		if (izquierdaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, 2, 0);
			FlapLeft.transform.Rotate(0, -2, 0);
			izquierdaAler = izquierdaAler - 2;
		}
		if (izquierdaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, 2, 0);
			FlapLeft.transform.Rotate(0, -2, 0);
			izquierdaAler = izquierdaAler - 2;
		}
		if (izquierdaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, 2, 0);
			FlapLeft.transform.Rotate(0, -2, 0);
			izquierdaAler = izquierdaAler - 2;
		}
		if (izquierdaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, 2, 0);
			FlapLeft.transform.Rotate(0, -2, 0);
			izquierdaAler = izquierdaAler - 2;
		}
		if (izquierdaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, 2, 0);
			FlapLeft.transform.Rotate(0, -2, 0);
			izquierdaAler = izquierdaAler - 2;
		}
		if (izquierdaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, 2, 0);
			FlapLeft.transform.Rotate(0, -2, 0);
			izquierdaAler = izquierdaAler - 2;
		}
		if (izquierdaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, 2, 0);
			FlapLeft.transform.Rotate(0, -2, 0);
			izquierdaAler = izquierdaAler - 2;
		}
		if (izquierdaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, 2, 0);
			FlapLeft.transform.Rotate(0, -2, 0);
			izquierdaAler = izquierdaAler - 2;
		}
		if (izquierdaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, 2, 0);
			FlapLeft.transform.Rotate(0, -2, 0);
			izquierdaAler = izquierdaAler - 2;
		}
		if (izquierdaAler > 0)
		{
			yield return null;
			FlapRight.transform.Rotate(0, 2, 0);
			FlapLeft.transform.Rotate(0, -2, 0);
			izquierdaAler = izquierdaAler - 2;
		}
		// Example: izquierdaAler 25 from a GradosMax of 25 leaves 5 after ten steps, then goes 3,
		// 1, -1 in the restarted run, and Update turns back the last degree.
		if (izquierdaAler > 0 && !Input.GetKey("left"))
			StartCoroutine_Auto(DoKeyLeft());
	}

	/// <summary>
	/// Runs when the q key is released. It unwinds the rudder's derecha side first, then izquierda,
	/// 2 degrees per frame for at most ten steps each in one run.
	/// </summary>
	public virtual System.Collections.IEnumerator DoKeyQ()
	{
		// derecha's steps turn Timon +2, undoing e's -1 turns.
		if (derecha > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, 2, 0);
			derecha = derecha - 2;
		}
		if (derecha > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, 2, 0);
			derecha = derecha - 2;
		}
		if (derecha > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, 2, 0);
			derecha = derecha - 2;
		}
		if (derecha > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, 2, 0);
			derecha = derecha - 2;
		}
		if (derecha > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, 2, 0);
			derecha = derecha - 2;
		}
		if (derecha > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, 2, 0);
			derecha = derecha - 2;
		}
		if (derecha > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, 2, 0);
			derecha = derecha - 2;
		}
		if (derecha > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, 2, 0);
			derecha = derecha - 2;
		}
		if (derecha > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, 2, 0);
			derecha = derecha - 2;
		}
		if (derecha > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, 2, 0);
			derecha = derecha - 2;
		}
		// izquierda's steps turn Timon -2, undoing q's +1 turns.
		if (izquierda > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, -2, 0);
			izquierda = izquierda - 2;
		}
		if (izquierda > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, -2, 0);
			izquierda = izquierda - 2;
		}
		if (izquierda > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, -2, 0);
			izquierda = izquierda - 2;
		}
		if (izquierda > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, -2, 0);
			izquierda = izquierda - 2;
		}
		if (izquierda > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, -2, 0);
			izquierda = izquierda - 2;
		}
		if (izquierda > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, -2, 0);
			izquierda = izquierda - 2;
		}
		if (izquierda > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, -2, 0);
			izquierda = izquierda - 2;
		}
		if (izquierda > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, -2, 0);
			izquierda = izquierda - 2;
		}
		if (izquierda > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, -2, 0);
			izquierda = izquierda - 2;
		}
		if (izquierda > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, -2, 0);
			izquierda = izquierda - 2;
		}
		// Same restart rule as DoKeyDown, tied to q and izquierda.
		if (izquierda > 0 && !Input.GetKey("q"))
			StartCoroutine_Auto(DoKeyQ());
	}

	/// <summary>
	/// Runs when e is released. It mirrors DoKeyQ, clearing izquierda first and then derecha, with
	/// at most ten 2-degree steps per side in one run.
	/// </summary>
	public virtual System.Collections.IEnumerator DoKeyE()
	{
		if (izquierda > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, -2, 0);
			izquierda = izquierda - 2;
		}
		if (izquierda > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, -2, 0);
			izquierda = izquierda - 2;
		}
		if (izquierda > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, -2, 0);
			izquierda = izquierda - 2;
		}
		if (izquierda > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, -2, 0);
			izquierda = izquierda - 2;
		}
		if (izquierda > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, -2, 0);
			izquierda = izquierda - 2;
		}
		if (izquierda > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, -2, 0);
			izquierda = izquierda - 2;
		}
		if (izquierda > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, -2, 0);
			izquierda = izquierda - 2;
		}
		if (izquierda > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, -2, 0);
			izquierda = izquierda - 2;
		}
		if (izquierda > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, -2, 0);
			izquierda = izquierda - 2;
		}
		if (izquierda > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, -2, 0);
			izquierda = izquierda - 2;
		}
		// Then derecha, each step turning Timon +2.
		if (derecha > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, 2, 0);
			derecha = derecha - 2;
		}
		if (derecha > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, 2, 0);
			derecha = derecha - 2;
		}
		if (derecha > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, 2, 0);
			derecha = derecha - 2;
		}
		if (derecha > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, 2, 0);
			derecha = derecha - 2;
		}
		if (derecha > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, 2, 0);
			derecha = derecha - 2;
		}
		if (derecha > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, 2, 0);
			derecha = derecha - 2;
		}
		if (derecha > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, 2, 0);
			derecha = derecha - 2;
		}
		if (derecha > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, 2, 0);
			derecha = derecha - 2;
		}
		if (derecha > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, 2, 0);
			derecha = derecha - 2;
		}
		if (derecha > 0)
		{
			yield return null;
			Timon.transform.Rotate(0, 2, 0);
			derecha = derecha - 2;
		}
		// A run that ends with derecha still positive starts another one unless e is held again.
		if (derecha > 0 && !Input.GetKey("e"))
			StartCoroutine_Auto(DoKeyE());
	}

	public virtual void Main()
	{
	}
}
