using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class movimiento_superficies2timonesV1 : MonoBehaviour
{
	public GameObject Elevadores;

	public GameObject TimonIzquierdo;

	public GameObject TimonDerecho;

	public GameObject FlapRight;

	public GameObject FlapLeft;

	/// <summary>
	/// Per-direction deflection limit in degrees. Update stops adding once a counter reaches it, so
	/// while only Update writes them each counter stays within 0..GradosMax; the constructor sets
	/// the default of 20.
	/// </summary>
	public int GradosMax;

	/// <summary>
	/// Degrees the rudders have been turned by q (izquierda) and by e (derecha). The two are kept
	/// apart rather than netted, and the coroutines undo each one with the opposite rotation.
	/// </summary>
	public int izquierda;

	public int derecha;

	/// <summary>
	/// Elevator counters: up rotates the elevators -1 degree per frame, down rotates them +1.
	/// </summary>
	public int arribaElev;

	public int abajoElev;

	/// <summary>
	/// Aileron counters. Each aileron step turns the two flaps in opposite directions by the same
	/// amount.
	/// </summary>
	public int derechaAler;

	public int izquierdaAler;

	public movimiento_superficies2timonesV1()
	{
		GradosMax = 20;
	}

	/// <summary>
	/// Each held key adds one degree per frame to its surface and its counter. It has no effect
	/// while the opposite key is also held. Releasing the key starts a coroutine that moves the
	/// surfaces back.
	/// </summary>
	public virtual void Update()
	{
		if (Input.GetKey("q") && !Input.GetKey("e") && izquierda < GradosMax)
		{
			TimonIzquierdo.transform.Rotate(1f, 0f, 0f);
			TimonDerecho.transform.Rotate(1f, 0f, 0f);
			izquierda++;
		}
		// GetKeyUp is true only on the release frame, so each release starts one coroutine. That
		// coroutine decrements the same counters that Update increments here.
		if (Input.GetKeyUp("q"))
		{
			StartCoroutine(DoKeyQ());
		}
		if (Input.GetKey("e") && !Input.GetKey("q") && derecha < GradosMax)
		{
			TimonIzquierdo.transform.Rotate(-1f, 0f, 0f);
			TimonDerecho.transform.Rotate(-1f, 0f, 0f);
			derecha++;
		}
		if (Input.GetKeyUp("e"))
		{
			StartCoroutine(DoKeyE());
		}
		if (Input.GetKey("right") && !Input.GetKey("left") && derechaAler < GradosMax)
		{
			FlapRight.transform.Rotate(1f, 0f, 0f);
			FlapLeft.transform.Rotate(-1f, 0f, 0f);
			derechaAler++;
		}
		if (Input.GetKeyUp("right"))
		{
			StartCoroutine(DoKeyRight());
		}
		if (Input.GetKey("left") && !Input.GetKey("right") && izquierdaAler < GradosMax)
		{
			FlapRight.transform.Rotate(-1f, 0f, 0f);
			FlapLeft.transform.Rotate(1f, 0f, 0f);
			izquierdaAler++;
		}
		if (Input.GetKeyUp("left"))
		{
			StartCoroutine(DoKeyLeft());
		}
		if (Input.GetKey("up") && !Input.GetKey("down") && arribaElev < GradosMax)
		{
			Elevadores.transform.Rotate(-1f, 0f, 0f);
			arribaElev++;
		}
		if (Input.GetKeyUp("up"))
		{
			StartCoroutine(DoKeyUp());
		}
		if (Input.GetKey("down") && !Input.GetKey("up") && abajoElev < GradosMax)
		{
			Elevadores.transform.Rotate(1f, 0f, 0f);
			abajoElev++;
		}
		if (Input.GetKeyUp("down"))
		{
			StartCoroutine(DoKeyDown());
		}
	}

	/// <summary>
	/// Returns the elevators to centre. It first undoes any up deflection with +paso, then any down
	/// deflection with -paso.
	/// </summary>
	public virtual IEnumerator DoKeyDown()
	{
		// One pass of at most 2 degrees for every 2 degrees of GradosMax (ten for the default 20)
		// returns the whole limit.
		for (int i = 0; i * 2 < GradosMax; i++)
		{
			if (arribaElev > 0)
			{
				// Waits one frame before each step, so the return is spread over several frames.
				// If a counter is already zero, no frame is spent on it.
				yield return null;
				// Mathf.Min keeps the last step from going past zero. Example: arribaElev 7 gives
				// steps of +2, +2, +2 and +1 over four frames, ending at 0.
				int paso = Mathf.Min(2, arribaElev);
				Elevadores.transform.Rotate(paso, 0f, 0f);
				arribaElev -= paso;
			}
		}
		for (int i = 0; i * 2 < GradosMax; i++)
		{
			if (abajoElev > 0)
			{
				yield return null;
				int paso = Mathf.Min(2, abajoElev);
				Elevadores.transform.Rotate(-paso, 0f, 0f);
				abajoElev -= paso;
			}
		}
	}

	/// <summary>
	/// Works like DoKeyDown with the order swapped: down deflection is undone first, then up.
	/// </summary>
	public virtual IEnumerator DoKeyUp()
	{
		for (int i = 0; i * 2 < GradosMax; i++)
		{
			if (abajoElev > 0)
			{
				yield return null;
				int paso = Mathf.Min(2, abajoElev);
				Elevadores.transform.Rotate(-paso, 0f, 0f);
				abajoElev -= paso;
			}
		}
		for (int i = 0; i * 2 < GradosMax; i++)
		{
			if (arribaElev > 0)
			{
				yield return null;
				int paso = Mathf.Min(2, arribaElev);
				Elevadores.transform.Rotate(paso, 0f, 0f);
				arribaElev -= paso;
			}
		}
	}

	/// <summary>
	/// Returns the flaps, undoing left-aileron deflection first and then right. Each flap turns
	/// opposite to how Update moved it.
	/// </summary>
	public virtual IEnumerator DoKeyRight()
	{
		for (int i = 0; i * 2 < GradosMax; i++)
		{
			if (izquierdaAler > 0)
			{
				yield return null;
				int paso = Mathf.Min(2, izquierdaAler);
				FlapRight.transform.Rotate(paso, 0f, 0f);
				FlapLeft.transform.Rotate(-paso, 0f, 0f);
				izquierdaAler -= paso;
			}
		}
		for (int i = 0; i * 2 < GradosMax; i++)
		{
			if (derechaAler > 0)
			{
				yield return null;
				int paso = Mathf.Min(2, derechaAler);
				FlapRight.transform.Rotate(-paso, 0f, 0f);
				FlapLeft.transform.Rotate(paso, 0f, 0f);
				derechaAler -= paso;
			}
		}
	}

	/// <summary>
	/// Mirror of DoKeyRight: it undoes right-aileron deflection first, then left.
	/// </summary>
	public virtual IEnumerator DoKeyLeft()
	{
		for (int i = 0; i * 2 < GradosMax; i++)
		{
			if (derechaAler > 0)
			{
				yield return null;
				int paso = Mathf.Min(2, derechaAler);
				FlapRight.transform.Rotate(-paso, 0f, 0f);
				FlapLeft.transform.Rotate(paso, 0f, 0f);
				derechaAler -= paso;
			}
		}
		for (int i = 0; i * 2 < GradosMax; i++)
		{
			if (izquierdaAler > 0)
			{
				yield return null;
				int paso = Mathf.Min(2, izquierdaAler);
				FlapRight.transform.Rotate(paso, 0f, 0f);
				FlapLeft.transform.Rotate(-paso, 0f, 0f);
				izquierdaAler -= paso;
			}
		}
	}

	/// <summary>
	/// Returns the rudders, undoing e deflection first and then q. Both rudders always rotate by
	/// the same amount in the same direction.
	/// </summary>
	public virtual IEnumerator DoKeyQ()
	{
		for (int i = 0; i * 2 < GradosMax; i++)
		{
			if (derecha > 0)
			{
				yield return null;
				int paso = Mathf.Min(2, derecha);
				TimonIzquierdo.transform.Rotate(paso, 0f, 0f);
				TimonDerecho.transform.Rotate(paso, 0f, 0f);
				derecha -= paso;
			}
		}
		for (int i = 0; i * 2 < GradosMax; i++)
		{
			if (izquierda > 0)
			{
				yield return null;
				int paso = Mathf.Min(2, izquierda);
				TimonIzquierdo.transform.Rotate(-paso, 0f, 0f);
				TimonDerecho.transform.Rotate(-paso, 0f, 0f);
				izquierda -= paso;
			}
		}
	}

	/// <summary>
	/// Mirror of DoKeyQ: it undoes q deflection first, then e.
	/// </summary>
	public virtual IEnumerator DoKeyE()
	{
		for (int i = 0; i * 2 < GradosMax; i++)
		{
			if (izquierda > 0)
			{
				yield return null;
				int paso = Mathf.Min(2, izquierda);
				TimonIzquierdo.transform.Rotate(-paso, 0f, 0f);
				TimonDerecho.transform.Rotate(-paso, 0f, 0f);
				izquierda -= paso;
			}
		}
		for (int i = 0; i * 2 < GradosMax; i++)
		{
			if (derecha > 0)
			{
				yield return null;
				int paso = Mathf.Min(2, derecha);
				TimonIzquierdo.transform.Rotate(paso, 0f, 0f);
				TimonDerecho.transform.Rotate(paso, 0f, 0f);
				derecha -= paso;
			}
		}
	}
}
