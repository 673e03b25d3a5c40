// Stand-in for the Unity engine: time, application, screen, input and the one-peer network.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1;
		public static int frameCount { get; internal set; }
	}

	public static class Application
	{
		internal static bool quitRequested;

		public static int loadedLevel { get; internal set; }

		public static string loadedLevelName { get; internal set; }

		/// <summary>Whether Quit was asked for (read by the host).</summary>
		public static bool isQuitRequested { get { return quitRequested; } }

		public static void LoadLevel(int index) { Host.RequestLoad(index); }

		public static void LoadLevel(string name) { Host.RequestLoad(name); }

		public static void Quit() { quitRequested = true; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static bool showCursor { get; set; } = true;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();

		internal static void Press(string key)
		{
			if (held.Add(key)) down.Add(key);
		}

		internal static void Release(string key)
		{
			if (held.Remove(key)) up.Add(key);
		}

		internal static void EndFrame() { down.Clear(); up.Clear(); }

		internal static void Clear() { held.Clear(); EndFrame(); }

		public static bool GetKey(string name) { return held.Contains(name); }

		public static bool GetKey(KeyCode key) { return GetKey(key.ToString().ToLowerInvariant()); }

		public static bool GetKeyDown(string name) { return down.Contains(name); }

		public static bool GetKeyUp(string name) { return up.Contains(name); }

		/// <summary>
		/// Only Fire1 is mapped, to left ctrl, and any other button is false; Unity reads button
		/// names from its input settings.
		/// </summary>
		public static bool GetButton(string buttonName) { return buttonName == "Fire1" && GetKey("left ctrl"); }

		public static float GetAxis(string axisName)
		{
			if (axisName != "Horizontal") return 0;
			// Snaps to -1, 0 or 1 from the arrow keys alone; Unity's default Horizontal axis also
			// reads a and d and eases toward its value.
			return (GetKey("right") ? 1 : 0) - (GetKey("left") ? 1 : 0);
		}
	}

	public static class Network
	{
		public static bool isServer { get; set; }

		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			return Object.Instantiate(prefab, position, rotation);
		}
	}

	public enum RPCMode { Server, Others, All }

	public class NetworkView : Behaviour
	{
		public bool isMine { get; set; } = true;

		public void RPC(string name, RPCMode mode, params object[] args)
		{
			Host.Sent.Add(string.Join(" ", new object[] { name, mode }.Concat(args)));
			if (mode == RPCMode.All || (mode == RPCMode.Server && Network.isServer)) Host.Rpc(gameObject, name, args);
		}
	}
}
