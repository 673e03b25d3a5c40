/*
 * Tests the aircraft and ground weapon scripts by building small scenes in code, driving key input
 * through Host, and checking ammo counters, spawned projectiles, model visibility, sounds and
 * particle emitters. The helpers at the top build those scenes. Shell makes a tagged projectile
 * without gravity and registers it as a prefab, so Shots can count every copy a weapon spawns by
 * its tag. Jet puts a cannon and a bomb launcher under one weapons root, and Gun places a machine
 * gun facing a separate target. Most tests call Host.Frame once before any input; the first test
 * checks that only the cannon is active after that frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests : Play
{
	static GameObject Child(string name, Component parent, float x = 0)
	{
		var g = new GameObject(name);
		g.transform.parent = parent.transform;
		// The position is set after parenting, so x is an offset along the parent's local x axis.
		// The bomb drop points use it to sit 2 units left and right of the launcher.
		g.transform.localPosition = new Vector3(x, 0, 0);
		return g;
	}

	static Rigidbody Shell(string tag)
	{
		// Shots searches for this tag, which keeps bullets, bombs, shells and rounds apart even
		// when one scene spawns several kinds.
		var g = new GameObject(tag) { tag = tag };
		var r = g.AddComponent<Rigidbody>();
		// Without gravity a shot keeps the velocity it was fired with, so tests can compare that
		// velocity with a weapon's initial speed.
		r.useGravity = false;
		g.AddComponent<SphereCollider>();
		Host.Prefab(g);
		return r;
	}

	static GameObject[] Shots(string tag) { return GameObject.FindGameObjectsWithTag(tag); }

	static AudioSource Sound(Component c)
	{
		var s = c.gameObject.AddComponent<AudioSource>();
		s.playOnAwake = false;
		return s;
	}

	/// <summary>
	/// The key is held for exactly one Host.Frame and then released, so each Tap counts as one
	/// separate press.
	/// </summary>
	static void Tap(string key)
	{
		Host.Press(key);
		Host.Frame();
		Host.Release(key);
	}

	/// <summary>An aircraft: weapons script and bomb reload timers on the root, cannon and bomb launcher as its children.</summary>
	static PlayerWeapons_SP Jet(out AmmoCannon cannon, out BombsLauncher_SP bombs)
	{
		// The box gives the jet a body of 10 by 2 by 10 around the cannon, which sits at the jet's
		// origin. bombs.Acollider points at this collider.
		var jet = Add<PlayerWeapons_SP>("Jet");
		jet.gameObject.AddComponent<BoxCollider>().size = new Vector3(10, 2, 10);
		var left = jet.gameObject.AddComponent<BombLeftShootTime>();
		var right = jet.gameObject.AddComponent<BombRightShootTime>();
		cannon = Child("Cannon", jet).AddComponent<AmmoCannon>();
		cannon.projectile = Shell("Bullet");
		bombs = Child("Bombs", jet).AddComponent<BombsLauncher_SP>();
		bombs.projectile = Shell("Bomb");
		bombs.Acollider = jet.collider;
		bombs.BombtLeft = Child("L", bombs, -2);
		bombs.BombtRight = Child("R", bombs, 2);
		// The visible bomb models hang under the left and right drop points, and the two reload
		// timers on the root show and hide them.
		left.BombLeft = Child("LeftBomb", bombs.BombtLeft.transform);
		right.BombRight = Child("RightBomb", bombs.BombtRight.transform);
		return jet;
	}

	[Fact]
	public void KeysOneAndTwoKeepOnlyThatWeaponAndSpaceFiresOnlyIt()
	{
		// Tapping 2 deactivates the cannon, and one space drop leaves ammoCount2 at 9 while the
		// cannon keeps 200. Tapping 1 brings the cannon back, and the next space costs one bullet
		// (199) while the bombs stay at 9.
		Jet(out var cannon, out var bombs);
		Host.Frame();
		Assert.True(cannon.gameObject.active);
		Assert.False(bombs.gameObject.active);
		Tap("2");
		Tap("space");
		Assert.False(cannon.gameObject.active);
		Assert.Equal(9, bombs.ammoCount2);
		Assert.Equal(200, cannon.ammoCount);
		Tap("1");
		Tap("space");
		Assert.Equal(199, cannon.ammoCount);
		Assert.Equal(9, bombs.ammoCount2);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PlayerWeaponsSwitchesOneToFourAndFiresWhileFire1HeldOnlyOnItsOwnView()
	{
		var weapons = Add<PlayerWeapons>();
		var view = weapons.gameObject.AddComponent<NetworkView>();
		var bullet = Shell("Bullet");
		// The four guns share one bullet prefab. A reloadTime of 0 lets the selected gun fire on
		// every frame the trigger is held.
		var guns = new AmmoCannon[4];
		for (int i = 0; i < 4; i++)
		{
			guns[i] = Child("Gun" + i, weapons).AddComponent<AmmoCannon>();
			guns[i].projectile = bullet;
			guns[i].reloadTime = 0;
		}
		Host.Frame();
		Tap("4");
		Tap("3");
		// Gun 3 (index 2) is selected last and fires on each of the three held frames, ending at
		// 197. Once view.isMine is false, tapping 1 changes nothing, so gun 3 stays the only
		// active one.
		Host.Press("left ctrl");
		Host.Frame(0.02f, 3);
		view.isMine = false;
		Tap("1");
		Assert.Equal(new[] { 200, 200, 197, 200 }, guns.Select(g => g.ammoCount));
		Assert.Equal(new[] { false, false, true, false }, guns.Select(g => g.gameObject.active));
	}

	[Fact]
	public void AmmoCannonShootsForwardPastItsOwnJetOncePerReloadWhileAmmoLasts()
	{
		var jet = Jet(out var cannon, out _);
		var hull = jet.gameObject.AddComponent<DamageReceiver_SP>();
		// Turning the jet 90 degrees about y points its forward along +x. A bullet fired forward
		// at initialSpeed 100 therefore shows a velocity.x of 100.
		jet.transform.rotation = Quaternion.Euler(0, 90, 0);
		cannon.initialSpeed = 100;
		cannon.reloadTime = 0.1f;
		cannon.ammoCount = 2;
		Host.Frame();
		// With reloadTime 0.1 and two rounds, the first tap fires and the second falls inside the
		// reload and is ignored. The tap after 0.1 s fires the last round, and the final tap finds
		// no ammo. That leaves 2 bullets and the label "Bullets Left: 0".
		Tap("space");
		Tap("space");
		Host.Run(0.1f);
		Tap("space");
		Host.Run(0.2f);
		Tap("space");
		var shots = Shots("Bullet");
		Assert.Equal(2, shots.Length);
		Assert.Equal(100, ((Rigidbody)shots[0].GetComponent(typeof(Rigidbody))).velocity.x, 2);
		// hitPoints stays at 100 even though every bullet starts inside the jet's own box
		// collider.
		Assert.Equal(100, hull.hitPoints);
		Assert.NotNull(Drew("Bullets Left: 0"));
	}

	[Fact]
	public void BombsDropLeftThenRightEachOnItsOwnReloadAndTheAimFollowsTheLauncher()
	{
		// The launcher finds the aim object by this tag and keeps it hidden unless weapon 2 is
		// selected.
		var aim = new GameObject("Aim") { tag = "BombAmingSystem" };
		var jet = Jet(out _, out var bombs);
		var left = (BombLeftShootTime)jet.GetComponent(typeof(BombLeftShootTime));
		var right = (BombRightShootTime)jet.GetComponent(typeof(BombRightShootTime));
		right.reloadTime = 2;
		Host.Frame();
		Assert.False(aim.active);
		Tap("2");
		Assert.True(aim.active);
		// The second tap falls inside the reload, so only one bomb drops. After that drop both
		// bomb models stay hidden until Host.Run(1) has passed.
		Tap("space");
		Tap("space");
		Assert.Single(Shots("Bomb"));
		Assert.False(left.BombLeft.active || right.BombRight.active);
		Host.Run(1);
		Assert.True(left.BombLeft.active && right.BombRight.active);
		// Drops alternate sides. The first bomb fell left at x -2 and took ammoCount2 to 9. These
		// three taps add only two bombs: one right at 2, taking ammoCount to 9, and one left at
		// -2, taking ammoCount2 to 8.
		Tap("space");
		Tap("space");
		Tap("space");
		Assert.Equal(new[] { -2f, 2, -2 }, Shots("Bomb").Select(g => (float)System.Math.Round(g.transform.position.x)));
		Assert.Equal(new[] { 9, 8 }, new[] { bombs.ammoCount, bombs.ammoCount2 });
		Assert.NotNull(Drew("Bombs Left: 9"));
		Assert.False(left.BombLeft.active || right.BombRight.active);
		Host.Run(1);
		// Right's reloadTime of 2 keeps its model hidden after the left one is back. The tap here
		// adds no bomb, so the launcher waits for the right side rather than dropping from the
		// ready left one. A second later the right drop takes ammoCount to 8.
		Assert.True(left.BombLeft.active);
		Assert.False(right.BombRight.active);
		Tap("space");
		Assert.Equal(3, Shots("Bomb").Length);
		Host.Run(1);
		Assert.True(right.BombRight.active);
		Tap("space");
		Assert.Equal(new[] { 8, 8 }, new[] { bombs.ammoCount, bombs.ammoCount2 });
		Tap("1");
		Assert.False(aim.active);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void RocketModelsHideWhileTheirSideReloads()
	{
		var left = Add<RocketLeftShootTime>();
		left.RocketLeft = new GameObject("RocketL");
		var right = Add<RocketRightShootTime>();
		right.RocketRight = new GameObject("RocketR");
		right.reloadTime = 2;
		Host.Frame();
		Assert.True(left.RocketLeft.active);
		// Calling setTime with the current time starts both reloads. Half a second later both
		// models are hidden, and by 1.5 s the left one is back. The right one, with reloadTime 2,
		// returns only by 2.5 s.
		left.setTime(Time.time);
		right.setTime(Time.time);
		Host.Run(0.5f);
		Assert.False(left.RocketLeft.active || right.RocketRight.active);
		Host.Run(1);
		Assert.True(left.RocketLeft.active);
		Assert.False(right.RocketRight.active);
		Host.Run(1);
		Assert.True(right.RocketRight.active);
	}

	/// <summary>A machine gun at the origin facing a target whose hull, 50 ahead, is a child of its damage receiver.</summary>
	static MachineGun Gun(Component parent, out DamageReceiver_AI_SP target, out Rigidbody hull)
	{
		// With a null parent the gun is a root object at the origin; otherwise it sits at its
		// parent's origin.
		var gun = (parent ? Child("Gun", parent) : new GameObject("Gun")).AddComponent<MachineGun>();
		gun.fireRate = 0.03f;
		gun.bulletsPerClip = 4;
		gun.clips = 1;
		gun.hitParticles = new GameObject("Sparks").AddComponent<ParticleEmitter>();
		target = Add<DamageReceiver_AI_SP>("Target");
		var g = Child("Hull", target);
		// The hull's box is 1 deep, so its near face is at z 49.5, which is where the sparks are
		// expected.
		g.transform.position = new Vector3(0, 0, 50);
		g.AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);
		hull = g.AddComponent<Rigidbody>();
		hull.useGravity = false;
		return gun;
	}

	[Fact]
	public void MachineGunShootsAtFireRateWithSpreadPushingSparkingAndDamagingTheHitParent()
	{
		var gun = Gun(null, out var target, out var hull);
		Host.Frame();
		Host.Press("left shift");
		// One 0.1 s frame with the trigger held empties the 4-round clip: four sparks, and
		// hitPoints ends at 80. Spread keeps the spark off the exact centre line, but the sum of
		// its x and y offsets stays within 0.6.
		Host.Frame(0.1f);
		Assert.Equal(80, target.hitPoints);
		Assert.Equal(4, gun.hitParticles.particleCount);
		Vector3 spark = gun.hitParticles.transform.position;
		Assert.Equal(49.5f, spark.z, 3);
		Assert.InRange(Mathf.Abs(spark.x) + Mathf.Abs(spark.y), 1e-4f, 0.6f);
		// The push on the hull shows up in its velocity only after one more frame.
		Host.Frame();
		Assert.True(hull.velocity.z > 0);
	}

	[Fact]
	public void MachineGunRefillsAClipAfterReloadTimeOnlyWhileClipsRemain()
	{
		var gun = Gun(null, out var target, out _);
		Host.Frame();
		Host.Press("left shift");
		// The first 0.4 s spends the clip, leaving 80. The single spare clip refills after the
		// reload and is spent within the next 0.4 s, leaving 60. With no clips left, another
		// second adds no damage and GetBulletsLeft returns 0.
		Host.Run(0.4f);
		Assert.Equal(80, target.hitPoints);
		Host.Run(0.4f);
		Assert.Equal(60, target.hitPoints);
		Host.Run(1);
		Assert.Equal(60, target.hitPoints);
		Assert.Equal(0, gun.GetBulletsLeft());
	}

	[Fact]
	public void GatlingGunFiresTheMachineGunUnderItAndPlaysItsSounds()
	{
		var gatling = Add<GatlingGun>();
		AudioSource a = gatling.GatlingA = Sound(gatling), b = gatling.GatlingB = Sound(gatling), c = gatling.GatlingC = Sound(gatling);
		var gun = Gun(gatling, out var target, out _);
		Host.Frame();
		// The target still takes damage with the MachineGun disabled, which shows the GatlingGun
		// parent drives its shots.
		gun.enabled = false;
		Host.Press("left shift");
		Host.Frame();
		Assert.True(target.hitPoints < 100);
		// While firing, GatlingA and GatlingC play and GatlingB does not. After release GatlingB
		// plays and GatlingA stops, even on a frame without a physics step.
		Assert.True(a.isPlaying && c.isPlaying && !b.isPlaying);
		Host.Release("left shift");
		Host.Frame(0.01f); // a frame with no physics step
		Assert.True(b.isPlaying && !a.isPlaying);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CannonFireShootsEveryStepAndMinigunAtFireRateWithParticlesAndSounds()
	{
		var cannon = Add<CannonFire>();
		cannon.projectile = Shell("Shell");
		cannon.GatlingA = Sound(cannon);
		cannon.GatlingB = Sound(cannon);
		cannon.GatlingC = Sound(cannon);
		cannon.FireParticles = cannon.gameObject.AddComponent<ParticleEmitter>();
		cannon.FireParticles.emit = false;
		var mini = Add<MinigunShooter>();
		mini.projectile = Shell("Round");
		mini.fireRate = 0.065f;
		mini.GatlingB = Sound(mini);
		mini.FireParticles = mini.gameObject.AddComponent<ParticleEmitter>();
		mini.FireParticles.emit = false;
		Host.Frame();
		Host.Press("left shift");
		Host.Run(0.12f);
		// Six shells in 0.12 s is one per 0.02 s step. Over the same time the minigun, limited to
		// one round per 0.065 s, has fired 3. The shells travel along +z at 500.
		Assert.Equal(6, Shots("Shell").Length);
		Assert.Equal(3, Shots("Round").Length);
		Assert.Equal(500, ((Rigidbody)Shots("Shell")[0].GetComponent(typeof(Rigidbody))).velocity.z, 2);
		Assert.True(cannon.GatlingA.isPlaying && cannon.GatlingB.isPlaying && cannon.FireParticles.emit);
		Assert.True(mini.GatlingB.isPlaying && mini.FireParticles.emit);
		Host.Release("left shift");
		Host.Frame(0.01f, 2); // released on a frame with no physics step
		// After release the cannon plays GatlingC, and both weapons stop GatlingB and turn off
		// their emitters.
		Assert.True(cannon.GatlingC.isPlaying);
		Assert.False(cannon.GatlingB.isPlaying || cannon.FireParticles.emit || mini.GatlingB.isPlaying || mini.FireParticles.emit);
	}
}
