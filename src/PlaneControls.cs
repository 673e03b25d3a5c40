/*
 * Turns a rudder, an elevator pivot and a pair of flaps from the keyboard, one degree per frame
 * while a key is held, and eases each surface back when its key is released. Six counters record
 * how many degrees each surface sits away from neutral in each direction, and Update raises them
 * as it rotates, up to GradosMax. Releasing a key starts a coroutine that lowers the counters two
 * degrees per frame while turning the surface back, and Update then squares any counter that
 * dropped below zero. Update and the coroutines share these counters, so every rotation must stay
 * matched to its counter change.
 */
using UnityEngine;
using System.Collections;

public class PlaneControls : MonoBehaviour {
    /// <summary>
    /// Pivot turned about its own y axis by the up and down arrows; arribaElev and abajoElev track
    /// how far it sits from neutral.
    /// </summary>
    public GameObject PivotElevadores;
    /// <summary>
    /// Rudder turned by q and e; izquierda counts degrees from q, derecha degrees from e.
    /// </summary>
    public GameObject  Timon;
    /// <summary>
    /// The two flaps always turn by equal and opposite amounts, so one arrow key deflects both at
    /// once in opposite senses.
    /// </summary>
    public GameObject FlapRight;
    public GameObject FlapLeft;
    /// <summary>
    /// Caps every counter. The return coroutines make ten 2-degree steps per direction, which undo
    /// the default 20 degrees; what is left past 20 starts the return again at the end.
    /// </summary>
    public int GradosMax = 20;
    /// <summary>
    /// Degrees the rudder has turned +y from q; raised only while q is held and e is not, and
    /// lowered in 2-degree steps by DoKeyQ and DoKeyE. A value written here from outside is not
    /// matched by any rotation.
    /// </summary>
    public  int izquierda;
    /// <summary>
    /// Degrees the rudder has turned -y from e, the mirror of izquierda.
    /// </summary>
    public  int derecha;
    /// <summary>
    /// Elevator counters: arribaElev counts -y degrees from the up arrow, abajoElev +y degrees from
    /// the down arrow.
    /// </summary>
    public  int arribaElev;
    public int abajoElev;
    /// <summary>
    /// Flap counters: derechaAler counts right-arrow steps (FlapRight +y, FlapLeft -y),
    /// izquierdaAler left-arrow steps in the opposite sense.
    /// </summary>
    public int derechaAler;
    public int izquierdaAler;
    
    /// <summary>
    /// Steps move a fixed degree per frame, not per second, so a surface reaches 20 degrees in 20
    /// frames whatever the frame rate, about a third of a second at 60 frames per second.
    /// </summary>
    void Update () {
	    // Holding both keys of a pair moves neither, since each branch needs the other key up;
	    // once the counter reaches GradosMax the key does nothing until the counter falls.
	    if(Input.GetKey("q") && !Input.GetKey("e") && izquierda<GradosMax)
        {
            Timon.transform.Rotate(0,1,0);
            izquierda++;    
        }
        // GetKeyUp is true only on the frame q is released; if e is down at that moment no return
        // starts, and the q deflection stays until a later q or e release starts one (DoKeyE also
        // clears izquierda first).
        if (Input.GetKeyUp("q") && !Input.GetKey("q") && !Input.GetKey("e"))
        {
            // A new return starts even if one from an earlier release is still running, since
            // nothing stops or tracks the earlier coroutine; both then lower the same counters.
            StartCoroutine(DoKeyQ());
        }
        // Mirror of the q branch: the rudder turns the other way about its y axis and derecha
        // counts the degrees.
        if (Input.GetKey("e") && !Input.GetKey("q") && derecha < GradosMax)
        {
            Timon.transform.Rotate(0, -1, 0);
            derecha++;
        }
        if (Input.GetKeyUp("e") && !Input.GetKey("q") && !Input.GetKey("e"))
        {
            StartCoroutine(DoKeyE());
        }
        // FlapRight +1 and FlapLeft -1 per frame, so derechaAler measures the deflection of both
        // flaps at once.
        if (Input.GetKey("right") && !Input.GetKey("left") && derechaAler < GradosMax)
        {
            FlapRight.transform.Rotate(0, 1, 0);
            FlapLeft.transform.Rotate(0, -1, 0);
            derechaAler++ ;
        }
        if (Input.GetKeyUp("right") && !Input.GetKey("right") && !Input.GetKey("left"))
        {
            StartCoroutine(DoKeyRight());
        }
        // Exact reverse of the right arrow's rotations, counted in izquierdaAler instead.
        if (Input.GetKey("left") && !Input.GetKey("right") && izquierdaAler < GradosMax)
        {
            FlapRight.transform.Rotate(0, -1, 0);
            FlapLeft.transform.Rotate(0, 1, 0);
            izquierdaAler++ ;
        }
        if (Input.GetKeyUp("left") && !Input.GetKey("left") && !Input.GetKey("right"))
        {
            StartCoroutine(DoKeyLeft());
        }

        // Up arrow turns the elevator pivot -y and counts arribaElev; the down branch below is its
        // mirror with +y and abajoElev.
        if (Input.GetKey("up") && !Input.GetKey("down") && arribaElev < GradosMax)
        {
            PivotElevadores.transform.Rotate(0, -1, 0);
            arribaElev++;
        }
        if (Input.GetKeyUp("up") && !Input.GetKey("up") && !Input.GetKey("down"))
        {
            StartCoroutine(DoKeyUp());
        }
        if (Input.GetKey("down") && !Input.GetKey("up") && abajoElev < GradosMax)
        {
            PivotElevadores.transform.Rotate(0, 1, 0);
            abajoElev++;
        }
        if (Input.GetKeyUp("down") && !Input.GetKey("down") && !Input.GetKey("up"))
        {
            StartCoroutine(DoKeyDown());
        }
        // A 2-degree return step from an odd count, or two returns running at once, can carry a
        // surface past neutral and its counter below zero; the surplus is turned back here.
        if (izquierda < 0)
        {
            // Worked case: izquierda 5 returns as 5, 3, 1, -1, so the last step turned -2 where
            // only 1 degree was left; with izquierda at -1, Rotate(0, 1, 0) turns the rudder back
            // that degree before the counter is reset to 0.
            Timon.transform.Rotate(0, -izquierda, 0);
            izquierda = 0;
        }
        if (derecha < 0)
        {
            // derecha returns in +2 steps, so an overshoot to -1 is undone by turning -1, which is
            // derecha itself.
            Timon.transform.Rotate(0, derecha, 0);
            derecha = 0;
        }
        if (derechaAler < 0)
        {
            // An overshooting derechaAler return leaves FlapRight too far in -y by the missing
            // degrees; turning it by -derechaAler and FlapLeft by the opposite restores both flaps
            // together.
            FlapRight.transform.Rotate(0, -derechaAler, 0);
            FlapLeft.transform.Rotate(0, derechaAler, 0);
            derechaAler = 0;
        }
        if (izquierdaAler < 0)
        {
            // Mirror of the case above with the signs swapped, matching the +2 and -2 flap steps
            // that lower izquierdaAler.
            FlapRight.transform.Rotate(0, izquierdaAler, 0);
            FlapLeft.transform.Rotate(0, -izquierdaAler, 0);
            izquierdaAler = 0;
        }
        if (arribaElev < 0)
        {
            // arribaElev returns by turning the pivot +2, so an overshoot of -1 is taken back with
            // a -1 turn.
            PivotElevadores.transform.Rotate(0, arribaElev, 0);
            arribaElev = 0;
        }
        if (abajoElev < 0)
        {
            // abajoElev returns by -2 steps, so here the surplus is turned back in the +y
            // direction.
            PivotElevadores.transform.Rotate(0, -abajoElev, 0);
            abajoElev = 0;
        }
	}
    /// <summary>
    /// Started when the down arrow is released; it first takes back any up-arrow deflection, then
    /// the down-arrow deflection itself, each step waiting one frame, then turning the pivot two
    /// degrees and lowering the counter by two.
    /// </summary>
    IEnumerator DoKeyDown()
    {
        // The block is repeated ten times instead of looped, which gives ten steps per counter
        // in one run; a counter still above zero at the end starts another run.
        if (arribaElev>0)
        {
            // Yielding before the turn puts the first step on the frame after release; the counter
            // was checked before the wait, so another coroutine may have lowered it in between.
            yield return null;
            PivotElevadores.transform.Rotate(0,2,0);
            arribaElev = arribaElev-2;
        }
        if (arribaElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, 2, 0);
            arribaElev = arribaElev-2;
        }
        if (arribaElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, 2, 0);
            arribaElev = arribaElev - 2;
        }
        if (arribaElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, 2, 0);
            arribaElev = arribaElev - 2;
        }
        if (arribaElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, 2, 0);
            arribaElev = arribaElev - 2;
        }
        if (arribaElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, 2, 0);
            arribaElev = arribaElev - 2;
        }
        if (arribaElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, 2, 0);
            arribaElev = arribaElev - 2;
        }
        if (arribaElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, 2, 0);
            arribaElev = arribaElev - 2;
        }
        if (arribaElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, 2, 0);
            arribaElev = arribaElev - 2;
        }
        if (arribaElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, 2, 0);
            arribaElev = arribaElev - 2;
        }



        // The down arrow turned the pivot +1 per frame, so each step here turns it -2 toward
        // neutral; a counter of 20 is cleared in exactly ten steps, while 21 leaves 1.
        if (abajoElev>0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, -2, 0);
            abajoElev = abajoElev-2;
        }
        if (abajoElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, -2, 0);
            abajoElev = abajoElev-2;
        }
        if (abajoElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0,-2, 0);
            abajoElev = abajoElev - 2;
        }
        if (abajoElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, -2, 0);
            abajoElev = abajoElev - 2;
        }
        if (abajoElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0,-2 , 0);
            abajoElev = abajoElev - 2;
        }
        if (abajoElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, -2, 0);
            abajoElev = abajoElev - 2;
        }
        if (abajoElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0,-2, 0);
            abajoElev = abajoElev - 2;
        }
        if (abajoElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0,-2, 0);
            abajoElev = abajoElev - 2;
        }
        if (abajoElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, -2, 0);
            abajoElev = abajoElev - 2;
        }
        if (abajoElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, -2, 0);
            abajoElev = abajoElev - 2;
        }

        // The chain stops while the down arrow is held again, leaving any remainder for the next
        // release; arribaElev left over after its ten steps does not restart this coroutine.
        if (abajoElev > 0 && !Input.GetKey("down"))
            StartCoroutine(DoKeyDown());
    }
    /// <summary>
    /// Started on releasing the up arrow; same shape as DoKeyDown with the phases swapped, so
    /// down-arrow deflection is cleared first and up-arrow deflection second.
    /// </summary>
    IEnumerator DoKeyUp()
    {
        if (abajoElev>0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, -2, 0);
            abajoElev = abajoElev-2;
        }
        if (abajoElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, -2, 0);
            abajoElev = abajoElev - 2;
        }
        if (abajoElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, -2, 0);
            abajoElev = abajoElev - 2;
        }
        if (abajoElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, -2, 0);
            abajoElev = abajoElev - 2;
        }
        if (abajoElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, -2, 0);
            abajoElev = abajoElev - 2;
        }
        if (abajoElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, -2, 0);
            abajoElev = abajoElev - 2;
        }
        if (abajoElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, -2, 0);
            abajoElev = abajoElev - 2;
        }
        if (abajoElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0,-2, 0);
            abajoElev = abajoElev - 2;
        }
        if (abajoElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, -2, 0);
            abajoElev = abajoElev - 2;
        }
        if (abajoElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, -2, 0);
            abajoElev = abajoElev - 2;
        }
        // The up arrow turned the pivot -1 per frame, so this phase turns it +2 per frame; at the
        // default cap of 20 it finishes in ten frames.
        if (arribaElev>0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, 2, 0);
            arribaElev = arribaElev-2;
        }
        if (arribaElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, 2, 0);
            arribaElev = arribaElev - 2;
        }
        if (arribaElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, 2, 0);
            arribaElev = arribaElev - 2;
        }
        if (arribaElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, 2, 0);
            arribaElev = arribaElev - 2;
        }
        if (arribaElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, 2, 0);
            arribaElev = arribaElev - 2;
        }
        if (arribaElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, 2, 0);
            arribaElev = arribaElev - 2;
        }
        if (arribaElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, 2, 0);
            arribaElev = arribaElev - 2;
        }
        if (arribaElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, 2, 0);
            arribaElev = arribaElev - 2;
        }
        if (arribaElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, 2, 0);
            arribaElev = arribaElev - 2;
        }
        if (arribaElev > 0)
        {
            yield return null;
            PivotElevadores.transform.Rotate(0, 2, 0);
            arribaElev = arribaElev - 2;
        }
        // Only arribaElev is checked for a further run, and only while the up arrow is not held.
        if (arribaElev > 0 && !Input.GetKey("up"))
            StartCoroutine(DoKeyUp());
    }
    /// <summary>
    /// Started on releasing the right arrow: left-arrow deflection is cleared first, then
    /// right-arrow deflection, both flaps moving on the same frame by equal and opposite two-degree
    /// turns.
    /// </summary>
    IEnumerator DoKeyRight()
    {
        // The left arrow turned FlapRight -1 and FlapLeft +1, so these steps reverse that with +2
        // and -2.
        if(izquierdaAler > 0)
        {
            yield return null;
            FlapRight.transform.Rotate(0,2,0);
            FlapLeft.transform.Rotate(0, -2,0 );
            izquierdaAler = izquierdaAler-2;
        }
        if (izquierdaAler > 0)
        {
            yield return null;
            FlapRight.transform.Rotate(0, 2 ,0);
            FlapLeft.transform.Rotate(0,-2 ,0 );
            izquierdaAler = izquierdaAler-2;
        }
        if (izquierdaAler > 0)
        {
            yield return null;
            FlapRight.transform.Rotate(0, 2 ,0);
            FlapLeft.transform.Rotate(0, -2,0 );
            izquierdaAler = izquierdaAler-2;
        }
        if (izquierdaAler > 0)
        {
            yield return null;
            FlapRight.transform.Rotate(0, 2, 0);
            FlapLeft.transform.Rotate(0,-2 , 0);
            izquierdaAler = izquierdaAler-2;
        }
        if(izquierdaAler > 0)
        {
            yield return null;
            FlapRight.transform.Rotate(0, 2, 0);
            FlapLeft.transform.Rotate(0,-2, 0 );
            izquierdaAler = izquierdaAler-2;
        }
        if (izquierdaAler > 0)
        {
            yield return null;
            FlapRight.transform.Rotate(0, 2, 0);
            FlapLeft.transform.Rotate(0, -2, 0);
            izquierdaAler = izquierdaAler-2;
        }
        if (izquierdaAler > 0)
        {
            yield return null;
            FlapRight.transform.Rotate(0, 2, 0);
            FlapLeft.transform.Rotate(0, -2, 0);
            izquierdaAler = izquierdaAler-2;
        }
        if (izquierdaAler > 0)
        {
            yield return null;
            FlapRight.transform.Rotate(0,2,0);
            FlapLeft.transform.Rotate(0,-2,0 );
            izquierdaAler = izquierdaAler-2;
        }
        if (izquierdaAler > 0)
        {
            yield return null;
            FlapRight.transform.Rotate(0, 2, 0);
            FlapLeft.transform.Rotate(0, -2, 0);
            izquierdaAler = izquierdaAler-2;
        }
        if (izquierdaAler > 0)
        {
            yield return null;
            FlapRight.transform.Rotate(0, 2, 0);
            FlapLeft.transform.Rotate(0, -2, 0);
            izquierdaAler = izquierdaAler-2;
        }
        // Undoes the right arrow's FlapRight +1 and FlapLeft -1; from 20 degrees the flaps reach
        // neutral after ten frames, so both phases together can take twenty frames.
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
        // A derechaAler still above zero after its ten steps starts another run unless the right
        // arrow is down again.
        if (derechaAler > 0 && !Input.GetKey("right"))
            StartCoroutine(DoKeyRight());
    }
    /// <summary>
    /// Mirror of DoKeyRight. Right-roll deflection is cleared first, then left-roll, at two degrees
    /// per frame for at most ten frames each in one run.
    /// </summary>
    IEnumerator DoKeyLeft()
    {
        // Each step takes back two degrees of right-arrow deflection by reversing that key's +1
        // and -1 flap turns.
        if(derechaAler > 0)
        {
            yield return null;
            FlapRight.transform.Rotate(0, -2, 0);
            FlapLeft.transform.Rotate(0, 2, 0);
            derechaAler = derechaAler-2 ;
        }
        if (derechaAler > 0)
        {
            yield return null;
            FlapRight.transform.Rotate(0, -2, 0);
            FlapLeft.transform.Rotate(0, 2, 0);
            derechaAler = derechaAler-2;
        }
        if (derechaAler > 0)
        {
            yield return null;
            FlapRight.transform.Rotate(0, -2, 0);
            FlapLeft.transform.Rotate(0, 2, 0);
            derechaAler = derechaAler-2;
        }
        if (derechaAler > 0)
        {
            yield return null;
            FlapRight.transform.Rotate(0, -2, 0);
            FlapLeft.transform.Rotate(0, 2, 0);
            derechaAler = derechaAler-2;
        }
        if (derechaAler > 0)
        {
            yield return null;
            FlapRight.transform.Rotate(0, -2, 0);
            FlapLeft.transform.Rotate(0, 2, 0);
            derechaAler = derechaAler-2;
        }
        if (derechaAler > 0)
        {
            yield return null;
            FlapRight.transform.Rotate(0, -2, 0);
            FlapLeft.transform.Rotate(0, 2, 0);
            derechaAler = derechaAler-2;
        }
        if (derechaAler > 0)
        {
            yield return null;
            FlapRight.transform.Rotate(0, -2, 0);
            FlapLeft.transform.Rotate(0, 2, 0);
            derechaAler = derechaAler-2;
        }
        if (derechaAler > 0)
        {
            yield return null;
            FlapRight.transform.Rotate(0, -2, 0);
            FlapLeft.transform.Rotate(0,2, 0);
            derechaAler = derechaAler-2;
        }
        if (derechaAler > 0)
        {
            yield return null;
            FlapRight.transform.Rotate(0, -2, 0);
            FlapLeft.transform.Rotate(0, 2, 0);
            derechaAler = derechaAler-2;
        }
        if (derechaAler > 0)
        {
            yield return null;
            FlapRight.transform.Rotate(0, -2, 0);
            FlapLeft.transform.Rotate(0, 2, 0);
            derechaAler = derechaAler-2;
        }
        // Second phase turns FlapRight +2 and FlapLeft -2, undoing the left arrow's turns until
        // izquierdaAler reaches zero or below.
        if (izquierdaAler > 0)
        {
            yield return null;
            FlapRight.transform.Rotate(0, 2, 0);
            FlapLeft.transform.Rotate(0,-2, 0);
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
            FlapRight.transform.Rotate(0, 2,0);
            FlapLeft.transform.Rotate(0, -2, 0);
            izquierdaAler = izquierdaAler - 2;
        }
        if (izquierdaAler > 0)
        {
            yield return null;
            FlapRight.transform.Rotate(0, 2,0);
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
            FlapRight.transform.Rotate(0,2, 0);
            FlapLeft.transform.Rotate(0, -2,0);
            izquierdaAler = izquierdaAler - 2;
        }
        if (izquierdaAler > 0)
        {
            yield return null;
            FlapRight.transform.Rotate(0,2, 0);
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
        // Only the left-arrow counter can trigger a further run, and only while the left arrow is
        // up.
        if (izquierdaAler > 0 && !Input.GetKey("left"))
            StartCoroutine(DoKeyLeft());
    }
    /// <summary>
    /// Started on releasing q: the e deflection is cleared first with +2 rudder turns, then the q
    /// deflection with -2 turns, one step per frame; a phase whose counter is zero is passed at
    /// once without yielding, so a q-only deflection of 20 takes ten frames.
    /// </summary>
    IEnumerator DoKeyQ()
    {
        // derecha is above zero here when e was released while q was down, so DoKeyE never
        // started, or when an earlier DoKeyE is still partway through.
        if (derecha > 0) 
        {
            yield return null;
            Timon.transform.Rotate(0, 2, 0);
            derecha = derecha-2;
        }   
        if (derecha > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, 2, 0);
            derecha = derecha-2;
        }
        if (derecha > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, 2, 0);
            derecha = derecha-2;
        }
        if (derecha > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, 2, 0);
            derecha = derecha-2;
        }
        if (derecha > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, 2, 0);
            derecha = derecha-2;
        }
        if (derecha > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, 2, 0);
            derecha = derecha-2;
        }
        if (derecha > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, 2, 0);
            derecha = derecha-2;
        }
        if (derecha > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, 2, 0);
            derecha = derecha-2;
        }
        if (derecha > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, 2, 0);
            derecha = derecha-2;
        }
        if (derecha > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, 2, 0);
            derecha = derecha-2;
        }
        // q turned the rudder +1 per frame, so each step turns it -2; an odd count ends one step
        // past zero and is corrected in Update.
        if (izquierda > 0)
        {
            yield return null;
            Timon.transform.Rotate(0,-2, 0);
            izquierda = izquierda-2;
        }
        if (izquierda > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, -2, 0);
            izquierda = izquierda-2;
        }
        if (izquierda > 0)
        {
            yield return null;
            Timon.transform.Rotate(0,-2, 0);
            izquierda = izquierda-2;
        }
        if (izquierda > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, -2, 0);
            izquierda = izquierda-2;
        }
        if (izquierda > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, -2, 0);
            izquierda = izquierda-2;
        }
        if (izquierda > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, -2, 0);
            izquierda = izquierda-2;
        }
        if (izquierda > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, -2, 0);
            izquierda = izquierda-2;
        }
        if (izquierda > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, -2, 0);
            izquierda = izquierda-2;
        }
        if (izquierda > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, -2, 0);
            izquierda = izquierda-2;
        }
        if (izquierda > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, -2, 0);
            izquierda = izquierda-2;
        }

        // izquierda still above zero restarts this coroutine only while q is up, so holding q
        // again hands the rudder back to Update.
        if (izquierda > 0 && !Input.GetKey("q"))
            StartCoroutine(DoKeyQ());
    }
    /// <summary>
    /// Mirror of DoKeyQ. The q-side counter is cleared first, then the e-side one, with the same
    /// per-frame pacing and ten steps per run.
    /// </summary>
    IEnumerator DoKeyE()
    {
        // The q deflection is cleared first with -2 turns, the reverse of the +1 turns made while
        // q was held.
        if (izquierda > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, -2, 0);
            izquierda = izquierda-2;
        }
        if (izquierda > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, -2, 0);
            izquierda = izquierda-2;
        }
        if (izquierda > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, -2, 0);
            izquierda = izquierda-2;
        }
        if (izquierda > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, -2, 0);
            izquierda = izquierda-2;
        }
        if (izquierda > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, -2, 0);
            izquierda = izquierda-2;
        }
        if (izquierda > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, -2, 0);
            izquierda = izquierda-2;
        }
        if (izquierda > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, -2, 0);
            izquierda = izquierda-2;
        }
        if (izquierda > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, -2, 0);
            izquierda = izquierda-2;
        }
        if (izquierda > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, -2, 0);
            izquierda = izquierda-2;
        }
        if (izquierda > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, -2, 0);
            izquierda = izquierda-2;
        }
        // Then the e deflection is undone with +2 turns, reversing the -1 per frame applied while
        // e was held.
        if (derecha > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, 2, 0);
            derecha = derecha-2;
        }
        if (derecha > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, 2, 0);
            derecha = derecha-2;
        }
        if (derecha > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, 2, 0);
            derecha = derecha-2;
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
            derecha = derecha-2;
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
            derecha = derecha-2;
        }
        if (derecha > 0)
        {
            yield return null;
            Timon.transform.Rotate(0, 2, 0);
            derecha = derecha-2;
        }

        // derecha still above zero after these ten steps starts one more run unless e is held.
        if (derecha > 0 && !Input.GetKey("e"))
            StartCoroutine(DoKeyE());
    }
}
