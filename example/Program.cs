// The start: plays the engine's part (the editor and the player) for the game's scripts.
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		Host.Reset();
		return 0;
	}
}
