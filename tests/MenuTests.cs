/*
 * Exercises the intro, menu, game-over and skin scripts. Their GUI is drawn through the host,
 * buttons are clicked where the last pass drew them, and the tests check which scene loads and
 * which sounds play. The constructor registers every scene index with an empty setup, so a load
 * changes only the loaded-level fields unless a test registers that index again with content. Then
 * builds a fresh scene around one script, runs a first frame so its GUI exists, lets the player
 * act and returns the scene reached. UntilLoad measures timed loads in seconds of frames.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	// The build's scenes as the menus name them.
	static readonly string[] Names = { "Intro", "Menu Principal", "Menu Single Player", "Menu Combat Briefing", "Mission",
		"Menu Syvonex Studios", "Menu RDK", "Menu Missions", "Menu Select Aircraft", "Menu Exit", "Menu Credits" };

	public MenuTests()
	{
		// Index i maps to Names[i]. For example, loadedLevel 3 is the combat briefing and 4 is the
		// mission.
		for (int i = 0; i < Names.Length; i++) Host.AddScene(i, Names[i], () => { });
	}

	static AudioSource Sound(Component c)
	{
		var s = c.gameObject.AddComponent<AudioSource>();
		// The source starts silent, so a later isPlaying can only come from the script.
		s.playOnAwake = false;
		return s;
	}

	/// <summary>
	/// Each texture is distinct, so Assert.Same can tell which one was drawn.
	/// </summary>
	static Texture[] Textures(int n) { return Enumerable.Range(0, n).Select(i => new Texture()).ToArray(); }

	/// <summary>
	/// Picks the last texture entry drawn. LINQ's Last throws if no texture was drawn.
	/// </summary>
	static Texture Info() { return Host.Drawn.Last(d => d.kind == "Texture").texture; }

	/// <summary>Runs frames until another scene loads (10 s at most); gives the seconds that took.</summary>
	static float UntilLoad()
	{
		float start = Time.time;
		string name = Application.loadedLevelName;
		while (Application.loadedLevelName == name && Time.time < start + 10) Host.Frame();
		return Time.time - start;
	}

	static void Escape()
	{
		// The key is never released here, so it stays held from this frame on.
		Host.Press("escape");
		Host.Frame();
	}

	/// <summary>A new scene holding a T laid out by lay; after a first frame the player acts. Gives the scene loaded then.</summary>
	static string Then<T>(Action player, Action<T> lay = null) where T : MonoBehaviour
	{
		Host.Reset();
		T s = Add<T>();
		// lay sets fields before the first frame, so a script that reads them when it starts has
		// them.
		lay?.Invoke(s);
		// This first frame draws the GUI that Click then searches.
		Host.Frame();
		player();
		// Anything logged as an error while the scene ran fails the test.
		Assert.Empty(Host.Errors);
		return Application.loadedLevelName;
	}

	[Fact]
	public void IntroChainLoadsEachSceneOnTime()
	{
		var movie = new MovieTexture();
		// Scene 5 is registered again with a renderer carrying the movie, and scene 6 with a
		// SplashScreen. The chain starts from the SplashScreen2 in the current scene.
		Host.AddScene(5, Names[5], () => Add<MovieIntroScene>().gameObject.AddComponent<Renderer>().material.mainTexture = movie);
		Host.AddScene(6, Names[6], () => Add<SplashScreen>());
		Add<SplashScreen2>();
		// Names[5] loads 5 s after the start, within a 0.1 s margin.
		Assert.InRange(UntilLoad(), 5, 5.1f);
		Assert.Equal("Menu Syvonex Studios", Application.loadedLevelName);
		// From there it takes 5.5 s to reach Names[6], and by then the movie has been set playing.
		Assert.InRange(UntilLoad(), 5.5f, 5.6f);
		Assert.True(movie.isPlaying);
		Assert.Equal("Menu RDK", Application.loadedLevelName);
		// One more second brings level 1, the main menu.
		Assert.InRange(UntilLoad(), 1, 1.1f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MainMenuSinglePlayerPlaysClickAndLoadsLevel2()
	{
		// This is registered again under the same name, and only its index matters to the check.
		Host.AddScene(2, "Menu Single Player", () => { });
		var music = Add<GameMusic>();
		music.gameObject.AddComponent<AudioSource>().playOnAwake = false;
		var menu = Add<MainMenu2>();
		menu.Sonido = menu.gameObject.AddComponent<AudioSource>();
		menu.Sonido.playOnAwake = false;
		// The cursor starts hidden, so the menu must be the one to show it.
		Screen.showCursor = false;
		Host.Frame();
		Assert.True(music.audio.isPlaying);
		Assert.True(Screen.showCursor);
		Click("Single Player");
		Assert.True(menu.Sonido.isPlaying);
		Assert.Equal(2, Application.loadedLevel);
		// After the load, the music object survives and the menu object is gone. Both checks use a
		// Unity object's bool conversion, which is false once the object is destroyed.
		Assert.True(music);
		Assert.False(menu);
	}

	[Fact]
	public void MultiplayerOnlyClicksAndTheMusicStaysOneAcrossLoads()
	{
		var music = Add<GameMusic>();
		// The music starts muted, and clicking Multiplayer must unmute it.
		Sound(music).mute = true;
		var menu = Add<MainMenu2>();
		menu.Sonido = Sound(menu);
		Host.Frame();
		Click("Multiplayer");
		Assert.True(menu.Sonido.isPlaying);
		Assert.False(music.audio.mute);
		// No scene loads, so the name keeps its reset value of null.
		Assert.Null(Application.loadedLevelName);
		GameMusic second = null;
		// Level 1 builds a second GameMusic. After the load and one frame, only the first one
		// survives and GetInstance returns it.
		Host.AddScene(1, Names[1], () => Sound(second = Add<GameMusic>()));
		Host.LoadScene(1);
		Host.Frame();
		Assert.True(music);
		Assert.False(second);
		Assert.Same(music, GameMusic.GetInstance());
	}

	[Fact]
	public void SinglePlayerMenuLoadsMissionsOrGoesBack()
	{
		// Single Mission leads to the missions menu and Back leads to the main menu.
		Assert.Equal("Menu Missions", Then<MainMenu>(() => Click("Single Mission")));
		Assert.Equal("Menu Principal", Then<MainMenu>(() => Click("Back")));
	}

	[Fact]
	public void MissionArrowsStepTheMissionAndItsInfo()
	{
		var m = Add<MissionSelection>();
		m.MissionInfoTextures = Textures(4);
		Host.Frame();
		// Before any click, mission 0's info texture is the last one drawn.
		Assert.Same(m.MissionInfoTextures[0], Info());
		Click("Flecha Derecha");
		Host.Frame();
		Assert.Equal(1, m.currentMission);
		// Each step right moves targetXPos down by 0.1551 from 0.575, so mission 1 sits at 0.4199.
		Assert.Equal(0.575f - 0.1551f, m.targetXPos, 4);
		Assert.Same(m.MissionInfoTextures[1], Info());
		Click("Flecha Izquierda");
		// The step left takes effect within the frame that Click runs.
		Assert.Equal(0, m.currentMission);
		Assert.Equal(0.575f, m.targetXPos, 4);
		Click("Select");
		Assert.Equal("Menu Select Aircraft", Application.loadedLevelName);
		// A fresh selection screen needs its textures set before the first frame, so they are set
		// through lay.
		Assert.Equal("Menu Single Player", Then<MissionSelection>(() => Click("Back"), s => s.MissionInfoTextures = Textures(4)));
	}

	[Fact]
	public void AircraftArrowsShowOneModelAndTheChoiceOutlivesTheLoad()
	{
		var setting = Add<AircraftSetting>();
		var models = Add<AircraftSelection>();
		// Four child objects stand for the models, and only the one at the chosen index should
		// stay active.
		for (int i = 0; i < 4; i++) new GameObject("Jet " + i).transform.parent = models.transform;
		var menu = Add<AircraftSelectionMenu>();
		menu.Sonido = Sound(menu);
		menu.JetsInfoTextures = Textures(4);
		Host.Frame();
		Click("Flecha Derecha");
		Assert.True(menu.Sonido.isPlaying);
		Assert.Equal(1, menu.currentAircraft);
		Assert.Equal(new[] { false, true, false, false }, models.transform.Cast<Transform>().Select(t => t.gameObject.active));
		Click("Select");
		// Select loads level 3. The AircraftSetting object outlives the load, and the static
		// choice is still 1.
		Assert.Equal(3, Application.loadedLevel);
		Assert.True(setting);
		Assert.Equal(1, AircraftSetting.currentAircraft);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ArrowsStopAtTheEnds()
	{
		var m = Add<MissionSelection>();
		m.MissionInfoTextures = Textures(4);
		Host.Frame();
		Click("Flecha Izquierda");
		// A left click at mission 0 stays at 0.
		Assert.Equal(0, m.currentMission);
		for (int i = 0; i < 4; i++) Click("Flecha Derecha");
		Assert.Equal(3, m.currentMission);
		// Four right clicks from 0 stop at 3, the last of four textures, and targetXPos is 0.575 −
		// 3 × 0.1551 = 0.1097.
		Assert.Equal(0.575f - 3 * 0.1551f, m.targetXPos, 4);
		Host.Reset();
		Add<AircraftSetting>();
		var menu = Add<AircraftSelectionMenu>();
		menu.Sonido = Sound(menu);
		menu.JetsInfoTextures = Textures(4);
		Add<AircraftSelection>();
		Host.Frame();
		Click("Flecha Izquierda");
		// A left click at the first aircraft still plays the click sound.
		Assert.True(menu.Sonido.isPlaying);
		Assert.Equal(0, menu.currentAircraft);
		for (int i = 0; i < 4; i++) Click("Flecha Derecha");
		Assert.Equal(3, menu.currentAircraft);
		// The static choice follows every step, ending at 3.
		Assert.Equal(3, AircraftSetting.currentAircraft);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BriefingGoesToCombatOrBack()
	{
		Then<CombatBriefingScreen>(() => Click("Combat"));
		// Combat loads level 4, the mission.
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal("Menu Select Aircraft", Then<CombatBriefingScreen>(() => Click("Back")));
	}

	[Fact]
	public void CreditsAndExtraShowTheirBoxAndGoBack()
	{
		foreach (string box in new[] { "Credits:", "Extra" })
		{
			Action back = () =>
			{
				// Both screens draw their box at the same rect, found by its style or text.
				Assert.Equal(new Rect(340, 235, 600, 250), Drew(box).rect);
				Click("Back");
			};
			Assert.Equal("Menu Principal", box == "Extra" ? Then<ExtraScreen>(back) : Then<CreditsScreen>(back));
		}
	}

	[Fact]
	public void QuitYesShowsCreditsThenQuitsAndNoGoesBack()
	{
		var q = Add<QuitConfirmation>();
		q.Sonido = Sound(q);
		Host.Frame();
		Click("Yes");
		Assert.True(q.Sonido.isPlaying);
		// Yes plays the click, loads the credits after about half a second and requests a quit.
		Assert.InRange(UntilLoad(), 0.5f, 0.55f);
		Assert.Equal("Menu Credits", Application.loadedLevelName);
		Assert.True(Application.isQuitRequested);
		AudioSource s = null;
		// The sound is created inside lay so that s can hold it for the check that follows. No
		// scene loads within Then's frame, so the name returned is null.
		Assert.Null(Then<QuitConfirmation>(() => Click("No"), c => s = c.Sonido = Sound(c)));
		Assert.True(s.isPlaying);
		Assert.False(Application.isQuitRequested);
		// The main menu loads after the same half second.
		Assert.InRange(UntilLoad(), 0.5f, 0.55f);
		Assert.Equal("Menu Principal", Application.loadedLevelName);
	}

	[Fact]
	public void HoldingEscapeLeavesEachScreen()
	{
		// Escape leaves the main-flow screens for the exit scene and the three side screens for
		// the main menu.
		Assert.Equal("Menu Exit", Then<MainMenu>(Escape));
		Assert.Equal("Menu Exit", Then<MissionSelection>(Escape, m => m.MissionInfoTextures = Textures(4)));
		Assert.Equal("Menu Exit", Then<CombatBriefingScreen>(Escape));
		Assert.Equal("Menu Principal", Then<CreditsScreen>(Escape));
		Assert.Equal("Menu Principal", Then<ExtraScreen>(Escape));
		Assert.Equal("Menu Principal", Then<QuitConfirmation>(Escape));
		Host.AddScene(9, "Menu Exit", () => Add<QuitConfirmation>());
		// Escape is still held when the exit scene's QuitConfirmation starts. Three more frames
		// still leave Menu Exit loaded, so the held key does not carry on to the main menu.
		Assert.Equal("Menu Exit", Then<MainMenu>(() => { Escape(); Host.Frame(count: 3); }));
	}

	[Fact]
	public void GameOverLoadsLevel1OnItsFourHundredthPass()
	{
		Add<GameOverScreen>();
		// Over 399 passes of 0.02 s, the message is shown and nothing loads. The 400th pass loads
		// level 1.
		Host.Frame(0.02f, 399);
		Assert.NotNull(Drew("Game Over!"));
		Assert.Null(Application.loadedLevelName);
		Host.Frame();
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void SkinApplierSetsItsSkinOnEveryPass()
	{
		var skin = new GUISkin { name = "RDK" };
		Add<SkinApplier>().RDKSkin = skin;
		for (int i = 0; i < 2; i++)
		{
			Host.Frame();
			// Exactly one skin entry is recorded per pass, and it carries the assigned skin's
			// name.
			Assert.Equal("RDK", Host.Drawn.Single(d => d.kind == "Skin").skin);
		}
	}
}
