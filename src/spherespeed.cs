/*
 * Each physics step, moves its object along its own forward axis at jp units per second, default
 * 10.
 */
using System;
using UnityEngine;

[Serializable]
public class spherespeed : MonoBehaviour
{
	public int jp;

	public spherespeed()
	{
		jp = 10;
	}

	public virtual void FixedUpdate()
	{
		transform.Translate(Vector3.forward * Time.deltaTime * jp);
	}

	public virtual void Main()
	{
	}
}
