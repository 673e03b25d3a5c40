/*
 * Checks the mission scripts: the aircraft spawn, objective hints typed out over time, missions
 * stepping through their objectives as the manager's flags clear, and game over when the protected
 * rigs fall. Pop, AddObjective and AddMission build the prefabs and links the editor would.
 * Manager adds the mission manager plus rigs tagged Allied, each with a damage receiver. Time
 * advances through Host.Run in seconds or Host.Frame in fixed steps, and Shown counts drawn text
 * containing a string.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : Play
{
	static GameObject Pop()
	{
		var p = Add<PopUpMessage>("Pop");
		p.TimeOut = 20;
		// Becomes a prefab, and copies made from it are what show on screen.
		return Host.Prefab(p.gameObject);
	}

	/// <summary>
	/// Returns null while no hint object exists.
	/// </summary>
	static WriterMachine Hint() { return (WriterMachine)Object.FindObjectOfType(typeof(WriterMachine)); }

	static Objective AddObjective()
	{
		var w = Add<WriterMachine>("Hint");
		// Each hint lasts 5 s.
		w.TimeOut = 5;
		var o = Add<Objective>();
		o.PUMessage = Host.Prefab(w.gameObject);
		return o;
	}

	/// <summary>A mission of the given objectives, each with its hint pop-up, listed by the manager.</summary>
	static Mission AddMission(MissionManager mgr, int objectives)
	{
		var m = Add<Mission>();
		m.PUMessage = Pop();
		m.Objectives = new GameObject[objectives];
		for (int i = 0; i < objectives; i++) m.Objectives[i] = AddObjective().gameObject;
		// Appending keeps the missions in the order they are added.
		mgr.Missions = mgr.Missions.Append(m.gameObject).ToArray();
		return m;
	}

	static MissionManager Manager(int rigs = 1)
	{
		var mgr = Add<MissionManager>();
		mgr.Missions = new GameObject[0];
		for (int i = 0; i < rigs; i++)
		{
			var rig = Add<Oil_Rig_Init>("Rig", "Allied").gameObject.AddComponent<DamageReceiver_Allied_SP>();
			// Each rig gets an empty children array for its damage receiver.
			rig.children = new GameObject[0];
		}
		return mgr;
	}

	/// <summary>
	/// Counts the drawn entries whose text contains the string, skipping entries without text.
	/// </summary>
	static int Shown(string text) { return Host.Drawn.Count(d => d.text != null && d.text.Contains(text)); }

	[Fact]
	public void GameSettingSpawnsTheChosenAircraftHidesCursorAndMutesMusic()
	{
		var music = Add<GameMusic>().gameObject.AddComponent<AudioSource>();
		music.playOnAwake = false;
		var gs = Add<GameSetting>();
		gs.transform.position = new Vector3(5, 300, 7);
		gs.Aircrafts = new[] { Host.Prefab(new GameObject("Jet0")), Host.Prefab(new GameObject("Jet1")) };
		AircraftSetting.currentAircraft = 1;
		Screen.showCursor = true;
		Host.Frame();
		Assert.False(Screen.showCursor);
		Assert.True(music.mute);
		Assert.Null(GameObject.Find("Jet0(Clone)"));
		// Copies are named with (Clone). Only the chosen aircraft 1 spawns, at the setting's
		// position.
		Assert.Equal(new Vector3(5, 300, 7), GameObject.Find("Jet1(Clone)").transform.position);
	}

	[Fact]
	public void InEditorSelectionPicksItsJetAndNoMusicIsFine()
	{
		var gs = Add<GameSetting>();
		gs.Aircrafts = new[] { Host.Prefab(new GameObject("Jet0")), Host.Prefab(new GameObject("Jet1")) };
		gs.inEditorSelection = true;
		AircraftSetting.currentAircraft = 1;
		Host.Frame();
		Assert.NotNull(GameObject.Find("Jet0(Clone)"));
		// With inEditorSelection set, Jet0 spawns even though the static choice is 1. No music
		// object exists, and no error is logged.
		Assert.Null(GameObject.Find("Jet1(Clone)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ObjectiveHintsTypeOutAtTwoTenAndTwentySecondsAndGo()
	{
		AddObjective();
		Host.Run(2);
		// No hint appears during the first 2 s.
		Assert.Null(Hint());
		Host.Frame(0.02f, 4);
		// Four 0.02 s frames later, two letters have been typed after the leading newline.
		Assert.Equal("\nCo", Hint().WriterMachineText);
		// The drawn text adds a newline before and after the typed text.
		Assert.NotNull(Drew("\n\nCo\n"));
		Host.Run(3);
		// By about 5 s the first hint is fully typed.
		Assert.Equal("\nControls:\nUp,Down,Left,Right : Move\nW,S : Throttle/AirBrake\n", Hint().WriterMachineText);
		Host.Run(4.9f);
		// It is gone just before 10 s, and the next hint appears by just after 10 s.
		Assert.Null(Hint());
		Host.Run(0.1f);
		Assert.Equal("Space : Fire\n", Hint().Message);
		Host.Run(9.9f);
		Assert.Null(Hint());
		Host.Run(0.8f);
		// Gone again before 20 s, the third hint is fully typed within the next 0.8 s.
		Assert.Equal("1,2 : Select Weapon\n", Hint().WriterMachineText);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MissionRunsItsObjectivesUntilFlagsAreClearedThenCongratulatesAndGoesBack()
	{
		Host.AddScene(2, "Briefing", () => { });
		Mission mission = null;
		DamageReceiver_AI_SP enemy = null;
		Host.AddScene(3, "Mission", () =>
		{
			// On load, scene 3 builds a two-objective mission and one enemy with an empty children
			// array.
			mission = AddMission(Manager(), 2);
			enemy = Add<Alighator_Init>("Alighator").gameObject.AddComponent<DamageReceiver_AI_SP>();
			enemy.children = new GameObject[0];
		});
		Host.LoadScene(3);
		var mgr = (MissionManager)Object.FindObjectOfType(typeof(MissionManager));
		var first = (Objective)mission.Objectives[0].GetComponent(typeof(Objective));
		Host.Run(3);
		Assert.False(first.isActiveBool);
		Host.Run(1);
		// The first objective is still inactive at 3 s and active by 4 s, when it sets one manager
		// flag.
		Assert.True(first.isActiveBool);
		Assert.Equal(1, mgr.ObejctiveFlags);
		Assert.Equal(0, mission.currentObjective);
		enemy.ApplyDamage(100);
		Host.Frame(0.02f, 2);
		// Within two frames of the enemy taking 100 damage, the flag clears and the mission moves
		// to objective 1.
		Assert.Equal(0, mgr.ObejctiveFlags);
		Assert.Equal(1, mission.currentObjective);
		Host.Run(3.1f);
		Assert.Equal(2, mission.currentObjective);
		Assert.False(mission.enabled);
		// 3.1 s later, both objectives are done, the mission is disabled and the congratulation
		// has been drawn once.
		Assert.Equal(1, Shown("Congratulation! Mission Finished."));
		Host.Run(3.8f);
		Assert.Equal(3, Application.loadedLevel);
		Host.Run(0.4f);
		// The level is still 3 after 3.8 s, and within 0.4 s more, level 2 loads.
		Assert.Equal(2, Application.loadedLevel);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void EachMissionCongratulatesOnceAndOnlyTheLastOneLeavesTheLevel()
	{
		Host.AddScene(2, "Briefing", () => { });
		Host.AddScene(3, "Missions", () => { });
		Host.LoadScene(3);
		var mgr = Manager();
		Mission a = AddMission(mgr, 2), b = AddMission(mgr, 1);
		Host.Run(5);
		Assert.True(b.EndMission);
		Assert.Equal(1, Shown("Congratulation"));
		// After 5 s, the second mission has ended and the first congratulation has shown, while
		// the manager is still at mission 0.
		Assert.Equal(0, mgr.currentMission);
		Host.Run(2);
		Assert.Equal(2, Shown("Congratulation"));
		Assert.False(a.enabled || b.enabled);
		// Two seconds later, both missions are congratulated and disabled, and the manager has
		// moved past the last index.
		Assert.Equal(2, mgr.currentMission);
		Host.Run(3);
		Assert.Equal(3, Application.loadedLevel);
		Host.Run(0.5f);
		// Only now does the level change: still 3 after 3 s, then level 2 within 0.5 s.
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void LosingTheLastOilRigIsGameOverAtHalfSpeedThenLevelOne()
	{
		Host.AddScene(1, "Menu", () => { });
		var mgr = Manager(2);
		AddMission(mgr, 1);
		Add<Alighator_Init>();
		Host.Frame();
		// Both rigs are counted as protected after the first frame.
		Assert.Equal(2, mgr.ProtectedObjectives);
		var rigs = GameObject.FindGameObjectsWithTag("Allied");
		((DamageReceiver_Allied_SP)rigs[0].GetComponent(typeof(DamageReceiver_Allied_SP))).ApplyDamage(150);
		Host.Frame();
		// With one rig down, it is not game over while the other still stands.
		Assert.Null(Drew("Game Over!"));
		((DamageReceiver_Allied_SP)rigs[1].GetComponent(typeof(DamageReceiver_Allied_SP))).ApplyDamage(100);
		Host.Frame();
		mgr.ObejctiveFlags = 0; // the last flagged enemy falls during the Game Over pause
		Host.Frame(0.02f, 398);
		Assert.Equal(0, Shown("Congratulation"));
		Assert.NotNull(Drew("Game Over!"));
		Assert.Equal(0.5f, Time.timeScale);
		// Over 398 more frames, no congratulation appears despite the cleared flags, time runs at
		// half speed and level 0 stays loaded. The next frame loads level 1 and restores the time
		// scale to 1.
		Assert.Equal(0, Application.loadedLevel);
		Host.Frame();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
	}
}
