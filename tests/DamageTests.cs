/*
 * Checks the damage path: bodies with colliders are set moving, Host.Run steps the physics until
 * collisions land, and the tests then read hit points, which objects remain and how many explosion
 * clones exist. Explosions, wrecks and shots are turned into prefabs with Host.Prefab, then
 * spawned by the code under test or by Object.Instantiate. The static helpers build positioned
 * objects, walls and moving bodies. The last tests cover health bar drawing and mission counters.
 */
using UnityEngine;
using Xunit;

public class DamageTests : Play
{
	/// <summary>
	/// Names, tags and places an empty object. Tag defaults to Untagged.
	/// </summary>
	static GameObject At(string name, float x, float y, float z, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// A ground-level sphere collider, radius 0.5 unless changed, to be run into.
	/// </summary>
	static GameObject Rock(float x, float z, string tag = "Untagged")
	{
		var g = At("Rock", x, 0, z, tag);
		g.AddComponent<SphereCollider>();
		return g;
	}

	/// <summary>
	/// A box collider centred at (0, 0, z) and sized x by y by depth. With y 1 its top face lies at
	/// 0.5, and with depth 1 its near face lies at z - 0.5.
	/// </summary>
	static GameObject Wall(float z, float x, float y, float depth)
	{
		var g = At("Wall", 0, 0, z);
		g.AddComponent<BoxCollider>().size = new Vector3(x, y, depth);
		return g;
	}

	/// <summary>
	/// Explosion template tagged Boom. Booms() then counts only spawned clones: one blast is
	/// expected to leave exactly one.
	/// </summary>
	static Transform Boom()
	{
		return Host.Prefab(new GameObject("Boom") { tag = "Boom" }).transform;
	}

	static GameObject[] Booms() { return GameObject.FindGameObjectsWithTag("Boom"); }

	/// <summary>
	/// Adds a gravity-free Rigidbody with the given velocity and a SphereCollider, so the object
	/// moves and collides.
	/// </summary>
	static Rigidbody Body(Component c, float vx, float vy, float vz)
	{
		var r = c.gameObject.AddComponent<Rigidbody>();
		r.useGravity = false;
		r.velocity = new Vector3(vx, vy, vz);
		c.gameObject.AddComponent<SphereCollider>();
		return r;
	}

	[Fact]
	public void ShipLosesEachHitThenExplodesOnceLeavingAWreckMovingAsItDid()
	{
		var ship = Add<DamageReceiver_SP>("Ship");
		ship.hitPoints = 150;
		var body = Body(ship, 0, 0, 20);
		body.angularVelocity = new Vector3(0, 1, 0);
		((SphereCollider)ship.collider).radius = 1;
		var smoke = ship.gameObject.AddComponent<ParticleEmitter>();
		smoke.emit = false;
		ship.children = new[] { new GameObject("Pilot") };
		ship.explosion = Boom();
		var wreck = Host.Prefab(new GameObject("Wreck") { tag = "Wreck" });
		ship.deadReplacement = wreck.AddComponent<Rigidbody>();
		ship.deadReplacement.useGravity = false;
		// The ship, radius 1 and moving at 20, touches the rocks at z 6 and 10 within the first
		// 0.5 s (at about 0.225 s and 0.425 s), taking it from 150 to 50. The rocks at x ±0.8 are
		// struck together near z 18.7, and the ship must still explode only once.
		Rock(0, 6, "Missile");
		Rock(0, 10);
		Rock(-0.8f, 20);
		Rock(0.8f, 20);
		Host.Run(0.5f);
		Assert.Equal(50, ship.hitPoints);
		Host.Run(0.5f);
		Assert.False(ship || ship.children[0]);
		Assert.True(smoke.emit);
		Assert.Single(Booms());
		// The wreck carries on with the ship's velocity (20 along z) and spin (1 about y).
		var dead = (Rigidbody)Assert.Single(GameObject.FindGameObjectsWithTag("Wreck")).GetComponent(typeof(Rigidbody));
		Assert.Equal(20, dead.velocity.z);
		Assert.Equal(1, dead.angularVelocity.y);
	}

	[Fact]
	public void PlayerHittingTheGroundTakes100FromTheGroundOnTopOfTheCrash()
	{
		var player = Add<DamageReceiver_SP>("Player", "Player");
		player.hitPoints = 250;
		player.transform.position = new Vector3(0, 3, 0);
		// Falling at 50 from y 3 onto the ground's top at 0.5, the player loses 200 in all: the
		// ground's 100 on top of the crash.
		Body(player, 0, -50, 0);
		var ground = Wall(0, 100, 1, 100);
		ground.AddComponent<Renderer>();
		ground.AddComponent<HeightTextureScaler>();
		Host.Run(0.2f);
		Assert.Equal(50, player.hitPoints);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ProjectileDeals10ToAnEnemyAnd1ToAnAllyElseLivesUntilTimeOut()
	{
		var enemy = Add<DamageReceiver_SP>("Enemy");
		enemy.transform.position = new Vector3(0, 0, 10);
		enemy.gameObject.AddComponent<BoxCollider>();
		var ally = Add<DamageReceiver_Allied_SP>("Ally");
		// The Wing collider sits under the ally, so a hit on it is charged to the ally.
		// Reparenting keeps its world place at (5, 0, 10).
		At("Wing", 5, 0, 10).AddComponent<BoxCollider>().transform.parent = ally.transform;
		Rock(10, 10);
		var shot = Add<Projectile>("Shot", "Missile");
		Body(shot, 0, 0, 100);
		Host.Prefab(shot.gameObject);
		// The three clones fly up the z axis at x 0, 5 and 10. The first hits the enemy for 10,
		// the second hits the ally's wing for 1, and the third meets only the plain rock and lives
		// on until its time runs out.
		foreach (int x in new[] { 0, 5, 10 })
			Object.Instantiate(shot, new Vector3(x, 0, 0), Quaternion.identity);
		Host.Run(0.2f);
		Assert.Equal(90, enemy.hitPoints);
		Assert.Equal(99, ally.hitPoints);
		Assert.Equal(10, Assert.Single(GameObject.FindGameObjectsWithTag("Missile")).transform.position.x);
		Host.Run(5);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Missile"));
	}

	[Fact]
	public void HomingMissileTakesTheEnemyBothAheadAndNearTurnsWithCappedForceAndExplodesOnHit()
	{
		// Of these, only the enemy at (100, 0, 200) is both ahead and near enough. The others are
		// too close, too far, behind or off to the side.
		At("E", 0, 0, 4, "Enemy");
		At("E", 0, 0, 600, "Enemy");
		var best = At("E", 100, 0, 200, "Enemy");
		At("E", 0, 0, -50, "Enemy");
		At("E", 300, 0, 0, "Enemy");
		var missile = Add<HomingMissile>();
		missile.maxCorneringForce = 10;
		missile.explosion = Boom().gameObject;
		var body = Body(missile, 0, 0, 50);
		Wall(20, 50, 50, 1);
		Host.Frame();
		Assert.Same(best, missile.target);
		// The first step adds only 0.2 sideways, which matches a force of 10 over one 0.02 s step
		// at unit mass.
		Assert.Equal(0.2f, body.velocity.x, 4);
		Assert.Equal(50, body.velocity.z, 4);
		Host.Run(0.5f);
		// The blast appears at the wall's near face, 20 - 0.5.
		Assert.Equal(19.5f, Assert.Single(Booms()).transform.position.z, 3);
		Assert.False(missile);
	}

	[Fact]
	public void BombExplodesWhereItHitsAndOnlyTheServerDamagesReceiversWithinRage()
	{
		Wall(0, 1000, 1, 1000);
		// Both receivers stand on the ground (top at 0.5), at 30 and 150 units from where the bomb
		// lands.
		var near = At("Near", 30, 0.5f, 0).AddComponent<DamageReceiver_MP>();
		var far = At("Far", 150, 0.5f, 0).AddComponent<DamageReceiver_MP>();
		foreach (var r in new[] { near, far })
		{
			r.hitPoints = 1000;
			r.gameObject.AddComponent<NetworkView>();
			r.gameObject.AddComponent<SphereCollider>();
		}
		var bomb = Add<Bombs>();
		bomb.explosion = Boom().gameObject;
		Body(bomb, 0, -50, 0);
		Host.Prefab(bomb.gameObject);
		// Network.isServer is static, so it is set back to false afterwards. On a client the bomb
		// still spawns its explosion (two Booms) but applies no damage.
		Network.isServer = true;
		Object.Instantiate(bomb, new Vector3(0, 5, 0), Quaternion.identity);
		Host.Run(0.2f);
		Assert.Equal(0.5f, Assert.Single(Booms()).transform.position.y, 3);
		// The receiver 30 away loses 70, and the one at 150 is beyond the blast.
		Assert.Equal(930, near.hitPoints, 2);
		Assert.Equal(1000, far.hitPoints);
		Network.isServer = false;
		Object.Instantiate(bomb, new Vector3(0, 5, 0), Quaternion.identity);
		Host.Run(0.2f);
		Assert.Equal(2, Booms().Length);
		Assert.Equal(930, near.hitPoints, 2);
	}

	[Fact]
	public void ChaffAndEmitterCleanupStopTheirEmitterAndGoAfterTimeOutLeavingChildren()
	{
		var chaff = Add<Chaff_Off>();
		chaff.timeOut = 1;
		Body(chaff, 0, 0, 0);
		var glow = chaff.gameObject.AddComponent<ParticleEmitter>();
		var flare = new GameObject("Flare");
		flare.transform.parent = chaff.transform;
		var fx = Add<EmitterCleanup>();
		fx.timeOut = 2;
		var sparks = new GameObject("Sparks").AddComponent<ParticleEmitter>();
		sparks.transform.parent = fx.transform;
		// At 1.5 s the chaff, past its timeout of 1, is gone with its emitter stopped, and its
		// child Flare has survived. At 2.5 s the same happens to the cleanup object, timeout 2,
		// whose child Sparks stops emitting but survives.
		Host.Run(1.5f);
		Assert.False(chaff || glow.emit);
		Assert.True(flare && fx && sparks.emit);
		Host.Run(1);
		Assert.False(fx || sparks.emit);
		Assert.True(sparks);
	}

	/// <summary>
	/// One object carries both bars, each aimed at the same target with a 1x1 texture. GUIText
	/// holds the percentage label.
	/// </summary>
	static HealthbarFull Bars(Component target)
	{
		var g = new GameObject("Bar");
		g.AddComponent<GUIText>();
		var full = g.AddComponent<HealthbarFull>();
		var empty = g.AddComponent<HealthbarEmpty>();
		full.target = empty.target = target.transform;
		full.HealthBarFull = new Texture2D(1, 1);
		empty.HealthBarEmpty = new Texture2D(1, 1);
		return full;
	}

	[Fact]
	public void AiHitUpdatesItsBarsDrawnOverItEmptyBehindFullAndHiddenBehindTheCamera()
	{
		Add<Camera>("Cam", "MainCamera");
		var ai = Add<DamageReceiver_AI_SP>("Ai");
		ai.transform.position = new Vector3(0, 0, 10);
		var bar = Bars(ai);
		ai.HealthBarObj = bar.gameObject;
		Host.Frame();
		Assert.Equal("100%", bar.guiText.text);
		// The AI receiver adds the amount, so a negative value hurts: -30 leaves 70%.
		ai.ApplyDamage(-30);
		Host.Frame();
		Assert.Equal("70%", bar.guiText.text);
		Drawn full = Host.Drawn.Find(d => d.texture == bar.HealthBarFull), empty = Host.Drawn.Find(d => d != full);
		// The full bar is drawn at 70 percent of the empty bar's 50 pixel width (35), from the
		// same x and y. The empty bar's higher depth puts it behind.
		Assert.Equal(new[] { 620f, 620, 35, 50 }, new[] { full.rect.x, empty.rect.x, full.rect.width, empty.rect.width });
		Assert.Equal(empty.rect.y, full.rect.y);
		Assert.InRange(full.rect.y, 0, 330);
		Assert.True(empty.depth > full.depth);
		// With the target behind the camera, no bar is drawn.
		ai.transform.position = new Vector3(0, 0, -10);
		Host.Frame();
		Assert.Empty(Host.Drawn);
	}

	[Fact]
	public void AiAndAlliedDeathsLowerTheirMissionCountsOnceAndClearTheirMarks()
	{
		var mission = Add<MissionManager>();
		// Disabled so that its own Update does not run.
		mission.enabled = false;
		mission.ObejctiveFlags = 3;
		mission.ProtectedObjectives = 2;
		var ai = Add<DamageReceiver_AI_SP>();
		ai.Reticle = new GameObject("Reticle");
		ai.Origin = new GameObject("Origin");
		ai.children = new[] { new GameObject("Turret") };
		ai.explosion = Boom();
		var smoke = ai.gameObject.AddComponent<ParticleEmitter>();
		smoke.emit = false;
		var ally = Add<DamageReceiver_Allied_SP>();
		ally.explosion = ai.explosion;
		ally.children = new GameObject[0];
		Host.Frame();
		// The AI dies from the negative amounts and the ally from the positive ones. Each extra
		// hit after death must not lower ObejctiveFlags or ProtectedObjectives a second time.
		ai.ApplyDamage(60);
		ai.ApplyDamage(-60);
		ai.ApplyDamage(-60);
		ally.ApplyDamage(100);
		ally.ApplyDamage(100);
		Host.Frame();
		Assert.Equal(new[] { 2, 1 }, new[] { mission.ObejctiveFlags, mission.ProtectedObjectives });
		Assert.False(ai || ai.Reticle || ai.Origin || ai.children[0] || ally);
		Assert.True(smoke.emit);
		Assert.Equal(2, Booms().Length);
	}
}
