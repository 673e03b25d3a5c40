/*
 * Declares a five-value Page enum and a component with only an empty Main.
 */
using System;
using UnityEngine;

[Serializable]
public enum Page
{
	None = 0,
	Main = 1,
	Options = 2,
	Credits = 3,
	Quit = 4
}

[Serializable]
public class TerrainToolkitEnums : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
