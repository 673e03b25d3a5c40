/*
 * Tests the world and scenery scripts, one behaviour per test: edge wrapping, ground tiling by
 * altitude, terrain draw distances, fitting the water mesh to a shore collider, cloud and rain
 * particles, steady rotators, an image fade and detaching from a parent. Each test builds only the
 * objects it needs, runs Host frames or a span of time, and checks transforms, material or
 * particle values, or captured console output.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : Play
{
	[Fact]
	public void ObjectsReachingThePositiveEdgesJumpToTheOppositeEdgeAndAreDead()
	{
		var lost = Add<BoundsReset>();
		lost.transform.position = new Vector3(22000, 10, 22000);
		var near = Add<BoundsReset>();
		near.transform.position = new Vector3(21999, 0, -30000);
		// The console is swapped for a StringWriter so the death messages can be counted. The
		// finally block restores it, so a failing frame does not leave later tests writing into
		// the capture.
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { Host.Frame(); }
		finally { Console.SetOut(console); }
		// Only coordinates at or past +22000 wrap, to -22000, with y kept. near, at 21999 and well
		// past -22000 on z, is left alone. Two messages appear while only lost moves, and lost
		// crossed both the x and z edges.
		Assert.Equal(new Vector3(-22000, 10, -22000), lost.transform.position);
		Assert.Equal(new Vector3(21999, 0, -30000), near.transform.position);
		Assert.Equal(2, output.ToString().Split("YOU ARE DEAD").Length - 1);
	}

	[Fact]
	public void GroundBumpTilingFollowsThePlayersAltitude()
	{
		var player = new GameObject("Player") { tag = "Player" };
		var ground = Add<HeightTextureScaler>();
		var bump = ground.gameObject.AddComponent<Renderer>().material.textureScales;
		// Each tuple is the player's height followed by the expected bump tiling. Below 1000 gives
		// (200,200), 1000 to 2499 gives (70,100), and 2500 or more gives (30,30). Coming back down
		// to 500 keeps (30,30), and only 150 returns to (200,200). The result depends on the
		// earlier heights, so the cases must run in this order.
		foreach (var (y, x, z) in new[] { (200, 200, 200), (999, 200, 200), (1000, 70, 100), (2499, 70, 100), (2500, 30, 30), (500, 30, 30), (150, 200, 200) })
		{
			player.transform.position = new Vector3(0, y, 0);
			Host.Frame();
			Assert.Equal(new Vector2(x, z), bump["_BumpMap"]);
		}
	}

	[Fact]
	public void ActiveTerrainGetsItsDrawDistances()
	{
		var terrain = Add<Terrain>();
		Add<TerrainDistanceSettings>();
		Host.Frame();
		Assert.Equal(11000, terrain.basemapDistance);
		Assert.Equal(5000, terrain.detailObjectDistance);
		Assert.Equal(5000, terrain.treeBillboardDistance);
	}

	[Fact]
	public void WaterShoreVerticesMeetingLowGroundMoveToTheShoreAtWaterLevel()
	{
		var hill = Add<SphereCollider>("Terrain");
		hill.transform.position = new Vector3(20, -15, 0);
		hill.radius = 17;
		var water = Add<MeshFilter>("Water");
		// Six vertices in three rows at z 5, 0 and -5, each row with x at 30 and 0. The collider's
		// centre is 15 below the water plane, with radius 17.
		water.mesh.vertices = new[] { new Vector3(30, 0, 5), new Vector3(0, 0, 5), new Vector3(30, 0, 0), new Vector3(0, 0, 0), new Vector3(30, 0, -5), new Vector3(0, 0, -5) };
		water.gameObject.AddComponent<WaveMeshAdjustment>().col = hill;
		Host.Frame();
		Vector3[] v = water.mesh.vertices;
		// The vertices at x 30 and z ±5 move to x 23.755 and stay at y 0. The z 0 vertex and the x
		// 0 vertex that is checked do not move.
		Assert.Equal((23.755f, 0, 5), (MathF.Round(v[0].x, 3), v[0].y, v[0].z));
		Assert.Equal(new Vector3(30, 0, 0), v[2]);
		Assert.Equal((23.755f, 0, -5), (MathF.Round(v[4].x, 3), v[4].y, v[4].z));
		Assert.Equal(new Vector3(0, 0, -5), v[5]);
	}

	[Fact]
	public void CloudParticlesAreColouredBetweenColourAndHighlightByTheirHeight()
	{
		var cloud = Add<ParticleEmitter>("Cloud");
		cloud.transform.position = new Vector3(0, 30, 0);
		var s = cloud.gameObject.AddComponent<VolumetriccloudScript>();
		s.CloudColor = new Color(0, 0, 0);
		s.CloudHighlight = Color.white;
		// Heights of 0, 462 and 1000 around a cloud at y 30 are expected to give green values of
		// 0, 0.5 and 1 between black and white.
		cloud.particles = new[] { 0, 462, 1000 }.Select(y => new Particle { position = new Vector3(0, y, 0) }).ToArray();
		Host.Frame();
		Assert.Equal(new[] { 0, 0.5f, 1 }, cloud.particles.Select(p => MathF.Round(p.color.g, 3)));
	}

	[Fact]
	public void RainParticlesPastBurstEnergyAreRemovedEachLeavingAnExplosion()
	{
		var boom = Host.Prefab(new GameObject("Boom") { tag = "Respawn" });
		var rain = Add<ParticleEmitter>("Rain");
		rain.gameObject.AddComponent<rainscript>().explosionObject = boom.transform;
		// Each particle's x equals its energy. The explosions found at x 20 and 30 therefore match
		// the removed particles, while energies 10 and 5 remain, in their original order.
		rain.particles = new[] { 10, 20, 5, 30 }.Select(e => new Particle { energy = e, position = new Vector3(e, 0, 0) }).ToArray();
		Host.Frame();
		Assert.Equal(new[] { 10f, 5 }, rain.particles.Select(p => p.energy));
		Assert.Equal(new[] { 20f, 30 }, GameObject.FindGameObjectsWithTag("Respawn").Select(g => g.transform.position.x));
	}

	[Fact]
	public void SpinnersAndRadarTurnAtTheirRatesAndTheArrowBobs()
	{
		var spinner = Add<ConstantSpinner>();
		var rotator = Add<ContinuousRotator>();
		rotator.RotationSpeed = 30;
		var radar = Add<RotacionRadar>();
		radar.velocidadRotacion = 20;
		var arrow = Add<MoveArrow>();
		// After one second ConstantSpinner, which has no rate set here, is at 50 degrees, and the
		// others are at their set 30 and 20. The arrow's height is 0.0162 at 1 s, -0.02 at 5 s and
		// 0.02 at 10 s.
		Host.Run(1);
		Assert.Equal(50, spinner.transform.eulerAngles.y, 2);
		Assert.Equal(30, rotator.transform.eulerAngles.y, 2);
		Assert.Equal(20, radar.transform.eulerAngles.y, 2);
		Assert.Equal(0.0162f, arrow.transform.position.y, 3);
		Host.Run(4);
		Assert.Equal(-0.02f, arrow.transform.position.y, 3);
		Host.Run(5);
		Assert.Equal(0.02f, arrow.transform.position.y, 3);
	}

	[Fact]
	public void ImageFadesOutOverAHundredFrames()
	{
		var fade = Add<FadeOutImage>();
		fade.imagen = fade.gameObject.AddComponent<GUITexture>();
		// Fifty frames leave alpha at 0.25. Sixty more frames end at 0, not below it.
		Host.Frame(count: 50);
		Assert.Equal(0.25f, fade.imagen.color.a, 3);
		Host.Frame(count: 60);
		Assert.Equal(0, fade.imagen.color.a);
	}

	[Fact]
	public void ResetParentsObjectLeavesItsParentWhereItStands()
	{
		var parent = new GameObject("Carrier");
		parent.transform.position = new Vector3(10, 0, 0);
		parent.transform.Rotate(0, 90, 0);
		var child = Add<ResetParent>();
		child.transform.parent = parent.transform;
		child.transform.localPosition = new Vector3(0, 0, 5);
		// The parent at x 10, turned 90 degrees, puts local (0,0,5) at world (15,0,0). After the
		// frame the child has no parent, so moving the carrier leaves it at that point.
		Vector3 at = child.transform.position;
		Host.Frame();
		Assert.Null(child.transform.parent);
		parent.transform.position = Vector3.zero;
		Assert.Equal(at, child.transform.position);
	}
}
