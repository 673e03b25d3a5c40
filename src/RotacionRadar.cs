/*
 * Spins its object about its own y axis at velocidadRotacion degrees per second, default 5.
 */
using System;
using UnityEngine;

[Serializable]
public class RotacionRadar : MonoBehaviour
{
	public int velocidadRotacion;

	public RotacionRadar()
	{
		velocidadRotacion = 5;
	}

	public virtual void Update()
	{
		transform.Rotate(0, velocidadRotacion * Time.deltaTime, 0);
	}

	public virtual void Main()
	{
	}
}
