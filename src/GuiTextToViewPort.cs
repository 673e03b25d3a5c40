/*
 * A component whose Update and Main methods have empty bodies.
 */
using System;
using UnityEngine;

[Serializable]
public class GuiTextToViewPort : MonoBehaviour
{
	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
