/*
 * Checks the enemy side: spawning through the objective and managers, the cyclops launching UAVs,
 * the enemy pilot, chasing and flying AI, the turrets and their shells, the homing missile and its
 * alarm. Each test builds a scene from tagged objects, steps Host frames or seconds, and reads
 * positions, child counts, ammunition, shells and drawn textures. Shells, flagged spawn templates
 * and explosions are prefabs made with Host.Prefab, and only their clones are counted.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : Play
{
	/// <summary>
	/// Passes when the two points are less than tolerance apart (0.01 by default), and the message
	/// shows both.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + ", got " + actual);
	}

	/// <summary>
	/// The object is named after its tag, so Player is both its name and its tag unless another tag
	/// is given.
	/// </summary>
	static Transform Put(Vector3 position, string tag = "Player")
	{
		var go = new GameObject(tag) { tag = tag };
		go.transform.position = position;
		return go.transform;
	}

	/// <summary>
	/// A prefab carrying ObjectiveFlagged, used as a manager's spawn template, so the tests can
	/// read whether each spawned copy was flagged.
	/// </summary>
	static Transform Flagged(string name)
	{
		return Host.Prefab(Add<ObjectiveFlagged>(name).gameObject).transform;
	}

	/// <summary>
	/// A gravity-free shell prefab tagged Shell, with a Projectile component. Shells then counts
	/// only the fired clones.
	/// </summary>
	static Rigidbody Shell()
	{
		var rb = Add<Rigidbody>("Shell", "Shell");
		rb.useGravity = false;
		rb.gameObject.AddComponent<SphereCollider>();
		rb.gameObject.AddComponent<Projectile>();
		Host.Prefab(rb.gameObject);
		return rb;
	}

	static GameObject[] Shells { get { return GameObject.FindGameObjectsWithTag("Shell"); } }

	/// <summary>A turret on an enemy ship (big box collider, DamageReceiver_SP), with a Y pivot and an X pivot under it.</summary>
	static T Turret<T>(out DamageReceiver_SP ship, out Transform y, out Transform x) where T : Component
	{
		ship = Add<DamageReceiver_SP>("Ship");
		ship.children = new GameObject[0];
		// The 40-unit box is large enough to enclose the turret's muzzle, so a shell fired from it
		// starts inside its own ship.
		ship.gameObject.AddComponent<BoxCollider>().size = new Vector3(40, 40, 40);
		var t = Add<T>("Turret");
		t.transform.parent = ship.transform;
		y = new GameObject("Y").transform;
		y.parent = t.transform;
		x = new GameObject("X").transform;
		x.parent = y;
		return t;
	}

	/// <summary>
	/// Unwraps the Rigidbody of a fired shell so the tests can read its velocity.
	/// </summary>
	static Rigidbody Body(GameObject go) { return (Rigidbody)go.GetComponent(typeof(Rigidbody)); }

	[Fact]
	public void ObjectiveSpawnsEnemiesAboveOriginUnderTheirManagersFlagged()
	{
		var mgr = Add<MissionManager>();
		mgr.Missions = new GameObject[0];
		var ai = Add<AIManager>();
		// The spawn base at (100, 0, 50): UAVs appear 200 above it and cyclops 100 above it. An
		// alighator added by the objective appears offset by the objective's own position, (0, 0,
		// 300), at (100, 0, 350).
		ai.Origin = Put(new Vector3(100, 0, 50), "Untagged");
		var uavs = Add<Uav_Manager>();
		uavs.UavPref = Flagged("Uav");
		var cyclops = Add<Cyclops_Manager>();
		cyclops.CyclopPref = Flagged("Cyclops");
		var gators = Add<Alighator_Manager>();
		gators.AlighatorPref = Flagged("Alighator");
		var objective = Add<Objective>();
		objective.transform.position = new Vector3(0, 0, 300);
		Host.Frame();
		objective.addUav();
		objective.addCyclop();
		objective.addAlighator();
		// Added directly through AIManager with false, this second alighator is not flagged and
		// does not raise ObejctiveFlags.
		ai.addAlighator(false, Vector3.zero);
		Host.Frame();
		Assert.Equal(3, mgr.ObejctiveFlags);
		Near(new Vector3(100, 200, 50), uavs.transform.GetChild(0).position);
		Near(new Vector3(100, 100, 50), cyclops.transform.GetChild(0).position);
		Near(new Vector3(100, 0, 350), gators.transform.GetChild(0).position);
		foreach (Transform t in new[] { uavs.transform.GetChild(0), cyclops.transform.GetChild(0), gators.transform.GetChild(0) })
			Assert.True(((ObjectiveFlagged)t.GetComponent(typeof(ObjectiveFlagged))).getFlagged());
		Assert.False(((ObjectiveFlagged)gators.transform.GetChild(1).GetComponent(typeof(ObjectiveFlagged))).getFlagged());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CyclopsLaunchesFlaggedUavsWhileThePlayerIsNearAfterReloadUpToJetLimit()
	{
		var mgr = Add<MissionManager>();
		mgr.Missions = new GameObject[0];
		var ai = Add<AIManager>();
		ai.Origin = Put(Vector3.zero, "Untagged");
		var uavs = Add<Uav_Manager>();
		uavs.UavPref = Flagged("Uav");
		var cyclops = Add<Brain_Cyclop>();
		cyclops.JetLimit = 2;
		// At exactly 4000 no UAV is launched, and at 3999 one leaves at once and raises
		// ObejctiveFlags. The next waits more than 9.9 s, and JetLimit 2 stops further launches.
		Transform player = Put(new Vector3(0, 0, 4000));
		Host.Run(1);
		Assert.Equal(0, uavs.transform.childCount);
		player.position = new Vector3(0, 0, 3999);
		Host.Frame();
		Assert.Equal(1, uavs.transform.childCount);
		Assert.Equal(1, mgr.ObejctiveFlags);
		Host.Run(9.9f);
		Assert.Equal(1, uavs.transform.childCount);
		Host.Run(10);
		Assert.Equal(2, uavs.transform.childCount);
		Host.Run(40);
		Assert.Equal(2, uavs.transform.childCount);
		Assert.Equal(2, mgr.ObejctiveFlags);
	}

	/// <summary>An enemy craft with Brain_AI and a weapons child holding two cannons, the second selected.</summary>
	static Brain_AI Craft(out Weapons_AI_SP weapons, out AmmoCannon[] guns)
	{
		var craft = Add<Brain_AI>("Enemy");
		weapons = Add<Weapons_AI_SP>("Weapons");
		weapons.transform.parent = craft.transform;
		// Selects the second cannon, so only guns[1] should lose ammunition.
		weapons.currentWeapon = 1;
		guns = new AmmoCannon[2];
		// Both cannons share one shell prefab.
		Rigidbody bullet = Shell();
		for (int i = 0; i < 2; i++)
		{
			guns[i] = Add<AmmoCannon>("Gun" + i);
			guns[i].transform.parent = weapons.transform;
			guns[i].projectile = bullet;
		}
		return craft;
	}

	[Fact]
	public void EnemyPilotTurnsLevelTowardThePlayerAndFiresItsSelectedWeapon()
	{
		Brain_AI craft = Craft(out Weapons_AI_SP weapons, out AmmoCannon[] guns);
		// The player is about 678 away. The first frame takes it as target and fires the selected
		// gun once, which shows in the HUD as 199 left.
		Transform player = Put(new Vector3(300, 100, 600));
		Host.Frame();
		Assert.Equal(player.gameObject, craft.target);
		Assert.Equal(new[] { 200, 199 }, new[] { guns[0].ammoCount, guns[1].ammoCount });
		Assert.NotNull(Drew("Bullets Left: 199"));
		Assert.Null(Drew("Bullets Left: 200"));
		Host.Run(4.9f);
		// After 4.9 s the craft has turned level to yaw atan2(300, 600), about 26.6 degrees, with
		// no pitch.
		Near(new Vector3(0, Mathf.Atan2(300, 600) * Mathf.Rad2Deg, 0), craft.transform.eulerAngles);
		float last = 0.02f;
		// Over 1500 frames (30 s), each time the ammunition count changes, the gap since the
		// previous shot must be between 5 and 10.03 s. This must happen at least twice.
		for (int i = 0, shots = 199; i < 1500; i++, Host.Frame())
		{
			if (guns[1].ammoCount == shots) continue;
			Assert.InRange(Time.time - last, 5f, 10.03f);
			shots = guns[1].ammoCount;
			last = Time.time;
		}
		Assert.True(guns[1].ammoCount <= 197);
		int left = guns[1].ammoCount;
		// A direct FireWeapon also fires only the selected gun.
		weapons.FireWeapon();
		Assert.Equal(new[] { 200, left - 1 }, new[] { guns[0].ammoCount, guns[1].ammoCount });
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void EnemyPilotIgnoresFarPlayersAndHoldsFireUntilTheTargetIsAhead()
	{
		Brain_AI craft = Craft(out _, out AmmoCannon[] guns);
		// Not taken as target at 1000, while 678 was in the previous test. After it is taken, one
		// frame leaves the heading and both guns untouched.
		Transform player = Put(new Vector3(0, 0, 1000));
		Host.Frame();
		Assert.Null(craft.target);
		foreach (float z in new[] { -500f, 200f })
		{
			player.position = new Vector3(0, 0, z);
			Host.Frame();
			Assert.Equal(player.gameObject, craft.target);
			Assert.Equal(200, guns[1].ammoCount);
			Near(Vector3.forward, craft.transform.forward);
		}
	}

	[Fact]
	public void EnemyAIChasesWhileTheFirstPlayerIsNearerThanSeeDistance()
	{
		// Only the first Player found counts: the one at 10 is nearer but ignored. Chasing needs a
		// distance below 50, so 49 chases and 50 does not.
		Transform first = Put(new Vector3(0, 0, 49));
		Put(new Vector3(0, 0, 10));
		var enemy = Add<EnemyAI>();
		Host.Frame();
		Assert.True(enemy.isChasing);
		first.position = new Vector3(0, 0, 50);
		Host.Frame();
		Assert.False(enemy.isChasing);
	}

	[Fact]
	public void FlyByStartsBesideThePlayerFliesAtHimAndIsPutBackWhenTooFar()
	{
		Transform player = Put(new Vector3(0, 50, 0));
		var flyBy = Add<FlyBy>();
		flyBy.distanciaMax = 300;
		Host.Frame();
		// It starts beside and ahead of the player, aimed straight at the player. The next frame
		// brings it about 3.8 closer.
		Near(new Vector3(60, 50, 203.8f), flyBy.transform.position);
		Near((player.position - flyBy.transform.position).normalized, flyBy.transform.forward);
		float d = Vector3.Distance(player.position, flyBy.transform.position);
		Host.Frame();
		Assert.InRange(Vector3.Distance(player.position, flyBy.transform.position), d - 3.81f, d - 3.79f);
		// Now about 2200 away, beyond distanciaMax 300, it is put back at the player plus (60, 0,
		// 200), aimed at the player again.
		player.position = new Vector3(0, 50, -2000);
		Host.Frame();
		Near(new Vector3(60, 50, -1800), flyBy.transform.position);
		Near((player.position - flyBy.transform.position).normalized, flyBy.transform.forward);
	}

	[Fact]
	public void EscortCirclesItsTargetAndSphereSpeedGoesForward()
	{
		var escort = Add<Escolta>();
		escort.target = Put(Vector3.zero, "Untagged");
		escort.grados = 100;
		escort.transform.position = new Vector3(100, 0, 0);
		var boat = Add<spherespeed>();
		// Yaw 90 makes the sphere's forward +x, and nine seconds carry it 90 units, 10 a second.
		boat.transform.rotation = Quaternion.Euler(0, 90, 0);
		Host.Run(9);
		Near(new Vector3(0, 0, -100), escort.transform.position, 0.1f);
		Near(new Vector3(90, 0, 0), boat.transform.position);
	}

	[Fact]
	public void TurretTurnsItsPivotsAtThePlayerAndFiresPastItsOwnShip()
	{
		var gun = Turret<TorretaConDisparo>(out DamageReceiver_SP ship, out Transform y, out Transform x);
		gun.YAxisPivot = y;
		gun.XAxisPivot = x;
		gun.projectil = Shell();
		Vector3 heading = new Vector3(12, 9, 16);
		// The player is 25 away along (12, 9, 16). The Y pivot turns only in the level plane, and
		// the X pivot takes the full heading.
		Put(heading);
		Host.Frame(0.02f, 3);
		Near(new Vector3(12, 0, 16).normalized, y.forward);
		Near(heading.normalized, x.forward);
		Assert.Single(Shells);
		// The shell leaves at speed 500 along the heading. The ship keeps its 100 hit points
		// although the shell starts inside its box.
		Near(heading.normalized * 500, Body(Shells[0]).velocity, 0.1f);
		Assert.Equal(100, ship.hitPoints);
	}

	[Fact]
	public void TurretsHoldOutOfRangeAndFireOncePerReloadUntilEmpty()
	{
		foreach (bool gepard in new[] { false, true })
		{
			// Clears the scene between the two turret kinds so that shells and players from the
			// first pass are not counted.
			Host.Reset();
			Transform y, x;
			if (gepard)
			{
				var g = Turret<TorretaConDisparo_Gepard>(out _, out y, out x);
				g.ejeY = y; g.ejeX = x; g.projectil = Shell(); g.cantidadMunicion = 3;
			}
			else
			{
				var g = Turret<TorretaConDisparo>(out _, out y, out x);
				g.YAxisPivot = y; g.XAxisPivot = x; g.projectil = Shell(); g.cantidadMunicion = 3;
			}
			// At distance 30.48 the turret holds fire and keeps its X pivot forward. At 29.73 it
			// fires, once more within the next 0.1 s, and then stops after cantidadMunicion 3.
			Transform player = Put(new Vector3(0, 20, 23));
			Host.Run(1);
			Assert.Empty(Shells);
			Near(Vector3.forward, x.forward);
			player.position = new Vector3(0, 20, 22);
			Host.Run(0.5f);
			Assert.Single(Shells);
			Host.Run(0.1f);
			Assert.Equal(2, Shells.Length);
			Host.Run(3);
			Assert.Equal(3, Shells.Length);
		}
	}

	[Fact]
	public void AlighatorTurretShootsTheNearestAllyOrThePlayerAndStopsItsBoatMeanwhile()
	{
		var gun = Turret<Torreta_Alighator>(out DamageReceiver_SP boat, out Transform y, out Transform x);
		var speed = boat.gameObject.AddComponent<spherespeed>();
		gun.YAxisPivot = y;
		gun.XAxisPivot = x;
		gun.projectil = Shell();
		Transform player = Put(new Vector3(0, 0, 5000));
		// The allies stand 28 and 20 away, so the first shell goes to the one at 20. Meanwhile the
		// boat's spherespeed is switched off.
		Put(new Vector3(0, 0, -28), "Allied");
		Transform near = Put(new Vector3(20, 0, 0), "Allied");
		Host.Frame(0.02f, 2);
		Assert.False(speed.enabled);
		Vector3 stop = boat.transform.position;
		Near((near.position - gun.transform.position).normalized * 500, Body(Shells[0]).velocity, 0.1f);
		// The player, 25 away, takes the second shell even though the ally at 20 is nearer. The
		// boat stays where it stopped.
		player.position = new Vector3(0, 15, 20);
		Host.Run(0.6f);
		Near(stop, boat.transform.position);
		Near((player.position - gun.transform.position).normalized * 500, Body(Shells[1]).velocity, 0.1f);
		// With everything out of range, the boat moves on about 10 in the second and no shell is
		// fired.
		player.position = near.position = new Vector3(0, 0, 5000);
		Host.Run(1);
		Assert.True(speed.enabled);
		Near(stop + new Vector3(0, 0, 10), boat.transform.position, 0.3f);
		Assert.Equal(2, Shells.Length);
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("Allied")) Object.Destroy(g);
		Object.Destroy(player.gameObject); // nothing is left to shoot at
		Host.Frame(0.02f, 2);
		Assert.True(speed.enabled);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void DisparoFiresAtWhatItsRadarSeesAtAnyRangeUntilTDestroysTheRadar()
	{
		var radar = Add<DeteccionRadar>("Radar");
		var gun = Turret<Disparo>(out _, out Transform y, out Transform x);
		gun.ejeY = y;
		gun.ejeX = x;
		gun.projectil = Shell();
		gun.tiempoRecarga = 0.5f;
		gun.radar = radar.transform;
		// 5000 away along (0, 0.6, 0.8): the radar-fed turret fires at this range every 0.5 s.
		Put(new Vector3(0, 3000, 4000));
		Host.Frame(0.02f, 2);
		Near(new Vector3(0, 0.6f, 0.8f) * 500, Body(Shells[0]).velocity, 0.1f);
		Host.Run(0.6f);
		Assert.Equal(2, Shells.Length);
		// After t removes the radar, no further shells appear.
		Host.Press("t");
		Host.Frame();
		Host.Release("t");
		Assert.False(radar);
		Host.Run(2);
		Assert.Equal(2, Shells.Length);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MissileDoublesThenChasesThePlayerAndExplodesWhereItHitsAndIsGone()
	{
		GameObject boom = Host.Prefab(new GameObject("Boom"));
		Transform player = Put(new Vector3(0, 0, 1500));
		player.gameObject.AddComponent<BoxCollider>().size = new Vector3(20, 20, 20);
		var missile = Add<MisilPerseguidor>();
		missile.explosion = boom;
		var body = missile.gameObject.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.velocity = new Vector3(0, 0, 100);
		missile.gameObject.AddComponent<SphereCollider>();
		var trail = Add<ParticleEmitter>("Trail");
		trail.transform.parent = missile.transform;
		// 0.52 s after starting at 100 the speed reads 2000, and one frame later 1000, now heading
		// for the player.
		Host.Run(0.52f);
		Assert.Equal(2000, body.velocity.magnitude, 1);
		Host.Frame();
		Assert.Equal(1000, body.velocity.magnitude, 1);
		Host.Run(1);
		Assert.False(missile);
		Transform blast = GameObject.Find("Boom(Clone)").transform;
		// It strikes the near face of the player's 20-unit box (1500 - 10). The blast's up points
		// back along -z, toward where the missile came from.
		Near(new Vector3(0, 0, 1490), blast.position, 1);
		Near(new Vector3(0, 0, -1), blast.up);
		Assert.True(trail);
		// The trail is detached and stopped but not destroyed.
		Assert.Null(trail.transform.parent);
		Assert.False(trail.emit);
	}

	[Fact]
	public void MissileThatHitsNothingIsGoneAfterTimeOut()
	{
		Put(new Vector3(0, 0, 100000));
		var missile = Add<MisilPerseguidor>();
		missile.timeOut = 2;
		missile.gameObject.AddComponent<Rigidbody>().useGravity = false;
		// At exactly timeOut it still exists, and the next frame removes it.
		Host.Run(2);
		Assert.True(missile);
		Host.Frame();
		Assert.False(missile);
	}

	[Fact]
	public void MissileAlarmShowsItsMessageEveryPassAndFlashesOncePerReloadTime()
	{
		var alarm = Add<Missile_Alarm>();
		alarm.AlarmTexture = new Texture2D(8, 8);
		alarm.AlarmMessage = new Texture2D(200, 100);
		alarm.reloadTime = 0.45f;
		Host.Frame();
		Assert.Empty(Host.Drawn);
		alarm.setActive(true);
		int messages = 0, flashes = 0;
		for (int i = 0; i < 100; i++)
		{
			Host.Frame();
			// The message is drawn every frame at screen centre minus its own size: 640 - 200 =
			// 440 and 360 - 100 = 260. The flash covers the full 1280 width.
			messages += Host.Drawn.FindAll(d => d.texture == alarm.AlarmMessage && d.rect.x == 440 && d.rect.y == 260).Count;
			flashes += Host.Drawn.FindAll(d => d.texture == alarm.AlarmTexture && d.rect.width == 1280).Count;
		}
		Assert.Equal(100, messages);
		// 100 frames of 0.02 s are 2 s, and a reloadTime of 0.45 fits four flashes into that.
		Assert.Equal(4, flashes);
	}
}
