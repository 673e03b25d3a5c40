/*
 * Turns a set of control surfaces from the keyboard and eases them back toward neutral when keys
 * are let go. Update polls q/e, the left/right arrows and the up/down arrows every frame. For each
 * frame a key is held, it turns the matching GameObject one degree around its local Y axis and
 * counts that degree in one int per direction, capped at GradosMax. Releasing a key starts a
 * coroutine that undoes the counted degrees two at a time, one step every 0.05 s. Update and the
 * coroutines share the six counters. Update's last step turns back any overshoot that leaves a
 * counter below zero, so each counter keeps matching how far its surface has been turned.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class movimiento_superficiesV3 : MonoBehaviour
{
	public GameObject Elevadores; //Los "stabilizers" horizontales. No pueden girar sobre su eje Z porque la rotación del eje X afecta a Z, por eso se separarod el modelo en varios GameObjects. Aqui solo la rotación de los elevadores en Y
	/// <summary>
	/// Turned around its local Y axis by q (plus one degree per frame) and by e (minus one), so its
	/// offset from the start is izquierda minus derecha, in degrees.
	/// </summary>
	public GameObject Timon;
	/// <summary>
	/// FlapRight and FlapLeft are always turned together by equal and opposite amounts, whether by
	/// the arrows, by the return steps or by the overshoot correction, so the pair never drifts
	/// apart.
	/// </summary>
	public GameObject FlapRight;
	public GameObject FlapLeft;

	/// <summary>
	/// The limit per direction in degrees, shared by all three surfaces. The return coroutines undo
	/// 20 per direction in one run, and run again for what is left past that.
	/// </summary>
	public int GradosMax;
	/// <summary>
	/// Degrees q has turned Timon in +Y, from 0 up to GradosMax; each return step takes 2 off, and
	/// Update brings it back to 0 if that goes negative.
	/// </summary>
	public int izquierda;
	/// <summary>
	/// Degrees e has turned Timon in -Y, kept apart from izquierda, so both can be above zero at
	/// once when one key is pressed before the other's return has finished.
	/// </summary>
	public int derecha;
	/// <summary>
	/// Degrees the up arrow has turned Elevadores in -Y.
	/// </summary>
	public int arribaElev;
	/// <summary>
	/// Degrees the down arrow has turned Elevadores in +Y.
	/// </summary>
	public int abajoElev;
	/// <summary>
	/// Right-arrow frames, each turning FlapRight +1 and FlapLeft -1; izquierdaAler below counts
	/// left-arrow frames with the opposite senses, and both range from 0 to GradosMax.
	/// </summary>
	public int derechaAler;
	public int izquierdaAler;

	/// <summary>
	/// Gives GradosMax a starting value of 20, which is exactly what the ten 2-degree steps per
	/// direction in each return coroutine can undo in one run.
	/// </summary>
	public movimiento_superficiesV3()
	{

		GradosMax=20;
	}
	/// <summary>
	/// The hold increments are per frame, not per second, so a held key's speed depends on frame
	/// rate: at 60 frames per second a surface reaches 20 degrees in a third of a second. The
	/// return always runs at 2 degrees per 0.05 s, or 40 degrees per second.
	/// </summary>
	public virtual void  Update ()
	{
		// Holding q and e together moves nothing, because each test rules out the opposite key;
		// once the count reaches GradosMax the held key turns nothing more, but releasing it still
		// starts the return.
		if ((Input.GetKey("q")) && !(Input.GetKey("e")) && (izquierda < GradosMax))
		{ 
			Timon.transform.Rotate(0,1,0);
			izquierda = izquierda +1;
		}
		// GetKeyUp is true only on the frame the key comes up, so each release starts one
		// coroutine; a release while an earlier return is still running starts a second one
		// alongside it.
		if (Input.GetKeyUp("q"))
		{ 
			StartCoroutine(DoKeyQ());
		}

		// Mirror of q: turns Timon the other way and counts into derecha, leaving izquierda
		// untouched.
		if ((Input.GetKey("e")) && !(Input.GetKey("q"))&& (derecha < GradosMax))
		{ 
			Timon.transform.Rotate(0,-1,0);
			derecha = derecha +1;
		}
		if (Input.GetKeyUp("e"))
		{ 
			StartCoroutine(DoKeyE());
		}

		// Right arrow: the two flaps turn in opposite senses, one degree each per frame, counted
		// once in derechaAler.
		if ((Input.GetKey("right")) && !(Input.GetKey("left"))&& (derechaAler < GradosMax))
		{ 

			FlapRight.transform.Rotate(0,1,0);
			FlapLeft.transform.Rotate(0,-1,0);
			derechaAler = derechaAler +1;
		}
		if (Input.GetKeyUp("right"))
		{ 
			StartCoroutine(DoKeyRight());
		}

		// Left arrow reverses both flap turns of the right arrow and counts into izquierdaAler.
		if ((Input.GetKey("left")) && !(Input.GetKey("right"))&& (izquierdaAler < GradosMax))
		{ 
			FlapRight.transform.Rotate(0,-1,0);
			FlapLeft.transform.Rotate(0,1,0);
			izquierdaAler = izquierdaAler +1;
		}
		if (Input.GetKeyUp("left"))
		{ 
			StartCoroutine(DoKeyLeft());
		}

		// Up turns Elevadores in -Y and down turns it in +Y; the return coroutines undo each with
		// 2-degree steps of the opposite sign.
		if ((Input.GetKey("up")) && !(Input.GetKey("down"))&& (arribaElev < GradosMax))
		{ 

			Elevadores.transform.Rotate(0,-1,0);
			arribaElev = arribaElev +1;
		}
		if (Input.GetKeyUp("up"))
		{ 
			StartCoroutine(DoKeyUp());
		}

		if ((Input.GetKey("down")) && !(Input.GetKey("up"))&& (abajoElev < GradosMax))
		{ 
			Elevadores.transform.Rotate(0,1,0);
			abajoElev = abajoElev +1;
		}
		if (Input.GetKeyUp("down"))
		{ 
			StartCoroutine(DoKeyDown());
		}

		// A 2-degree return step from an odd count, or two returns running at once, can carry a
		// surface past neutral and its counter below zero; the surplus is turned back here.
		if (izquierda < 0)
		{
			// Worked case: izquierda 7 is returned as 7, 5, 3, 1, -1, four steps of -2 that turn
			// Timon -8 in all; here Timon turns +1 and the count becomes 0, so the net -7 matches
			// the 7 degrees q put in.
			Timon.transform.Rotate(0,-izquierda,0);
			izquierda = 0;
		}
		if (derecha < 0)
		{
			// derecha counts -Y turns, so its correction has the opposite sign to izquierda's:
			// derecha -1 means one degree too far in +Y, undone by Rotate(0, -1, 0).
			Timon.transform.Rotate(0,derecha,0);
			derecha = 0;
		}
		if (derechaAler < 0)
		{
			// Each flap is turned back by the overshoot in the sense opposite to the other,
			// keeping the pair equal and opposite.
			FlapRight.transform.Rotate(0,-derechaAler,0);
			FlapLeft.transform.Rotate(0,derechaAler,0);
			derechaAler = 0;
		}
		if (izquierdaAler < 0)
		{
			FlapRight.transform.Rotate(0,izquierdaAler,0);
			FlapLeft.transform.Rotate(0,-izquierdaAler,0);
			izquierdaAler = 0;
		}
		if (arribaElev < 0)
		{
			// arribaElev counts -Y turns, so an overshoot below zero is undone by turning by
			// arribaElev itself, which is negative here.
			Elevadores.transform.Rotate(0,arribaElev,0);
			arribaElev = 0;
		}
		if (abajoElev < 0)
		{
			// abajoElev counts +Y turns, so its overshoot is undone in +Y by the negated count.
			Elevadores.transform.Rotate(0,-abajoElev,0);
			abajoElev = 0;
		}

	}

	/// <summary>
	/// Returns the elevators toward neutral after the down arrow is released. It takes up to ten
	/// steps of 2 degrees for abajoElev, then up to ten for arribaElev, waiting 0.05 s before every
	/// step. From a full 20 that is 10 steps, about 0.5 s. Down deflection still left then starts it
	/// again, unless down is held once more.
	/// </summary>
	public virtual IEnumerator DoKeyDown ()
	{

		// Each block re-checks the counter, so rotation stops once the count is no longer above
		// zero. The ten blocks per direction cover 20 counts, the default GradosMax; the
		// run started at the end returns the rest of a higher one.
		if (abajoElev > 0)
		{ 
			// The count is tested before the wait, not after. If Update or another return
			// coroutine lowers it during those 0.05 s, this step still takes its 2, which is how a
			// count can end below zero.
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,-2,0);
			abajoElev = abajoElev -2;
		}

		if (abajoElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,-2,0);
			abajoElev = abajoElev -2;
		}

		if (abajoElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,-2,0);
			abajoElev = abajoElev -2;
		}

		if (abajoElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,-2,0);
			abajoElev = abajoElev -2;
		}

		if (abajoElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,-2,0);
			abajoElev = abajoElev -2;
		}

		if (abajoElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,-2,0);
			abajoElev = abajoElev -2;
		}

		if (abajoElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,-2,0);
			abajoElev = abajoElev -2;
		}

		if (abajoElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,-2,0);
			abajoElev = abajoElev -2;
		}

		if (abajoElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,-2,0);
			abajoElev = abajoElev -2;
		}

		if (abajoElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,-2,0);
			abajoElev = abajoElev -2;
		}

		// Up deflection is returned in the same run, after all the down blocks, turning Elevadores
		// in +Y, so releasing down also centres whatever the up arrow left.
		if (arribaElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,2,0);
			arribaElev = arribaElev -2;
		}

		if (arribaElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,2,0);
			arribaElev = arribaElev -2;
		}

		if (arribaElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,2,0);
			arribaElev = arribaElev -2;
		}

		if (arribaElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,2,0);
			arribaElev = arribaElev -2;
		}

		if (arribaElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,2,0);
			arribaElev = arribaElev -2;
		}

		if (arribaElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,2,0);
			arribaElev = arribaElev -2;
		}

		if (arribaElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,2,0);
			arribaElev = arribaElev -2;
		}

		if (arribaElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,2,0);
			arribaElev = arribaElev -2;
		}

		if (arribaElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,2,0);
			arribaElev = arribaElev -2;
		}

		if (arribaElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,2,0);
			arribaElev = arribaElev -2;
		}

		// Runs again only for abajoElev, the count its own key raises, and not while down is held
		// and Update is adding to it; in that case the next release starts a fresh return.
		if (abajoElev > 0 && !Input.GetKey("down"))
			StartCoroutine(DoKeyDown());
	}

	/// <summary>
	/// Same blocks as DoKeyDown, down deflection first and then up, at the same 2 degrees per 0.05
	/// s; only the closing restart differs, keyed to arribaElev and the up arrow.
	/// </summary>
	public virtual IEnumerator DoKeyUp ()
	{
		// Down deflection comes first here too, so while abajoElev is above zero, the up
		// deflection just released keeps its angle until those steps finish.
		if (abajoElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,-2,0);
			abajoElev = abajoElev -2;
		}

		if (abajoElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,-2,0);
			abajoElev = abajoElev -2;
		}

		if (abajoElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,-2,0);
			abajoElev = abajoElev -2;
		}

		if (abajoElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,-2,0);
			abajoElev = abajoElev -2;
		}
		
		if (abajoElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,-2,0);
			abajoElev = abajoElev -2;
		}

		if (abajoElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,-2,0);
			abajoElev = abajoElev -2;
		}
		
		if (abajoElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,-2,0);
			abajoElev = abajoElev -2;
		}

		if (abajoElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,-2,0);
			abajoElev = abajoElev -2;
		}

		if (abajoElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,-2,0);
			abajoElev = abajoElev -2;
		}

		if (abajoElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,-2,0);
			abajoElev = abajoElev -2;
		}

		// From an arribaElev of 20, these ten blocks take it to 0 in about 0.5 s. With GradosMax
		// raised to 21 they stop at 1, and the restart below runs one more step to -1, which
		// Update turns back to 0.
		if (arribaElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,2,0);
			arribaElev = arribaElev -2;
		}
		
		if (arribaElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,2,0);
			arribaElev = arribaElev -2;
		}

		if (arribaElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,2,0);
			arribaElev = arribaElev -2;
		}

		if (arribaElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,2,0);
			arribaElev = arribaElev -2;
		}
		
		if (arribaElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,2,0);
			arribaElev = arribaElev -2;
		}

		if (arribaElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,2,0);
			arribaElev = arribaElev -2;
		}
		
		if (arribaElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,2,0);
			arribaElev = arribaElev -2;
		}

		if (arribaElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,2,0);
			arribaElev = arribaElev -2;
		}

		if (arribaElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,2,0);
			arribaElev = arribaElev -2;
		}

		if (arribaElev > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Elevadores.transform.Rotate(0,2,0);
			arribaElev = arribaElev -2;
		}

		// Runs again while arribaElev is left over and up is not held; the new run checks
		// abajoElev first again.
		if (arribaElev > 0 && !Input.GetKey("up"))
			StartCoroutine(DoKeyUp());
	}

	/// <summary>
	/// Returns the ailerons after the right arrow is released. It clears izquierdaAler first, then
	/// derechaAler, ten blocks each in one run, turning both flaps 2 degrees per step in opposite senses.
	/// DoKeyLeft has the same body, so either release clears both sides.
	/// </summary>
	public virtual IEnumerator DoKeyRight ()
	{
		// Clearing izquierdaAler turns FlapRight +2 and FlapLeft -2 per step, the reverse of the
		// left arrow's per-frame turns.
		if (izquierdaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,2,0);
			FlapLeft.transform.Rotate(0,-2,0);
			izquierdaAler = izquierdaAler -2;
		}

		if (izquierdaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,2,0);
			FlapLeft.transform.Rotate(0,-2,0);
			izquierdaAler = izquierdaAler -2;
		}

		if (izquierdaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,2,0);
			FlapLeft.transform.Rotate(0,-2,0);
			izquierdaAler = izquierdaAler -2;
		}

		if (izquierdaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,2,0);
			FlapLeft.transform.Rotate(0,-2,0);
			izquierdaAler = izquierdaAler -2;
		}

		if (izquierdaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,2,0);
			FlapLeft.transform.Rotate(0,-2,0);
			izquierdaAler = izquierdaAler -2;
		}

		if (izquierdaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,2,0);
			FlapLeft.transform.Rotate(0,-2,0);
			izquierdaAler = izquierdaAler -2;
		}

		if (izquierdaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,2,0);
			FlapLeft.transform.Rotate(0,-2,0);
			izquierdaAler = izquierdaAler -2;
		}

		if (izquierdaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,2,0);
			FlapLeft.transform.Rotate(0,-2,0);
			izquierdaAler = izquierdaAler -2;
		}

		if (izquierdaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,2,0);
			FlapLeft.transform.Rotate(0,-2,0);
			izquierdaAler = izquierdaAler -2;
		}

		if (izquierdaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,2,0);
			FlapLeft.transform.Rotate(0,-2,0);
			izquierdaAler = izquierdaAler -2;
		}

		// Clearing derechaAler turns the flaps the other way, FlapRight -2 and FlapLeft +2, and
		// starts only after the izquierdaAler blocks have finished or been skipped.
		if (derechaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,-2,0);
			FlapLeft.transform.Rotate(0,2,0);
			derechaAler = derechaAler -2;
		}

		if (derechaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,-2,0);
			FlapLeft.transform.Rotate(0,2,0);
			derechaAler = derechaAler -2;

		}

		if (derechaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,-2,0);
			FlapLeft.transform.Rotate(0,2,0);
			derechaAler = derechaAler -2;
		}

		if (derechaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,-2,0);
			FlapLeft.transform.Rotate(0,2,0);
			derechaAler = derechaAler -2;
		}

		if (derechaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,-2,0);
			FlapLeft.transform.Rotate(0,2,0);
			derechaAler = derechaAler -2;
		}

		if (derechaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,-2,0);
			FlapLeft.transform.Rotate(0,2,0);
			derechaAler = derechaAler -2;
		}

		if (derechaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,-2,0);
			FlapLeft.transform.Rotate(0,2,0);
			derechaAler = derechaAler -2;
		}

		if (derechaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,-2,0);
			FlapLeft.transform.Rotate(0,2,0);
			derechaAler = derechaAler -2;
		}

		if (derechaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,-2,0);
			FlapLeft.transform.Rotate(0,2,0);
			derechaAler = derechaAler -2;
		}

		if (derechaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,-2,0);
			FlapLeft.transform.Rotate(0,2,0);
			derechaAler = derechaAler -2;
		}

		// Runs again for leftover derechaAler unless right is held again; in that case Update is
		// raising it, and the next release starts a new return.
		if (derechaAler > 0 && !Input.GetKey("right"))
			StartCoroutine(DoKeyRight());
	}

	/// <summary>
	/// Differs from DoKeyRight only in its closing restart, which follows izquierdaAler and the
	/// left arrow.
	/// </summary>
	public virtual IEnumerator DoKeyLeft ()
	{
		if (izquierdaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,2,0);
			FlapLeft.transform.Rotate(0,-2,0);
			izquierdaAler = izquierdaAler -2;
		}

		if (izquierdaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,2,0);
			FlapLeft.transform.Rotate(0,-2,0);
			izquierdaAler = izquierdaAler -2;
		}

		if (izquierdaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,2,0);
			FlapLeft.transform.Rotate(0,-2,0);
			izquierdaAler = izquierdaAler -2;
		}

		if (izquierdaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,2,0);
			FlapLeft.transform.Rotate(0,-2,0);
			izquierdaAler = izquierdaAler -2;
		}

		if (izquierdaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,2,0);
			FlapLeft.transform.Rotate(0,-2,0);
			izquierdaAler = izquierdaAler -2;
		}

		if (izquierdaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,2,0);
			FlapLeft.transform.Rotate(0,-2,0);
			izquierdaAler = izquierdaAler -2;
		}

		if (izquierdaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,2,0);
			FlapLeft.transform.Rotate(0,-2,0);
			izquierdaAler = izquierdaAler -2;
		}

		if (izquierdaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,2,0);
			FlapLeft.transform.Rotate(0,-2,0);
			izquierdaAler = izquierdaAler -2;
		}

		if (izquierdaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,2,0);
			FlapLeft.transform.Rotate(0,-2,0);
			izquierdaAler = izquierdaAler -2;
		}

		if (izquierdaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,2,0);
			FlapLeft.transform.Rotate(0,-2,0);
			izquierdaAler = izquierdaAler -2;
		}

		// When both counts are above zero, the run takes one step per 2 degrees of each, in
		// sequence: izquierdaAler 6 and derechaAler 4 take five steps, about 0.25 s.
		if (derechaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,-2,0);
			FlapLeft.transform.Rotate(0,2,0);
			derechaAler = derechaAler -2;
		}
		
		if (derechaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,-2,0);
			FlapLeft.transform.Rotate(0,2,0);
			derechaAler = derechaAler -2;
			
		}

		if (derechaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,-2,0);
			FlapLeft.transform.Rotate(0,2,0);
			derechaAler = derechaAler -2;
		}

		if (derechaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,-2,0);
			FlapLeft.transform.Rotate(0,2,0);
			derechaAler = derechaAler -2;
		}
		
		if (derechaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,-2,0);
			FlapLeft.transform.Rotate(0,2,0);
			derechaAler = derechaAler -2;
		}

		if (derechaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,-2,0);
			FlapLeft.transform.Rotate(0,2,0);
			derechaAler = derechaAler -2;
		}

		if (derechaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,-2,0);
			FlapLeft.transform.Rotate(0,2,0);
			derechaAler = derechaAler -2;
		}

		if (derechaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,-2,0);
			FlapLeft.transform.Rotate(0,2,0);
			derechaAler = derechaAler -2;
		}

		if (derechaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,-2,0);
			FlapLeft.transform.Rotate(0,2,0);
			derechaAler = derechaAler -2;
		}
		
		if (derechaAler > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			FlapRight.transform.Rotate(0,-2,0);
			FlapLeft.transform.Rotate(0,2,0);
			derechaAler = derechaAler -2;
		}

		// Restarts for izquierdaAler only, and not while left is held.
		if (izquierdaAler > 0 && !Input.GetKey("left"))
			StartCoroutine(DoKeyLeft());
	}

	/// <summary>
	/// Returns Timon after q is released: derecha first, turning Timon +2 per step, then izquierda,
	/// turning it -2, ten blocks each with a 0.05 s wait before every step; DoKeyE has the same
	/// blocks.
	/// </summary>
	public virtual IEnumerator DoKeyQ ()
	{
		if (derecha > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,2,0);
			derecha = derecha -2;

		}

		if (derecha > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,2,0);
			derecha = derecha -2;
			
		}

		if (derecha > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,2,0);
			derecha = derecha -2;
		}

		if (derecha > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,2,0);
			derecha = derecha -2;
		}

		if (derecha > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,2,0);
			derecha = derecha -2;
		}

		if (derecha > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,2,0);
			derecha = derecha -2;
		}

		if (derecha > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,2,0);
			derecha = derecha -2;
		}

		if (derecha > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,2,0);
			derecha = derecha -2;
		}

		if (derecha > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,2,0);
			derecha = derecha -2;
		}

		if (derecha > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,2,0);
			derecha = derecha -2;
		}

		// izquierda, the count q just raised, is returned only after the derecha blocks, so any
		// leftover derecha delays it by 0.05 s per 2 degrees.
		if (izquierda > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,-2,0);
			izquierda = izquierda -2;
		}
		
		if (izquierda > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,-2,0);
			izquierda = izquierda -2;
			
		}
		
		if (izquierda > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,-2,0);
			izquierda = izquierda -2;
		}
		
		if (izquierda > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,-2,0);
			izquierda = izquierda -2;
		}
		
		if (izquierda > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,-2,0);
			izquierda = izquierda -2;
		}
		
		if (izquierda > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,-2,0);
			izquierda = izquierda -2;
		}
		
		if (izquierda > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,-2,0);
			izquierda = izquierda -2;
		}
		
		if (izquierda > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,-2,0);
			izquierda = izquierda -2;
		}
		
		if (izquierda > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,-2,0);
			izquierda = izquierda -2;
		}
		
		if (izquierda > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,-2,0);
			izquierda = izquierda -2;
		}

		// Runs again when izquierda is still above zero after these blocks and q is up, which
		// happens when GradosMax is above 20.
		if (izquierda > 0 && !Input.GetKey("q"))
			StartCoroutine(DoKeyQ());
	}

	/// <summary>
	/// Same blocks as DoKeyQ, derecha before izquierda; only the closing restart is keyed to
	/// derecha and the e key.
	/// </summary>
	public virtual IEnumerator DoKeyE ()
	{
		if (derecha > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,2,0);
			derecha = derecha -2;
		}
		
		if (derecha > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,2,0);
			derecha = derecha -2;
			
		}
		
		if (derecha > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,2,0);
			derecha = derecha -2;
		}

		if (derecha > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,2,0);
			derecha = derecha -2;
		}
		
		if (derecha > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,2,0);
			derecha = derecha -2;
		}
		
		if (derecha > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,2,0);
			derecha = derecha -2;
		}
		
		if (derecha > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,2,0);
			derecha = derecha -2;
		}
		
		if (derecha > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,2,0);
			derecha = derecha -2;
		}
		
		if (derecha > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,2,0);
			derecha = derecha -2;
		}
		
		if (derecha > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,2,0);
			derecha = derecha -2;
		}

		// izquierda is also returned here, so releasing e centres any angle q left on Timon as
		// well.
		if (izquierda > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,-2,0);
			izquierda = izquierda -2;
		}
		
		if (izquierda > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,-2,0);
			izquierda = izquierda -2;
			
		}
		
		if (izquierda > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,-2,0);
			izquierda = izquierda -2;
		}
		
		if (izquierda > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,-2,0);
			izquierda = izquierda -2;
		}
		
		if (izquierda > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,-2,0);
			izquierda = izquierda -2;
		}
		
		if (izquierda > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,-2,0);
			izquierda = izquierda -2;
		}
		
		if (izquierda > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,-2,0);
			izquierda = izquierda -2;
		}
		
		if (izquierda > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,-2,0);
			izquierda = izquierda -2;
		}
		
		if (izquierda > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,-2,0);
			izquierda = izquierda -2;
		}
		
		if (izquierda > 0)
		{ 
			yield return new WaitForSeconds(0.05f);
			Timon.transform.Rotate(0,-2,0);
			izquierda = izquierda -2;
		}

		// Runs again for derecha still above zero unless e is held again; a run that finds both
		// counts at zero reaches no yield and ends at once.
		if (derecha > 0 && !Input.GetKey("e"))
			StartCoroutine(DoKeyE());
	}

	public virtual void  Main ()
	{
	}
}
