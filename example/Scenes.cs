// The build's scenes laid out as the editor would: objects, components, field values, tags and
// prefabs from the project's scripts, with blank placeholders for art and sounds.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>Registers every scene under its build index and name.</summary>
	public static void Register()
	{
		// Scene names and indices are what Application.LoadLevel by number or by name resolves
		// against; Program waits on loadedLevel 1 and 3 and on the name "Menu Credits", so these
		// must stay in step with it.
		Host.AddScene(0, "Intro", Intro);
		Host.AddScene(1, "Menu Principal", MainMenu);
		Host.AddScene(2, "Menu Single Player", SinglePlayer);
		Host.AddScene(3, "Menu Combat Briefing", Briefing);
		Host.AddScene(4, "Mission", Mission);
		Host.AddScene(5, "Menu Syvonex Studios", Syvonex);
		Host.AddScene(6, "Menu RDK", Rdk);
		Host.AddScene(7, "Menu Missions", Missions);
		Host.AddScene(8, "Menu Select Aircraft", SelectAircraft);
		Host.AddScene(9, "Menu Exit", Exit);
		Host.AddScene(10, "Menu Credits", Credits);
	}

	public static void Intro() { Add<SplashScreen2>("Splash"); }

	public static void Syvonex()
	{
		// The movie object gets a renderer whose material's main texture is a MovieTexture, which
		// here only records that Play was called.
		Add<MovieIntroScene>("Movie").gameObject.AddComponent<Renderer>().material.mainTexture = new MovieTexture();
	}

	public static void Rdk() { Add<SplashScreen>("Splash"); }

	public static void MainMenu()
	{
		Sound(Add<GameMusic>("Music"));
		Add<SkinApplier>("Skin").RDKSkin = new GUISkin();
		var menu = Add<MainMenu2>("Menu");
		menu.customSkin = new GUISkin();
		// Sound adds a silent AudioSource to the menu's own object and returns it for Sonido.
		menu.Sonido = Sound(menu);
	}

	public static void SinglePlayer()
	{
		var menu = Add<MainMenu>("Menu");
		menu.customSkin = new GUISkin();
		menu.Sonido = Sound(menu);
	}

	public static void Missions()
	{
		var menu = Add<MissionSelection>("Menu");
		menu.customSkin = new GUISkin();
		menu.Sonido = Sound(menu);
		menu.MissionsTexture = new Texture();
		menu.MissionInfoTextures = Textures(4);
	}

	public static void SelectAircraft()
	{
		Add<AircraftSetting>("Setting");
		var models = Add<AircraftSelection>("Models");
		// Four child objects under Models, one per jet prefab that Mission builds and per info
		// texture given to the menu.
		for (int i = 0; i < 4; i++) new GameObject("Jet " + i).transform.parent = models.transform;
		var menu = Add<AircraftSelectionMenu>("Menu");
		menu.customSkin = new GUISkin();
		menu.Sonido = Sound(menu);
		menu.JetsTexture = new Texture();
		menu.JetsInfoTextures = Textures(4);
	}

	public static void Briefing()
	{
		var menu = Add<CombatBriefingScreen>("Menu");
		menu.customSkin = new GUISkin();
		menu.Sonido = Sound(menu);
	}

	/// <summary>
	/// The mission: the chosen aircraft spawns at the origin facing +z; one enemy 200 m ahead must be
	/// destroyed while an oil rig stands as the protected objective.
	/// </summary>
	public static void Mission()
	{
		// Jet is called with 0 to 3, giving four Player-tagged prefabs in index order.
		Add<GameSetting>("GameSetting").Aircrafts = Enumerable.Range(0, 4).Select(Jet).ToArray();
		// The MainCamera tag is what Camera.main looks for.
		var camera = Add<Camera>("Main Camera", "MainCamera");
		camera.transform.position = new Vector3(0, 3, -12);
		var radar = Add<Radar>("Radar");
		radar.blip = radar.blip2 = new Texture();
		radar.radarBG = radar.radarBG2 = radar.radarBGTactical = new Texture();
		// A sized Texture2D, since a plain Texture reports width and height 0.
		radar.WeaponSelec = new Texture2D(256, 256);

		var manager = Add<MissionManager>("MissionManager");
		var popUp = new GameObject("PopUpMessage");
		popUp.AddComponent<PopUpMessage>().TimeOut = 5;
		var hint = new GameObject("WriterMachine");
		hint.AddComponent<WriterMachine>().TimeOut = 8;
		var objective = Add<Objective>("Objective");
		// Prefab runs after AddComponent so the wake-up already queued for WriterMachine is
		// dropped along with the object.
		objective.PUMessage = Host.Prefab(hint);
		var mission = Add<Mission>("Mission");
		// Mission and manager share one PopUpMessage prefab.
		mission.PUMessage = manager.PUMessage = Host.Prefab(popUp);
		mission.Objectives = new[] { objective.gameObject };
		manager.Missions = new[] { mission.gameObject };

		// The rig stands about 424 m from the origin (300 on x and on z), 300 m to the side of the
		// line from the origin to the enemy.
		Add<Oil_Rig_Init>("Oil Rig").transform.position = new Vector3(300, 0, 300);
		var enemy = Add<DamageReceiver_AI_SP>("Alighator", "Enemy");
		enemy.children = new GameObject[0];
		enemy.gameObject.AddComponent<Alighator_Init>();
		// A 6 m sphere centred 200 m ahead spans z 194 to 206 along the +z axis.
		enemy.gameObject.AddComponent<SphereCollider>().radius = 6;
		enemy.transform.position = new Vector3(0, 0, 200);
	}

	public static void Exit()
	{
		var menu = Add<QuitConfirmation>("Menu");
		menu.customSkin = new GUISkin();
		menu.Sonido = Sound(menu);
	}

	public static void Credits() { Add<CreditsScreen>("Credits"); }

	/// <summary>An aircraft prefab: Player-tagged, with its machine gun 5 m ahead.</summary>
	static GameObject Jet(int index)
	{
		var jet = new GameObject("Jet " + index) { tag = "Player" };
		var gun = new GameObject("MachineGun");
		gun.AddComponent<MachineGun>();
		gun.transform.parent = jet.transform;
		// Placed 5 m along the jet's local +z, ahead of it.
		gun.transform.localPosition = new Vector3(0, 0, 5);
		return Host.Prefab(jet);
	}

	static T Add<T>(string name, string tag = "Untagged") where T : Component
	{
		return new GameObject(name) { tag = tag }.AddComponent<T>();
	}

	/// <summary>A silent sound that plays only when a script asks.</summary>
	static AudioSource Sound(Component c)
	{
		var s = c.gameObject.AddComponent<AudioSource>();
		// With playOnAwake left at true, enabling the source would mark it playing; false keeps it
		// silent until a script calls Play.
		s.playOnAwake = false;
		return s;
	}

	static Texture[] Textures(int n) { return Enumerable.Range(0, n).Select(i => new Texture()).ToArray(); }
}
