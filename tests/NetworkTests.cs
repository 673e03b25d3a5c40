/*
 * Checks the multiplayer weapon, damage and bomb scripts against the host's network, whose Sent
 * list records each remote call as its name, target group and arguments. Networked gives an object
 * a NetworkView and a 4-unit box collider so it can be hit. Child places a component at its
 * owner's origin. Bomber sets up a player facing down over a wide ground box, with a bomb prefab.
 * Target adds a damage receiver plus a mission manager holding one flag, kept in the mission field
 * for later checks.
 */
using UnityEngine;
using Xunit;

public class NetworkTests : Play
{
	static T Child<T>(Component parent, string name) where T : Component
	{
		var c = Add<T>(name);
		c.transform.parent = parent.transform;
		// A zero local position puts the child at its parent's origin, so its shots start from the
		// player's point.
		c.transform.localPosition = Vector3.zero;
		return c;
	}

	static T Networked<T>(string name, Vector3 at) where T : Component
	{
		var c = Add<T>(name);
		c.gameObject.AddComponent<NetworkView>();
		c.gameObject.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
		c.transform.position = at;
		return c;
	}

	/// <summary>A player flying at the given point and facing down, with its bombs as weapon 0.</summary>
	static BombsLauncher Bomber(float y)
	{
		var player = Networked<PlayerWeapons_MP>("Player", new Vector3(0, y, 0));
		var launcher = Child<BombsLauncher>(player, "Bombs");
		// A 90° turn about x points the player's forward straight down at the ground.
		player.transform.rotation = Quaternion.Euler(90, 0, 0);
		launcher.initialSpeed = 50;
		var bomb = Add<Rigidbody>("Bomb");
		bomb.gameObject.AddComponent<SphereCollider>();
		bomb.gameObject.AddComponent<Bombs>().explosion = Host.Prefab(new GameObject("Boom"));
		launcher.projectile = bomb;
		Host.Prefab(bomb.gameObject);
		var ground = Add<BoxCollider>("Ground");
		// The ground is wide enough to lie under every drop made here.
		ground.size = new Vector3(1000, 1, 1000);
		return launcher;
	}

	/// <summary>
	/// Set by Target, so a test can check that the flag cleared.
	/// </summary>
	MissionManager mission;

	DamageReceiver_MP Target(Vector3 at)
	{
		mission = Add<MissionManager>();
		mission.Missions = new GameObject[0];
		// One flag is set so that a destroyed target can be seen clearing it.
		mission.ObejctiveFlags = 1;
		var target = Networked<DamageReceiver_MP>("Target", at);
		target.Reticle = new GameObject("Reticle");
		target.Origin = new GameObject("Origin");
		return target;
	}

	[Fact]
	public void OwnerSelectsAndFiresTheActiveWeaponOnEveryPeer()
	{
		var player = Networked<PlayerWeapons_MP>("Player", Vector3.zero);
		var gun = Child<MachineGun>(player, "Gun");
		var bombs = Child<BombsLauncher>(player, "Bombs");
		// With no reload delay, a bomb can fire on every frame the key is held.
		bombs.reloadTime = 0;
		bombs.projectile = Host.Prefab(new GameObject("Bomb")).AddComponent<Rigidbody>();
		Host.Frame();
		Assert.True(gun.gameObject.active);
		// Weapon 0, the gun, starts active.
		Assert.False(bombs.gameObject.active);
		Host.Press("2");
		Host.Frame(0.01f); // a frame with no physics step
		Host.Release("2");
		// Key 2 selects weapon 1 and sends setCurrentWeapon to All.
		Assert.Equal(1, player.currentWeapon);
		Assert.False(gun.gameObject.active);
		Assert.True(bombs.gameObject.active);
		Host.Press("space");
		Host.Frame(0.02f, 3);
		Assert.Equal(17, bombs.ammoCount);
		Assert.Equal(2000, gun.GetBulletsLeft());
		// Three frames with space drop three bombs, taking ammo to 17 while the gun's 2000 bullets
		// stay untouched. Each drop is sent as one FireWeapon to All.
		Assert.Equal(new[] { "setCurrentWeapon All 1", "FireWeapon All", "FireWeapon All", "FireWeapon All" }, Host.Sent);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CopiesThatAreNotTheOwnerTakeTheServersWeaponAndIgnoreKeys()
	{
		var mp = Networked<PlayerWeapons_MP>("Remote", Vector3.zero);
		var ai = Networked<PlayerWeapons_AI>("Wingman", Vector3.zero);
		foreach (Component p in new Component[] { mp, ai })
		{
			// Marks both copies as owned by another peer.
			p.networkView.isMine = false;
			new GameObject("A").transform.parent = p.transform;
			new GameObject("B").transform.parent = p.transform;
		}
		// The remote copy holds weapon 1 and the AI copy holds 0.
		mp.currentWeapon = 1;
		Network.isServer = true;
		Host.Frame();
		// As server, each copy asks the server through callCurrentWeapon, and the answer goes to
		// Others with that copy's weapon.
		Assert.Equal(new[] { "callCurrentWeapon Server", "setCurrentWeapon Others 1", "callCurrentWeapon Server", "setCurrentWeapon Others 0" }, Host.Sent);
		Assert.True(mp.transform.GetChild(0).gameObject.active);
		// An answer sent to Others is not applied here, so child 0 still shows.
		Assert.False(mp.transform.GetChild(1).gameObject.active);
		Host.Sent.Clear();
		Host.Press("2");
		Host.Press("space");
		Host.Frame();
		// Keys on a copy owned elsewhere send nothing and change nothing.
		Assert.Empty(Host.Sent);
		Assert.True(mp.transform.GetChild(0).gameObject.active);

		// What the server's answer does when it reaches a client's copy.
		mp.setCurrentWeapon(1);
		Assert.Equal(1, mp.currentWeapon);
		Assert.False(mp.transform.GetChild(0).gameObject.active);
		Assert.True(mp.transform.GetChild(1).gameObject.active);
	}

	[Fact]
	public void ShotsTakeHitPointsOnEveryCopyUntilItExplodes()
	{
		var target = Target(new Vector3(0, 0, 50));
		var fire = Child<ParticleEmitter>(target, "Fire");
		fire.emit = false;
		target.explosion = Host.Prefab(new GameObject("Blast")).transform;
		var gun = Add<MachineGun>();
		gun.bulletsPerClip = 1;
		gun.clips = 2;
		// The target is 50 ahead, and the gun has one 60-damage bullet per clip and two clips.
		gun.damage = 60;
		Host.Press("left shift");
		Host.Frame();
		// 100 − 60 = 40, applied locally and also sent to All.
		Assert.Equal(40, target.hitPoints);
		Assert.Equal("ApplyRemoteDamage All 60", Host.Sent[0]);
		// The fire emitter stays off while hit points remain above zero.
		Assert.False(fire.emit);
		Host.Run(1.2f);
		Assert.Equal(-20, target.hitPoints);
		Assert.True(fire.emit);
		Assert.NotNull(GameObject.Find("Blast(Clone)"));
		Assert.Equal(0, mission.ObejctiveFlags);
		Assert.False(target.Reticle);
		Assert.False(target.Origin);
		// After the reload, the second shot takes the target to −20. That starts the fire, spawns
		// the blast, clears the mission flag and destroys the reticle and origin, but the target
		// object itself remains.
		Assert.True(target);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ServerBombsDealDamageFallingOffWithDistanceWithinRage()
	{
		Network.isServer = true;
		// Acting as server, the bomber is 15 up and faces down.
		var launcher = Bomber(15);
		var near = Target(new Vector3(25, 0.5f, 0));
		// The near target sits 25 to the side and the far one 110 along z.
		var far = Networked<DamageReceiver_MP>("Far", new Vector3(0, 0.5f, 110));
		Host.Press("space");
		Host.Run(0.45f);
		Assert.Equal(19, launcher.ammoCount);
		Assert.NotNull(Drew("Bombs Left: 19"));
		Vector3 boom = GameObject.Find("Boom(Clone)").transform.position;
		Assert.Equal(0.5f, boom.y, 2);
		// The bomb falls straight down and bursts at the ground top, y 0.5, at x 0.
		Assert.Equal(0, boom.x, 2);
		// At 25 from the burst, the near target keeps 25 of its 100 hit points.
		Assert.Equal(25, near.hitPoints, 1);
		// At 110 away, the far target takes nothing.
		Assert.Equal(100, far.hitPoints);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void BombsWaitForReloadStopWhenOutAndDealNoDamageOnAClient()
	{
		var launcher = Bomber(15);
		launcher.ammoCount = 2;
		var near = Target(new Vector3(5, 0.5f, 0));
		Host.Press("space");
		Host.Run(0.5f);
		// Not acting as server: the first bomb drops within 0.5 s, and the second only after the
		// reload.
		Assert.Equal(1, launcher.ammoCount);
		Host.Run(1.5f);
		Assert.Equal(0, launcher.ammoCount);
		// By 2 s the ammo has stopped at 0, and the near target still has 100, since bombs here
		// deal no damage.
		Assert.Equal(100, near.hitPoints);
		Assert.Empty(Host.Errors);
	}
}
