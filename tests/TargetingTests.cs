/*
 * Checks the reticle managers, reticles, target arrows and aiming aids against a camera and Player
 * at the origin. Manager builds any of the three manager types through dynamic, with a reticle
 * prefab carrying three locker textures, and the theories run the same checks for each type with
 * the tag it tracks. Positions are read in viewport space, where x and y run 0 to 1 and z is the
 * distance, while lock boxes are read from the last drawn texture. Dispose asserts that no error
 * was logged.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Main camera and Player at the origin facing +z: at z 1000 the view spans x ±1026, y ±577.
public class TargetingTests : Play, IDisposable
{
	/// <summary>
	/// xUnit calls Dispose after every test, so an error logged anywhere in the test fails it.
	/// </summary>
	public void Dispose() { Assert.Empty(Host.Errors); }

	/// <summary>
	/// Named 1×1 textures that assertions tell apart by reference.
	/// </summary>
	internal static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }

	internal static void Near(Vector3 expected, Vector3 actual, float within = 0.01f)
	{
		// Compares by distance rather than per component, and puts both vectors in the message.
		Assert.True((expected - actual).magnitude < within, "expected " + expected + ", got " + actual);
	}

	internal static Transform Player()
	{
		// Tagged MainCamera so that Camera.main finds it. The Player transform is left at the
		// origin.
		Add<Camera>("Main Camera", "MainCamera");
		return new GameObject("Player") { tag = "Player" }.transform;
	}

	internal static Transform Target(string tag, float x, float y, float z)
	{
		var go = new GameObject(tag) { tag = tag };
		go.transform.position = new Vector3(x, y, z);
		return go.transform;
	}

	/// <summary>A reticle manager as the editor sets it: a reticle prefab and the parent for reticles.</summary>
	internal static dynamic Manager(Type type)
	{
		var pref = new GameObject("Reticle");
		pref.AddComponent<GUITexture>();
		var r = pref.AddComponent<Reticle>();
		r.NormalLocker = Tex("normal");
		r.TrackedLocker = Tex("tracked");
		// The reticle prefab needs a GUITexture and all three locker textures.
		r.LockedLocker = Tex("locked");
		// dynamic lets the three manager types, which share their field names, be set up alike.
		dynamic m = new GameObject(type.Name).AddComponent(type);
		m.ReticlePref = Host.Prefab(pref);
		m.ReticlesParent = new GameObject("Reticles");
		return m;
	}

	static Reticle[] Reticles(dynamic m)
	{
		// The manager's reticles are the copies under ReticlesParent.
		return ((Component[])m.ReticlesParent.GetComponentsInChildren(typeof(Reticle))).Cast<Reticle>().ToArray();
	}

	/// <summary>Runs frames until the reticle is Locked; gives how many it took.</summary>
	static int UntilLocked(dynamic r)
	{
		int frames = 0;
		while (r.getLockerState() != "Locked" && frames++ < 300) Host.Frame();
		return frames;
	}

	/// <summary>The animated point of the lock box, whose corner is drawn 30 px up and left of it.</summary>
	static Vector2 BoxPoint(Texture t)
	{
		// Uses the most recent drawing of that texture.
		Rect box = Host.Drawn.Last(d => d.texture == t).rect;
		return new Vector2(box.x + 30, box.y + 30);
	}

	[Theory]
	[InlineData(typeof(ReticleManager), "Enemy")]
	[InlineData(typeof(ReticleManagerAllied), "Allied")]
	[InlineData(typeof(AlledReticleManager), "Allied")]
	public void ManagerGivesReticlesLocksCyclesAndDropsTargets(Type type, string tag)
	{
		Player();
		Transform near = Target(tag, 600, 300, 1000), far = Target(tag, 300, 0, 2000);
		dynamic m = Manager(type);
		Host.Frame();
		Reticle[] r = Reticles(m);
		Reticle rn = r.Single(x => x.getParent() == near), rf = r.Single(x => x.getParent() == far);
		// The far target at (300, 0, 2000) lands at x = 0.5 + 300 / (2 × 2052) = 0.5731.
		Near(new Vector3(0.5731f, 0.5f, 2000), rf.transform.position);
		Texture2D mark = Tex("mark");
		m.SetGuiTexture(far, mark);
		Assert.Same(mark, rf.guiTexture.texture);
		// The nearer target gets the lock in state ONLocked, but getTargetTransform stays null
		// until Locked.
		Assert.Same(rn, m.target);
		Assert.Equal("ONLocked", rn.getLockerState());
		Assert.Null((Transform)m.getTargetTransform());
		// The lock box starts at the centre of a 1280×720 screen.
		Assert.InRange(Vector2.Distance(BoxPoint(rn.LockedLocker), new Vector2(640, 360)), 0, 5);
		Assert.InRange(UntilLocked(rn), 10, 300);
		// Once Locked, the box sits over the near target: 0.7923 × 1280 = 1014.1 across, and 720 −
		// 0.7598 × 720 = 172.9 down.
		Assert.InRange(Vector2.Distance(BoxPoint(rn.LockedLocker), new Vector2(1014.1f, 172.9f)), 0, 20);
		Assert.Same(near, (Transform)m.getTargetTransform());

		near.position = new Vector3(0, 0, -500);
		Host.Frame();
		Assert.Equal("Tracked", rn.getLockerState());
		Assert.Null((Transform)m.getTargetTransform());
		// Moved behind the player, the target drops to Tracked, and its reticle keeps its last
		// on-screen point.
		Near(new Vector3(0.7923f, 0.7598f, 1000), rn.transform.position);

		Host.Press("tab");
		Host.Frame();
		Host.Release("tab");
		Assert.Same(rf, m.target);
		Assert.Equal("Normal", rn.getLockerState());
		// Tab moves the lock to the far reticle and resets the near one to Normal.
		Assert.Equal("ONLocked", rf.getLockerState());
		near.position = new Vector3(0, 0, 1000);
		Host.Press("d");
		Host.Frame();
		Reticle t = m.target;
		// With near in front again, d picks the nearer target only for ReticleManager, and the
		// allied managers keep the far one.
		Assert.Same(type == typeof(ReticleManager) ? rn : rf, t);

		UnityEngine.Object.Destroy(t.getParent().gameObject); // the target's enemy is shot down
		Host.Frame(0.02f, 2);
		Assert.Equal("Tracked", t.getLockerState());
		// Two frames later, that reticle reads Tracked and is no longer under the parent, leaving
		// the other.
		Assert.Same(t == rn ? rf : rn, Assert.Single((Reticle[])Reticles(m)));
		m.enabled = false;
		Host.Frame();
		// Disabling the manager removes every reticle by the next frame.
		Assert.Empty((Reticle[])Reticles(m));
	}

	[Theory]
	[InlineData(typeof(ReticleManager), "Enemy")]
	[InlineData(typeof(ReticleManagerAllied), "Allied")]
	[InlineData(typeof(AlledReticleManager), "Allied")]
	public void NearestOnScreenIsTrackedAndLocksOnlyUnderMinTargetDistance(Type type, string tag)
	{
		Player();
		// This target is behind the player and the next is off screen, since 3000 is beyond the
		// ±1026 span at z 1000. Both are skipped.
		Target(tag, 0, 0, -100);
		Target(tag, 3000, 0, 1000);
		Transform a = Target(tag, 0, 0, 4000), b = Target(tag, 100, 0, 6000);
		Target(tag, -100, 0, 8000);
		dynamic m = Manager(type);
		Host.Frame(0.02f, 3);
		Reticle t = m.target;
		Assert.Same(a, t.getParent());
		// The nearest on-screen target, a at 4000, is tracked but not locked.
		Assert.Equal("Tracked", t.getLockerState());
		a.position = new Vector3(0, 0, 3990);
		Host.Frame();
		// At 3990 it locks, so the lock distance lies between 3990 and 4000.
		Assert.Same(a, (Transform)m.getTargetTransform());
		Host.Press("tab");
		Host.Frame();
		Assert.Same(b, ((Reticle)m.target).getParent());
		// Tab moves on to b at 6000, which stays Tracked.
		Assert.Equal("Tracked", ((Reticle)m.target).getLockerState());
	}

	[Theory]
	[InlineData(typeof(LockReticle), 40)]
	[InlineData(typeof(Reticle), 30)]
	public void LockReticleFollowsFliesToLockAndRemovesItself(Type type, float height)
	{
		Player();
		Transform enemy = Target("Enemy", 600, 300, 1000);
		dynamic r = new GameObject(type.Name).AddComponent(type);
		r.gameObject.AddComponent<GUITexture>();
		r.LockedLocker = Tex("locked");
		r.setParent(enemy);
		Host.Frame();
		// At (600, 300, 1000) the viewport point is 0.5 + 600 / 2052 = 0.7923 across and 0.5 + 300
		// / 1154.7 = 0.7598 up.
		Near(new Vector3(0.7923f, 0.7598f, 1000), r.transform.position);
		r.SetLocker("Locked");
		Host.Frame();
		Assert.Equal("ONLocked", r.getLockerState());
		// A Locked request goes first to ONLocked, and the drawn box is 40 px tall for LockReticle
		// and 30 px for Reticle.
		Assert.Equal(height, Host.Drawn.Single(d => d.texture == r.LockedLocker).rect.height);
		Assert.InRange(UntilLocked(r), 10, 300);
		Assert.InRange(Vector2.Distance(BoxPoint(r.LockedLocker), new Vector2(1014.1f, 172.9f)), 0, 20);
		// At Locked, the GUITexture shows the locked texture.
		Assert.Same(r.LockedLocker, r.guiTexture.texture);
		r.SetLocker("Normal");
		// Setting Normal then Locked restarts the animation, and the enemy is destroyed while it
		// runs.
		r.SetLocker("Locked");
		UnityEngine.Object.Destroy(enemy.gameObject); // shot down while the lock animation runs
		Host.Frame(0.02f, 2);
		Assert.DoesNotContain(Host.Drawn, d => d.texture == r.LockedLocker);
		// Within two frames the box is no longer drawn and the reticle has destroyed itself.
		Assert.False(r);
	}

	// ---- target arrows ----

	static Vector3 View(float x, float y) { return new Vector3((x - 0.5f) * 2052.8f, (y - 0.5f) * 1154.7f, 1000); }

	/// <summary>An Enemy and an Allied at the screen centre, both managers, and the three arrows clamped to the screen.</summary>
	static Component[] ArrowScene(out Transform[] targets)
	{
		Player();
		targets = new[] { Target("Enemy", 0, 0, 1000), Target("Allied", 0, 0, 1000) };
		Manager(typeof(ReticleManager));
		// Both managers are built so that each arrow type finds a target of its side.
		Manager(typeof(ReticleManagerAllied));
		return new[] { typeof(ArrowSystem), typeof(ArrowSystem33), typeof(AlliedArrowSystem) }.Select(type =>
		{
			var go = new GameObject(type.Name);
			go.AddComponent<GUITexture>();
			dynamic a = go.AddComponent(type);
			a.clampToScreen = true;
			a.None = Tex("none");
			// Judging by the cases checked, index 0 points up and the indices run clockwise: 2 is
			// right, 4 is down and 6 is left.
			a.Arrows = Enumerable.Range(0, 8).Select(i => Tex("arrow" + i)).ToArray();
			return (Component)a;
		}).ToArray();
	}

	static void Move(Transform[] targets, Vector3 to)
	{
		foreach (Transform t in targets) t.position = to;
	}

	[Fact]
	public void ArrowsSitOnTheLockedTargetPointOffScreenAndHideWithoutOne()
	{
		Component[] arrows = ArrowScene(out Transform[] targets);
		Host.Frame();
		// On the first frame there is no lock yet, and each arrow is parked at (−1, −1, 0),
		// outside the viewport.
		foreach (Component a in arrows) Near(new Vector3(-1, -1, 0), a.transform.position);
		Host.Frame();
		// One frame later, every arrow sits on the centred target.
		foreach (Component a in arrows) Near(new Vector3(0.5f, 0.5009f, 1000), a.transform.position);
		Move(targets, View(-0.2f, 0.5f));
		Host.Frame();
		foreach (dynamic a in arrows)
		{
			Assert.Same(a.Arrows[6], a.guiTexture.texture);
			// Off the left edge, the arrow takes index 6 and x is clamped to 0.05.
			Near(new Vector3(0.05f, 0.5009f, 1000), a.transform.position);
		}
		Move(targets, View(0.5f, 0.5f));
		Host.Frame();
		// Back at the centre, the arrows leave the screen at once and show None a frame later.
		foreach (Component a in arrows) Near(new Vector3(-1, -1, 0), a.transform.position);
		Host.Frame();
		foreach (dynamic a in arrows) Assert.Same(a.None, a.guiTexture.texture);
	}

	[Fact]
	public void EdgeArrowIsChosenBySideWithTopAndBottomWinningCorners()
	{
		Component[] arrows = ArrowScene(out Transform[] targets);
		Host.Frame(0.02f, 2);
		// Each case is a viewport point and the arrow index expected. For example, (1.2, 0.8)
		// gives 1 and (−0.2, 1.3) gives 7.
		var cases = new[] { (1.2f, 0.8f, 1), (1.2f, 0.5f, 2), (1.2f, 0.2f, 3), (-0.2f, 0.8f, 7), (-0.2f, 0.2f, 5),
			(0.5f, 1.2f, 0), (0.9f, 1.2f, 1), (0.1f, 1.2f, 7), (0.5f, -0.2f, 4), (0.9f, -0.2f, 3), (0.1f, -0.2f, 5),
			(-0.2f, 1.3f, 7), (1.2f, -0.2f, 3) };
		foreach (var (x, y, arrow) in cases)
		{
			Move(targets, View(x, y));
			Host.Frame();
			foreach (dynamic a in arrows) Assert.True(a.Arrows[arrow] == a.guiTexture.texture, a.GetType().Name + " at " + x + "," + y);
			Move(targets, View(0.5f, 0.5f));
			// Two frames at the centre before each case so it starts from a fresh lock.
			Host.Frame(0.02f, 2);
		}
	}

	// ---- aiming aids ----

	[Fact]
	public void CrosshairSitsOnTheLastNearEnemyInFrontSmallerWhenFarther()
	{
		Transform player = Player();
		var c = player.gameObject.AddComponent<Crosshair>();
		c.crosshair = Add<GUITexture>("Crosshair");
		Transform first = Target("Enemy", 200, 0, 1000);
		Transform last = Target("Enemy", 0, 0, 1500);
		Host.Frame();
		Near(new Vector3(0.5f, 0.5f, 1500), c.crosshair.transform.position);
		// The crosshair sits on the enemy listed last, at z 1500, with scale 0.05.
		Near(new Vector3(0.05f, 0.05f, 0), c.crosshair.transform.localScale, 1e-4f);
		last.position = new Vector3(0, 0, 1900);
		Host.Frame();
		// At 1900 the scale shrinks to 0.01.
		Near(new Vector3(0.01f, 0.01f, 0), c.crosshair.transform.localScale, 1e-4f);
		last.position = new Vector3(0, 0, -1500);
		Host.Frame();
		Assert.Same(last.gameObject, c.GetTarget());
		// Once that enemy is behind the player, the crosshair keeps both the target and its last
		// position.
		Near(new Vector3(0.5f, 0.5f, 1900), c.crosshair.transform.position);
		last.position = new Vector3(0, 0, 1500);
		Target("Enemy", 0, 0, 5000); // listed last but out of reach: the size still follows the target
		Host.Frame();
		Assert.Same(last.gameObject, c.GetTarget());
		Near(new Vector3(0.05f, 0.05f, 0), c.crosshair.transform.localScale, 1e-4f);
		first.position = last.position = new Vector3(0, 0, 2500); // the kept target flies out of reach
		Host.Frame();
		// The scale drops to zero.
		Near(Vector3.zero, c.crosshair.transform.localScale, 1e-4f);
	}

	[Fact]
	public void MiraEasesTowardAPointFarAheadAndGoesWithThePlayer()
	{
		Transform player = Player();
		player.position = new Vector3(100, 0, 0);
		var mira = Add<Mira>();
		mira.gTexture = new GameObject("Marker");
		Host.Frame();
		// The marker heads for a point 360 ahead and reaches x 10 of the player's 100 after one
		// frame.
		Near(new Vector3(10, 0, 360), mira.gTexture.transform.position);
		// The script's own transform holds the marker's viewport point: 0.5 + 10 / (2 × 369.4) =
		// 0.5135 at depth 360.
		Near(new Vector3(0.5135f, 0.5f, 360), mira.transform.position, 1e-3f);
		UnityEngine.Object.Destroy(player.gameObject);
		Host.Frame(0.02f, 2);
		// With the player destroyed, the script's object is gone within two frames.
		Assert.False(mira);
	}

	[Fact]
	public void BombSightMarksTheGroundOnItsLayerOrShowsTheArrow()
	{
		Transform player = Player();
		player.position = new Vector3(0, 650, 0);
		new GameObject("Sight") { tag = "Mira2" }.transform.position = player.position;
		var ground = Add<BoxCollider>("Ground");
		ground.size = new Vector3(10000, 10, 10000);
		ground.transform.position = new Vector3(0, -5, 0);
		ground.gameObject.layer = 8;
		var cloud = Add<BoxCollider>("Cloud");
		cloud.size = Vector3.one * 20;
		// The cloud is on the default layer, between the player and the ground.
		cloud.transform.position = new Vector3(0, 322, -670);
		var b = Add<BombAimingSystem>();
		var line = b.gameObject.AddComponent<LineRenderer>();
		b.layerMask = 1 << 8;
		b.Sphere = new GameObject("Sphere");
		b.info = Add<GUIText>("Info").gameObject;
		b.Arrow = Add<GUITexture>("Arrow").gameObject;
		Host.Frame();
		// The sight's line ends on the ground, 44.5 ahead.
		Near(new Vector3(0, 0, 44.5f), line.positions[1], 0.1f);
		Assert.True(b.Sphere.active);
		// bombTarget is 20 above that point, and the sphere is placed there.
		Near(new Vector3(0, 20, 44.5f), b.bombTarget, 0.1f);
		Assert.Equal(b.bombTarget, b.Sphere.transform.position);
		// The info text parses to exactly 1584.
		Assert.Equal(1584, float.Parse(b.info.guiText.text), 0);
		Assert.False(b.Arrow.guiTexture.enabled);

		// With the ground on layer 9, nothing matches the mask.
		ground.gameObject.layer = 9;
		Host.Frame();
		// The line ends 400 ahead at the player's height, the sphere hides, the target resets to
		// zero, the text empties and the arrow shows.
		Near(new Vector3(0, 650, 400), line.positions[1]);
		Assert.False(b.Sphere.active);
		Assert.Equal(Vector3.zero, b.bombTarget);
		Assert.Equal("", b.info.guiText.text);
		Assert.True(b.Arrow.guiTexture.enabled);
	}
}
