/*
 * Exercises Radar, DeteccionRadar, AltitudeWarning and the camera scripts by building scenes from
 * bare GameObjects, stepping Host frames and checking drawn rectangles, transforms and audio
 * state. Helpers such as Add, Tex, Near, Target, Player, Manager and Drew come from the Play base
 * class or the statically imported TargetingTests. xUnit creates a fresh instance for every test
 * and disposes it afterwards, so each test also fails if Host logged any error while it ran.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static TargetingTests;

// Radar, the low altitude warning and the cameras; the screen is 1280x720.
public class CameraTests : Play, IDisposable
{
	public void Dispose() { Assert.Empty(Host.Errors); }

	/// <summary>
	/// Returns, in draw order, the rect of every recorded draw that used this texture, so a
	/// following Single() asserts that it was drawn exactly once.
	/// </summary>
	static Rect[] Rects(Texture t) { return Host.Drawn.Where(d => d.texture == t).Select(d => d.rect).ToArray(); }

	/// <summary>
	/// Packs x, y and width into a Vector3 for Near, so the blip height is never compared and the
	/// tolerance is whatever Near applies.
	/// </summary>
	static void Blip(Rect expected, Rect actual)
	{
		Near(new Vector3(expected.x, expected.y, expected.width), new Vector3(actual.x, actual.y, actual.width));
	}

	/// <summary>
	/// Places a target on the ground plane and gives it EnemyAI, so the radar can tell whether it
	/// is chasing.
	/// </summary>
	static void Foe(string tag, float x, float z) { Target(tag, x, 0, z).gameObject.AddComponent<EnemyAI>(); }

	[Fact]
	public void RadarDrawsPanelsAndBlipsByBearingAndTogglesTacticalView()
	{
		Transform player = new GameObject("Player") { tag = "Player" }.transform;
		var radar = Add<Radar>();
		radar.radarBG = radar.radarBG2 = Tex("bg");
		radar.radarBGTactical = Tex("tactical");
		radar.WeaponSelec = Tex("weapons");
		radar.blip = Tex("blip");
		radar.blip2 = Tex("blip2");
		radar.blipChasing = Tex("chasing");
		radar.blipChasing2 = Tex("chasing2");
		radar.TacticalCamera = Add<Camera>("Tactical");
		radar.TacticalCamera.enabled = false;
		radar.VoiceRockets = Add<AudioSource>("Rockets");
		radar.VoiceBombs = Add<AudioSource>("Bombs");
		radar.VoiceRockets.playOnAwake = radar.VoiceBombs.playOnAwake = false;
		radar.checkAIscript = true;
		// The radar scale is 0.01 pixel per world unit around (128, 592), the middle of the 256
		// panel in the bottom-left corner. The enemy 1000 ahead lands 10 up at y 582, the Enemy2
		// 500 to the right lands 5 over at x 133, and the one 13000 away gets no blip. The two
		// foes 30 away are near enough for EnemyAI to chase, so they use the chasing textures
		// (591.7 and 127.7).
		Foe("Enemy", 0, 1000);
		Foe("Enemy", 0, 13000);
		Foe("Enemy", 0, 30);
		Foe("Enemy2", 500, 0);
		Foe("Enemy2", -30, 0);
		Host.Frame();
		Assert.Equal(new Rect(0, 464, 256, 256), Rects(radar.radarBG).Single());
		Assert.Equal(new Rect(1024, 464, 256, 256), Rects(radar.WeaponSelec).Single());
		Blip(new Rect(128, 582, 20, 20), Rects(radar.blip).Single());
		Blip(new Rect(128, 591.7f, 20, 20), Rects(radar.blipChasing).Single());
		Blip(new Rect(133, 592, 20, 20), Rects(radar.blip2).Single());
		Blip(new Rect(127.7f, 592, 20, 20), Rects(radar.blipChasing2).Single());
		// With the player facing +x, the enemy at (0, 1000) is now 10 to the left (x 118) and the
		// Enemy2 at (500, 0) is 5 ahead (y 587).
		player.eulerAngles = new Vector3(0, 90, 0);
		Host.Frame();
		Blip(new Rect(118, 592, 20, 20), Rects(radar.blip).Single());
		Blip(new Rect(128, 587, 20, 20), Rects(radar.blip2).Single());

		// The tactical view doubles the panel to 512, anchored at the bottom (720 - 512 = 208),
		// and draws two plain blips 30 wide.
		Host.Press("m");
		Host.Frame();
		Host.Release("m");
		Assert.Equal(new Rect(0, 208, 512, 512), Rects(radar.radarBGTactical).Single());
		Assert.Equal(new[] { 30f, 30f }, Rects(radar.blip).Select(r => r.width));
		Assert.True(radar.TacticalCamera.enabled);
		Host.Press("m");
		Host.Frame();
		Host.Release("m");
		// Back in the normal view the plain blip is 15 wide, not the 20 of the first frames.
		Assert.Equal(new Rect(0, 464, 256, 256), Rects(radar.radarBG).Single());
		Assert.Equal(15, Rects(radar.blip).Single().width);
		Assert.False(radar.TacticalCamera.enabled);
		// With m still held, pressing c leaves the normal panel shown and the tactical camera off.
		Host.Press("m");
		Host.Frame();
		Host.Press("c");
		Host.Frame();
		Assert.Equal(new Rect(0, 464, 256, 256), Rects(radar.radarBG).Single());
		Assert.False(radar.TacticalCamera.enabled);

		// Keys 1 and 2 play the rocket and bomb voice sources, each only on its own key.
		Host.Press("1");
		Host.Frame();
		Assert.True(radar.VoiceRockets.isPlaying);
		Assert.False(radar.VoiceBombs.isPlaying);
		Host.Press("2");
		Host.Frame();
		Assert.True(radar.VoiceBombs.isPlaying);
	}

	[Fact]
	public void RadarPanelsGoToTheirChosenPlacesSizedFromScreenWidth()
	{
		// Panel sizes follow the screen width: the radar defaults to 20 percent (200 of 1000) and
		// sits flush in the top-right corner at x 1000 - 200. The custom weapon panel is 10
		// percent, 100 pixels, centred on (300, 200), which gives a top-left corner of (250, 150).
		Screen.width = 1000;
		Screen.height = 600;
		new GameObject("Player") { tag = "Player" };
		var radar = Add<Radar>();
		radar.radarBG2 = Tex("bg");
		radar.WeaponSelec = Tex("weapons");
		radar.radarLocation = radarLocationValues.topRight;
		radar.WeaponSelecLocation = WSLocationValues.custom;
		radar.mapCenterCustom2 = new Vector2(300, 200);
		radar.mapSizePercent2 = 10;
		Host.Frame();
		Assert.Equal(new Rect(800, 0, 200, 200), Rects(radar.radarBG2).Single());
		Assert.Equal(new Rect(250, 150, 100, 100), Rects(radar.WeaponSelec).Single());
	}

	[Fact]
	public void DeteccionRadarFollowsThePlayerAndTDestroysTheRadar()
	{
		// Pressing t destroys this separate object named Radar, while the object holding the
		// DeteccionRadar component stays.
		var radar = new GameObject("Radar");
		var d = Add<DeteccionRadar>();
		Transform player = new GameObject("Player") { tag = "Player" }.transform;
		Host.Frame();
		Assert.Same(player, d.target);
		Host.Press("t");
		Host.Frame();
		Assert.False(radar);
		Assert.True(d);
	}

	[Fact]
	public void LowAltitudeSoundsAndShowsRedWarningAtOrBelow100()
	{
		var w = Add<AltitudeWarning>();
		w.AudioAltitude = w.gameObject.AddComponent<AudioSource>();
		w.AudioAltitude.playOnAwake = false;
		// The warning fires at 100 but not at 100.5, so the bound is inclusive. The audio source
		// is switched by its enabled flag, not by stopping it.
		w.transform.position = new Vector3(0, 500, 0);
		Host.Frame();
		Assert.False(w.AudioAltitude.enabled);
		Assert.Null(Drew("LOW ALTITUDE"));
		w.transform.position = new Vector3(0, 100, 0);
		Host.Frame();
		Assert.True(w.AudioAltitude.enabled && w.AudioAltitude.isPlaying);
		Assert.Equal(Color.red, Drew("LOW ALTITUDE").color);
		w.transform.position = new Vector3(0, 100.5f, 0);
		Host.Frame();
		Assert.False(w.AudioAltitude.enabled);
		Assert.Null(Drew("LOW ALTITUDE"));
	}

	// ---- cameras ----

	[Fact]
	public void ChaseCameraEasesBehindLooksAtTheShiftedPointAndBumps()
	{
		new GameObject("Player") { tag = "Player" };
		var cam = Add<StormView_Camera>();
		cam.transform.position = new Vector3(0, 10, -30);
		// Each frame closes 20 percent of the remaining gap to the resting point (0, 2, -2): from
		// (0, 10, -30) the gap (0, 8, -28) shrinks to (0, 6.4, -22.4).
		Host.Frame();
		Near(new Vector3(0, 8.4f, -24.4f), cam.transform.position);
		Host.Run(3);
		Near(new Vector3(0, 2, -2), cam.transform.position);
		Near(new Vector3(0, -1, 1).normalized, cam.transform.forward);
		// Right and up swing the view to (8, -7, 2). Down alone tilts it up to (0, 3, 2).
		Host.Press("right");
		Host.Press("up");
		Host.Frame(0.01f); // pressed on a frame with no physics step
		Host.Run(3);
		Near(new Vector3(8, -7, 2).normalized, cam.transform.forward);
		Host.Release("right");
		Host.Release("up");
		Host.Frame();
		Host.Press("down");
		Host.Run(3);
		Near(new Vector3(0, 3, 2).normalized, cam.transform.forward);
		// A box 1.5 behind the player stands between the player and the camera, so the camera
		// settles closer, at (0, 1.2, -1).
		Add<BoxCollider>("Wall").transform.position = new Vector3(0, 0, -1.5f);
		Host.Run(3);
		Near(new Vector3(0, 1.2f, -1), cam.transform.position);
	}

	[Fact]
	public void EnemyCamFollowsTheArrowSystemsTargetFromBehindAndAboveDamped()
	{
		Player();
		// The enemy faces +x, so its behind-and-above point is (-10, 5, 1000).
		Target("Enemy", 0, 0, 1000).eulerAngles = new Vector3(0, 90, 0);
		Manager(typeof(ReticleManager));
		var arrow = new GameObject("ArrowSystyem");
		arrow.AddComponent<GUITexture>();
		arrow.AddComponent<ArrowSystem>();
		arrow.transform.parent = new GameObject("RocketAimingSystem").transform;
		var cam = Add<EnemyCamV2>();
		// On the first frame the camera is still at the origin. On the next it has covered almost
		// all of the 1000 along z but barely started on the offset. After five seconds it sits at
		// that offset and looks forward and down along (10, -5, 0).
		Host.Frame();
		Near(Vector3.zero, cam.transform.position);
		Host.Frame();
		Near(new Vector3(-0.941f, 0.2f, 990.044f), cam.transform.position);
		Host.Run(5);
		Near(new Vector3(-10, 5, 1000), cam.transform.position);
		Near(new Vector3(10, -5, 0).normalized, cam.transform.forward);
	}

	[Fact]
	public void CameraShakeJittersItsCameraWhileShakeLasts()
	{
		var cam = Add<Camera>("Camera");
		var s = Add<CameraShake>();
		s.cameras = cam;
		s.shake = 0.1f;
		Host.Frame();
		Vector3 p = cam.transform.localPosition;
		// One frame already moves the camera off its origin by a nonzero amount under 0.7. The
		// shake of 0.1 is used up within six 0.02 s frames, after which the position freezes and
		// shake reads 0.
		Assert.InRange(p.magnitude, 1e-4f, 0.7f);
		Host.Frame(0.02f, 5);
		Assert.NotEqual(p, cam.transform.localPosition);
		p = cam.transform.localPosition;
		Host.Frame();
		Assert.Equal(p, cam.transform.localPosition);
		Assert.Equal(0, s.shake);
	}

	[Fact]
	public void HoldingVNarrowsTheViewADegreeAFrameToZoomMinAndReleaseRestores()
	{
		var cam = Add<Camera>("Main Camera", "MainCamera");
		Add<ZoomScript>();
		Host.Press("v");
		// From 60, each frame with v held takes one degree off the field of view. The 51 frames
		// would reach 9, but the value stops at 16. Releasing v restores 60 in a single frame.
		Host.Frame();
		Assert.Equal(59, cam.fieldOfView);
		Host.Frame(0.02f, 50);
		Assert.Equal(16, cam.fieldOfView);
		Host.Release("v");
		Host.Frame();
		Assert.Equal(60, cam.fieldOfView);
	}

	[Fact]
	public void CameraFlyScriptFliesForwardAtSpeed()
	{
		var fly = Add<CameraFlyScript>();
		// At yaw 90 its forward is +x, and one second moves it 2 units.
		fly.transform.eulerAngles = new Vector3(0, 90, 0);
		Host.Run(1);
		Near(new Vector3(2, 0, 0), fly.transform.position);
	}
}
