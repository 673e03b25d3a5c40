/*
 * Drives the control-surface, nozzle and engine-effect scripts frame by frame through the host and
 * checks their counters, angles, lights and sounds. Wire fills a script's object fields so it can
 * run without the editor. Get and Parts read fields by reflection, and Angle turns a part's
 * rotation into signed degrees. Deflect is the shared check: it holds a key past the limit, reads
 * the counter and angles, releases the key and counts the frames until the parts are back at
 * neutral. Loops call Host.Reset before each script so keys and objects from the previous one are
 * gone.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class FlightTests : Play
{
	/// <summary>Fills each object slot of a script with a new object, as the editor's slots hold them.</summary>
	internal static T Wire<T>(T s) where T : Component
	{
		// Only public fields whose type derives from UnityEngine.Object are filled. Each gets its
		// own GameObject named after the field, so GameObject.Find can later locate it by that
		// name.
		foreach (var f in s.GetType().GetFields().Where(f => typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)))
		{
			var go = new GameObject(f.Name);
			// A GameObject field takes the new object itself. For any other type, a component of
			// that type is added to the object, so a Light field becomes a Light on an object
			// named after the field.
			f.SetValue(s, f.FieldType == typeof(GameObject) ? go : go.AddComponent(f.FieldType));
			// Clearing playOnAwake keeps the source silent until the script plays it, so isPlaying
			// checks reflect only the script.
			if (go.GetComponent(typeof(AudioSource)) is AudioSource a) a.playOnAwake = false;
		}
		return s;
	}

	/// <summary>
	/// The field must exist and be public. The value comes back boxed, so callers compare it
	/// through Assert.Equal's object overload or cast it.
	/// </summary>
	static object Get(object s, string field) { return s.GetType().GetField(field).GetValue(s); }

	static GameObject[] Parts(object s, string name)
	{
		// Matching is by substring, so "Timon" picks every field whose name contains it. Each
		// matched field is cast to GameObject.
		return s.GetType().GetFields().Where(f => f.Name.Contains(name)).Select(f => (GameObject)f.GetValue(s)).ToArray();
	}

	/// <summary>The signed angle an object is turned by about the one axis it turns on.</summary>
	internal static float Angle(GameObject g)
	{
		Quaternion q = g.transform.rotation;
		// For a turn by θ about one basis axis, the quaternion is (sin(θ/2)·axis, cos(θ/2)).
		// Summing x, y and z therefore gives sin(θ/2) whichever axis it is, and 2·atan2 recovers θ
		// with its sign. For example, 30° about y gives q.y = 0.2588 and q.w = 0.9659, which comes
		// back as 30.
		return (float)(2 * Math.Atan2(q.x + q.y + q.z, q.w) * 180 / Math.PI);
	}

	/// <summary>Holds the key past the limit, then releases it: the parts return to neutral on the pace-th frame after the release frame.</summary>
	static void Deflect(object s, string key, string counter, int pace, GameObject[] plus, GameObject[] minus)
	{
		// GradosMax is the limit. Holding for max + 5 frames leaves five spare frames to show that
		// the counter stops at the limit and does not overshoot.
		int max = (int)Get(s, "GradosMax");
		Host.Press(key);
		Host.Frame(count: max + 5);
		Assert.Equal(max, Get(s, counter));
		// Parts listed in plus must sit at +max and parts in minus at -max, to two decimal places.
		foreach (GameObject p in plus) Assert.Equal(max, Angle(p), 2);
		foreach (GameObject p in minus) Assert.Equal(-max, Angle(p), 2);
		Host.Release(key);
		Host.Frame(count: pace);
		// Reading the counter on either side of one extra frame pins the return exactly: it is
		// still turned after pace frames from the release and at zero on the next frame.
		Assert.NotEqual(0, Get(s, counter));
		Host.Frame();
		Assert.Equal(0, Get(s, counter));
		// Both sides must be back at zero, not just the counter.
		foreach (GameObject p in plus.Concat(minus)) Assert.Equal(0, Angle(p), 2);
	}

	[Fact]
	public void SurfacesTurnADegreeAFrameToTheLimitAndReturnToNeutralAtTheirPace()
	{
		// Used for a side that has no parts turning that way.
		var none = new GameObject[0];
		// Each script is paired with the number of frames its surfaces take to return after a
		// release: 10 for three of them and 30 for the other two.
		foreach (var (type, pace) in new[] { (typeof(PlaneControls), 10), (typeof(movimiento_superficies), 30),
			(typeof(movimiento_superficies2timonesV1), 10), (typeof(movimiento_superficiesV3), 30), (typeof(movimiento_superficiesV4), 10) })
		{
			Host.Reset();
			var s = Wire(new GameObject("Plane").AddComponent(type));
			// Since parts are found by name substring, a script with two rudder fields has both
			// checked.
			GameObject[] rudder = Parts(s, "Timon"), elevators = Parts(s, "Elevadores"), right = Parts(s, "FlapRight"), left = Parts(s, "FlapLeft");
			// The rudder turns positive for q and negative for e.
			Deflect(s, "q", "izquierda", pace, rudder, none);
			Deflect(s, "e", "derecha", pace, none, rudder);
			// For the aileron keys, the flaps on the pressed side turn positive and the opposite
			// side negative.
			Deflect(s, "right", "derechaAler", pace, right, left);
			Deflect(s, "left", "izquierdaAler", pace, left, right);
			// Up turns the elevators negative and down turns them positive.
			Deflect(s, "up", "arribaElev", pace, none, elevators);
			Deflect(s, "down", "abajoElev", pace, elevators, none);
			// With every opposing pair held at once, no part may leave neutral in five frames.
			foreach (string k in new[] { "q", "e", "left", "right", "up", "down" }) Host.Press(k);
			Host.Frame(count: 5);
			Assert.All(rudder.Concat(elevators).Concat(right).Concat(left), p => Assert.Equal(0, Angle(p), 2));
		}
		Host.Reset();
		// The nozzle script turns its own object, so that object is the only part checked.
		var nozzle = Add<Toberas>();
		// w drives gradosAbajo positive and s drives gradosArriba negative, and both return in 30
		// frames.
		Deflect(nozzle, "w", "gradosAbajo", 30, new[] { nozzle.gameObject }, none);
		Deflect(nozzle, "s", "gradosArriba", 30, none, new[] { nozzle.gameObject });
		// With both keys held, the nozzle must stay at zero.
		Host.Press("w");
		Host.Press("s");
		Host.Frame(count: 5);
		Assert.Equal(0, Angle(nozzle.gameObject), 2);
	}

	[Fact]
	public void OddHoldsAndReturnsRunningAtOnceStillEndAtNeutral()
	{
		// Only these three scripts are held to the odd-hold and overlapping-return cases.
		foreach (var type in new[] { typeof(PlaneControls), typeof(movimiento_superficiesV3), typeof(movimiento_superficiesV4) })
		{
			Host.Reset();
			var s = Wire(new GameObject("Plane").AddComponent(type));
			Host.Press("q");
			Host.Frame(count: 3); // an odd number of degrees
			Host.Release("q");
			// Two seconds of frames is longer than any return pace used here.
			Host.Run(2);
			// A three-degree deflection must still end at exactly zero, not one degree either side
			// of it.
			Assert.Equal(0, Angle(Parts(s, "Timon")[0]), 2);
			Host.Press("up");
			// up is held for two frames, then down joins it for one frame before both are released
			// in the same step.
			Host.Frame(count: 2);
			Host.Press("down");
			Host.Frame();
			Host.Release("up");
			Host.Release("down"); // both releases start a return
			Host.Run(2);
			// Two returns running together must still leave the elevator counter and angle at
			// zero.
			Assert.Equal(0, Get(s, "arribaElev"));
			Assert.Equal(0, Angle(Parts(s, "Elevadores")[0]), 2);
		}
		Host.Reset();
		var nozzle = Add<Toberas>();
		Host.Press("w");
		Host.Frame(count: 2);
		Host.Release("w");
		// One frame into w's return, s is held for a frame and released, so its return overlaps
		// the first one.
		Host.Frame();
		Host.Press("s");
		Host.Frame();
		Host.Release("s"); // the second return starts while the first still runs
		Host.Run(2);
		// Neither return may leave the other's counter turned.
		Assert.Equal(new[] { 0, 0 }, new[] { nozzle.gradosAbajo, nozzle.gradosArriba });
		Assert.Equal(0, Angle(nozzle.gameObject), 2);
	}

	[Fact]
	public void V4LeftReleaseBringsAFullRightRollBackToNeutral()
	{
		var s = Wire(Add<movimiento_superficiesV4>());
		Host.Press("right");
		// Twenty-five frames of right deflect the right flaps.
		Host.Frame(count: 25);
		s.enabled = false; // the right release goes unseen, so DoKeyLeft alone undoes the roll
		Host.Release("right");
		Host.Frame();
		s.enabled = true;
		Host.Press("left");
		Host.Release("left");
		Host.Frame(count: 11);
		// The right-roll counter is the one checked, and both flaps must end at neutral.
		Assert.Equal(0, s.derechaAler);
		Assert.Equal(0, Angle(s.FlapRight), 2);
		Assert.Equal(0, Angle(s.FlapLeft), 2);
	}

	[Fact]
	public void EngineLightsFlickerUnderTheirCapsWithWAndSoundsFollowIt()
	{
		// Each engine script is paired with the range its first light holds while w is down and
		// the range that light takes after release.
		foreach (var (type, held, reset) in new[] { (typeof(AfterburnerEffects), 1.5f, 1f), (typeof(JetEngineEffects), 1.3f, 1.1f) })
		{
			Host.Reset();
			var s = Wire(new GameObject("Engine").AddComponent(type));
			// The lights are every public Light field in declaration order. The first is checked
			// as steady and the rest as flickering.
			Light[] lights = s.GetType().GetFields().Where(f => f.FieldType == typeof(Light)).Select(f => (Light)f.GetValue(s)).ToArray();
			var after = (AudioSource)Get(s, "SonidoAfter");
			var after2 = (AudioSource)Get(s, "SonidoAfter2");
			// Ranges start at zero, so any later value comes from the script.
			foreach (Light l in lights) l.range = 0;
			Host.Press("w");
			Host.Frame();
			// On the first w frame, only the first sound is playing.
			Assert.True(after.isPlaying);
			Assert.False(after2.isPlaying);
			// Each light's history begins with its range after that first frame, and the loop adds
			// 25 more frames.
			var ranges = lights.Select(l => new[] { l.range }.ToList()).ToArray();
			for (int i = 0; i < 25; i++)
			{
				Host.Frame();
				for (int j = 0; j < lights.Length; j++) ranges[j].Add(lights[j].range);
			}
			// By the end of those frames, the second sound has started as well.
			Assert.True(after2.isPlaying);
			Assert.All(ranges[0], r => Assert.Equal(held, r));
			// Every other light stays strictly between 0 and 1.4, and its range drops at least
			// once from one frame to the next, so it is not held constant.
			Assert.All(ranges.Skip(1), r => Assert.True(r.Max() < 1.4f && r.Min() > 0 && r.Zip(r.Skip(1), (a, b) => b < a).Any()));
			Host.Release("w");
			Host.Frame();
			// One frame after release, both sounds stop, the first light takes its reset range and
			// the others go to 0.
			Assert.False(after.isPlaying || after2.isPlaying);
			Assert.Equal(reset, lights[0].range);
			Assert.All(lights.Skip(1), l => Assert.Equal(0, l.range));
		}
	}

	[Fact]
	public void EngineLightsShrinkToTheirFloorsWithSAndTrailsShowAfter100Frames()
	{
		// Each script is paired with the range its first light settles at while s is held.
		foreach (var (type, floor) in new[] { (typeof(AfterburnerEffects), 1f), (typeof(JetEngineEffects), 0.8f) })
		{
			Host.Reset();
			var s = Wire(new GameObject("Engine").AddComponent(type));
			Light[] lights = s.GetType().GetFields().Where(f => f.FieldType == typeof(Light)).Select(f => (Light)f.GetValue(s)).ToArray();
			// For AfterburnerEffects the trail is its TrailRenderer's enabled flag. For the other
			// script the trail counts as shown when an object named TrailRenderer4 exists, using
			// the bool conversion of a Unity object.
			Func<bool> trails = s is AfterburnerEffects a ? () => a.TrailRenderer.enabled : (Func<bool>)(() => GameObject.Find("TrailRenderer4"));
			Host.Press("s");
			Host.Frame(count: 60);
			Assert.Equal(floor, lights[0].range);
			Assert.All(lights.Skip(1), l => Assert.Equal(0, l.range));
			Host.Release("s");
			Host.Press("down");
			// With down held, 99 frames show no trail and the 100th shows it.
			Host.Frame(count: 99);
			Assert.False(trails());
			Host.Frame();
			Assert.True(trails());
			Host.Release("down");
			// Releasing down hides the trail again within one frame.
			Host.Frame();
			Assert.False(trails());
		}
	}

	[Fact]
	public void JetEngineDimsAndStepsThePitchDownWhileSIsHeldAndRestoresThem()
	{
		var s = Wire(Add<JetEngineEffects>());
		// Starting values are set before the press, so the restore after release can be checked
		// against them.
		s.DownPitch.pitch = 0.75f;
		s.light1.intensity = 2.25f;
		Host.Press("s");
		var pitch = Enumerable.Range(0, 4).Select(i => { Host.Frame(); return s.DownPitch.pitch; }).ToArray();
		// The pitch reads 0.75 on the first frame of s, then steps to 0.6, 0.5 and 0.4, one step
		// per frame.
		Assert.Equal(new[] { 0.75f, 0.6f, 0.5f, 0.4f }, pitch);
		Host.Frame(count: 20);
		// After 20 more frames, both intensity and pitch sit at 0.4 and go no lower.
		Assert.Equal(0.4f, s.light1.intensity);
		Assert.Equal(0.4f, s.DownPitch.pitch);
		Host.Release("s");
		Host.Frame();
		// One frame after release, the values set before the press are back, and the range is 1.
		Assert.Equal(2.25f, s.light1.intensity);
		Assert.Equal(1, s.light1.range);
		Assert.Equal(0.75f, s.DownPitch.pitch);
	}
}
