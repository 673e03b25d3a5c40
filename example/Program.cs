// The start: plays the engine's part (the editor and the player) for the game's scripts, from the
// intro through one mission to the credits, and prints what happens.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	static readonly Dictionary<string, int> shown = new Dictionary<string, int>();
	static float? hitPoints;
	static int? flags;
	static bool finished;

	/// <summary>Exits 0 when the mission finished and the run reached the credits.</summary>
	public static int Main()
	{
		Host.Reset();
		shown.Clear();
		hitPoints = null;
		flags = null;
		finished = false;
		Scenes.Register();
		try
		{
			Host.LoadScene(0);
			Until(() => Application.loadedLevel == 1, 15);
			Click("Single Player");
			Click("Single Mission");
			Click("Select");
			Click("Flecha Derecha");
			Click("Select");
			Click("Combat");
			Say("hold left shift");
			Host.Press("left shift");
			Until(() => !Object.FindObjectOfType(typeof(DamageReceiver_AI_SP)), 10);
			Host.Release("left shift");
			Say("release left shift");
			Until(() => Application.loadedLevel == 3, 15);
			Say("press escape");
			Host.Press("escape");
			Step();
			Host.Release("escape");
			Click("Yes");
			Until(() => Application.loadedLevelName == "Menu Credits", 2);
			Step();
		}
		catch (InvalidOperationException e)
		{
			Say(e.Message);
		}
		bool ok = finished && Application.loadedLevelName == "Menu Credits";
		Say(ok ? "the mission finished and the run reached the credits" : "the run did not finish the mission and reach the credits");
		return ok ? 0 : 1;
	}

	/// <summary>Clicks inside the button that the current scene's GUI draws, then runs that frame.</summary>
	static void Click(string button)
	{
		Step();
		Drawn d = Host.Drawn.LastOrDefault(x => x.kind == "Button" && (x.style == button || x.text == button));
		if (d == null) throw new InvalidOperationException("no button \"" + button + "\" in " + Application.loadedLevelName);
		Say("click " + button);
		Host.Click(d.rect);
		Step();
	}

	static void Until(Func<bool> done, float seconds)
	{
		for (float end = Time.time + seconds; !done() && Time.time < end;) Step();
	}

	/// <summary>Runs one frame and prints the texts shown, the enemy's hit points and the objective flags as they change.</summary>
	static void Step()
	{
		Host.Frame();
		// A text counts as shown once drawn for 0.3 s, so letters being typed are not printed one by one.
		foreach (string text in Host.Drawn.Where(d => d.kind == "Box" && d.style == null && !string.IsNullOrWhiteSpace(d.text)).Select(d => d.text.Trim()).Distinct())
		{
			shown.TryGetValue(text, out int frames);
			shown[text] = ++frames;
			if (frames != 15) continue;
			Say("shows \"" + text.Replace("\n", " | ") + "\"");
			finished |= text == "Congratulation! Mission Finished.";
		}
		var enemy = (DamageReceiver_AI_SP)Object.FindObjectOfType(typeof(DamageReceiver_AI_SP));
		if (enemy && enemy.hitPoints != hitPoints) Say("enemy hit points " + (hitPoints = enemy.hitPoints));
		if (!enemy && hitPoints.HasValue) Say("enemy destroyed");
		if (!enemy) hitPoints = null;
		var manager = (MissionManager)Object.FindObjectOfType(typeof(MissionManager));
		int? now = manager ? manager.ObejctiveFlags : (int?)null;
		// Silent on the scene's first frame, before the scripts have counted their objectives.
		if (now.HasValue && flags.HasValue && now != flags) Say("objective flags " + now);
		flags = now;
	}

	static void Say(string text) { Console.WriteLine(Time.time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture).PadLeft(7) + "s  " + text); }
}
