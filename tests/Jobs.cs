// One test a job, through the level that the example builds, driven by frames, triggers and input.
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit makes a new instance for each Fact, so the constructor runs before every test. It resets
/// each static the scripts share, since those outlive the Level that Host.Reset clears.
/// </summary>
public class Jobs {
	Level L;

	public Jobs() {
		Score.score = 0;
		PointsCollect_Base.got = new bool[4];
		Star_Follow.SkyGot = Light_Follow.got = WindBlow.blowalways = false;
		SafeSphere.inSafeSphere = WindBlow.blowing = Screen.showCursor = true;
		SpiralBlock.inSpiral = 0;
		QualitySettings.currentLevel = QualityLevel.Fantastic;
		L = new Level();
		// One frame runs so that every behaviour has had Start before the test acts.
		L.Run(0.5f);
	}

	/// <summary>
	/// The nth child of a trail is its nth point, as Level makes them.
	/// </summary>
	GameObject Point(int trail, int n) => L.trails[trail].transform.GetChild(n).gameObject;

	void Night() {
		L.Enter(L.trigger);
		L.Run(6);
	}

	void Collect(int trail) {
		for (int n = 0; n < 3; n++)
			L.Enter(Point(trail, n));
		L.Run(0.5f);
	}

	/// <summary>
	/// Two vectors count as equal when their difference is shorter than 0.001.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-3f, $"{expected} != {actual}");

	[Fact]
	public void DayAndNightSwapBehindTheFade() {
		L.Enter(L.trigger);
		L.Run(1);
		// A second entry comes one second into the swap. The test expects control off and the
		// enclosure up at 2.5 s, and the swap done 6 s after the first entry, so the second entry
		// does not restart it.
		L.Enter(L.trigger);
		L.Run(1.5f);
		Assert.False(L.swap.motor.canControl);
		Assert.True(L.swap.enclosure.active);
		Assert.True(RenderSettings.fog);
		L.Run(3.5f);
		Assert.False(RenderSettings.fog);
		Assert.True(L.swap.nightmesh.active);
		Assert.False(L.swap.daymesh.active);
		Assert.True(L.swap.motor.canControl);
		// After the swap to night the player stands at y 15.4, the height of the trail points.
		Assert.Equal(15.4f, L.player.transform.position.y);
		L.Enter(Point(1, 0));
		Assert.True(Point(1, 1).active);
		Night();
		Assert.True(RenderSettings.fog);
		Assert.True(L.swap.daymesh.active);
		// Two more swaps, to day and back to night, reset trail 1 to its first point. Only point 0
		// shows, and it stays the target until it is entered again.
		Night();
		Assert.True(Point(1, 0).active);
		Assert.False(Point(1, 1).active);
		Assert.Same(Point(1, 0), L.trails[1].target);
		L.Enter(Point(1, 0));
		Assert.Same(Point(1, 1), L.trails[1].target);
	}

	[Fact]
	public void TrailShowsOnePointAtATimeAndScoresOnTheLast() {
		Night();
		Assert.True(Point(0, 0).active);
		Assert.False(Point(0, 1).active);
		L.Enter(Point(0, 0));
		L.Enter(Point(0, 1));
		Assert.False(Point(0, 1).active);
		Assert.True(Point(0, 2).active);
		Assert.Equal(0, Score.score);
		L.Enter(Point(0, 2));
		Assert.Equal(1, Score.score);
		Assert.False(L.trails[0].lightBeam.active);
		Assert.True(PointsCollect_Base.got[0]);
		Assert.True(Light_Follow.got);
	}

	[Fact]
	public void LightFollowsTheHeading() {
		Night();
		// Facing the first point of trail 0 gives 10.1 and facing away after a half turn gives
		// 0.1. Collecting the trail returns the 0.6 that Level set.
		Assert.Equal(10.1f, L.pointlight.intensity, 3);
		L.player.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
		L.Run(0.5f);
		Assert.Equal(0.1f, L.pointlight.intensity, 3);
		Collect(0);
		Assert.Equal(0.6f, L.pointlight.intensity, 3);
	}

	[Fact]
	public void SoundPlaysAtThePointUntilTheTrailIsDone() {
		Night();
		var sound = L.nightsound.GetComponent<AudioSource>();
		Assert.True(sound.isPlaying);
		Near(Point(1, 0).transform.position, L.nightsound.transform.position);
		Collect(1);
		Assert.False(sound.isPlaying);
	}

	[Fact]
	public void StarPointsAtThePointUntilTheSkyTrailIsDone() {
		Night();
		var star = L.starbase.transform;
		Assert.True(L.starbase.active);
		// The star's forward is the unit direction from the starbase to point 2,0, and the sky
		// sphere sits on the player.
		Near((Point(2, 0).transform.position - star.position).normalized, star.forward);
		Near(L.player.transform.position, L.skysphere.transform.position);
		Collect(2);
		Assert.False(L.starbase.active);
		Assert.True(Star_Follow.SkyGot);
	}

	[Fact]
	public void WindBlowsTowardThePointUntilTheTrailIsDone() {
		Night();
		// The expected velocity is the unit direction from the player to point 3,0, scaled to 100.
		Near((Point(3, 0).transform.position - L.player.transform.position).normalized * 100, L.nightwind.worldVelocity);
		Collect(3);
		Near(new Vector3(0, 0, 0), L.nightwind.worldVelocity);
	}

	[Fact]
	public void SphereIsCollectedThreeSecondsAfterATouchOnlyWhileActive() {
		L.Exit(L.safe);
		L.Run(1.5f);
		// Outside the safe zone and in no spiral block, sphere 2 is drained within 1.5 s. A touch
		// then collects only sphere 3, which is still active, and only after 3 s, not 2.5.
		Assert.True(L.spheres[2].activity <= 0);
		L.Enter(L.spheres[2].gameObject);
		L.Enter(L.spheres[3].gameObject);
		L.Run(2.5f);
		Assert.True(L.spheres[3]);
		Assert.Equal(0, Score.score);
		L.Run(0.5f);
		Assert.False(L.spheres[3]);
		Assert.True(L.spheres[2]);
		Assert.Equal(1, Score.score);
		Assert.True(WindBlow.blowalways);
	}

	[Fact]
	public void SafeZoneRechargesAndStopsTheDrains() {
		L.Exit(L.safe);
		L.Run(1);
		// Activity goes from 1 to 0 over two frames outside, from 0 to 0.5 over two frames inside,
		// and back to 0 in one frame outside.
		Assert.Equal(0, L.spheres[2].activity);
		L.Enter(L.safe);
		L.Run(1);
		Assert.Equal(0.5f, L.spheres[2].activity);
		L.Exit(L.safe);
		L.Run(0.5f);
		Assert.Equal(0, L.spheres[2].activity);
	}

	[Fact]
	public void AwaySphereIsPushedAheadAndSlidesBackWhenDrained() {
		var sphere = L.spheres[0].transform;
		var player = L.player.transform;
		L.Exit(L.safe);
		player.position = new Vector3(0, 2, 10);
		L.Run(0.5f);
		Assert.Equal(120, sphere.localPosition.z);
		player.position = new Vector3(0, 2, 500);
		L.Run(0.5f);
		Assert.Equal(676, sphere.localPosition.z);
		player.position = new Vector3(0, 2, 499);
		// A direct quarter-second Step, with no OnTriggerStay, takes 0.25 off the activity.
		Host.Step(0.25f);
		Assert.Equal(0.75f, L.spheres[0].activity);
		player.position = new Vector3(0, 2, 498);
		L.Run(0.5f);
		player.position = new Vector3(0, 2, 497);
		L.Run(40);
		Assert.Equal(-278, sphere.localPosition.z);
	}

	[Fact]
	public void FieldOfViewDrainsWhenOffScreenOrHidden() {
		var sphere = L.spheres[1];
		var mesh = L.level.GetComponent<Collider>();
		L.Exit(L.safe);
		L.Run(0.5f);
		Assert.Equal(1, sphere.activity);
		sphere.gameObject.renderer.isVisible = false;
		L.Run(0.5f);
		Assert.Equal(0.5f, sphere.activity);
		sphere.gameObject.renderer.isVisible = true;
		// A wall that hides every probe point but the top one, then all five.
		L.level.transform.position = new Vector3(0, 2, 50);
		// The wall spans y −1 to 5 and z 45 to 55, between the camera at (0, 2, 0) and the spheres
		// at z 100.
		mesh.size = new Vector3(100, 6, 10);
		L.Run(0.5f);
		Assert.Equal(0.5f, sphere.activity);
		mesh.size = new Vector3(100, 100, 10);
		L.Run(0.5f);
		Assert.Equal(0, sphere.activity);
	}

	[Fact]
	public void SpiralDrainsOutsideEveryBlock() {
		L.Exit(L.safe);
		L.Enter(L.spirals[0]);
		L.Enter(L.spirals[1]);
		// The player is still inside block 1 after leaving block 0, so there is no drain; leaving
		// both drains 0.5 in one frame.
		L.Exit(L.spirals[0]);
		L.Run(0.5f);
		Assert.Equal(1, L.spheres[2].activity);
		L.Exit(L.spirals[1]);
		L.Run(0.5f);
		Assert.Equal(0.5f, L.spheres[2].activity);
	}

	[Fact]
	public void WindDrainsWhileMovingInTheBlow() {
		var sphere = L.spheres[3];
		L.Exit(L.safe);
		L.Run(1);
		Assert.Equal(1, sphere.activity);
		Input.axes["Vertical"] = 1;
		L.Run(0.5f);
		Assert.Equal(0.5f, sphere.activity);
		Input.axes["Vertical"] = 0;
		// After six still seconds the test expects the blow to be off: a second of moving leaves
		// 0.5 and the mountains' emitter off. Within four more seconds the blow returns and drains
		// the sphere to 0.
		L.Run(6);
		Input.axes["Vertical"] = 1;
		L.Run(1);
		Assert.Equal(0.5f, sphere.activity);
		Assert.False(L.mountains.GetComponent<ParticleEmitter>().emit);
		L.Run(4);
		Assert.Equal(0, sphere.activity);
		Assert.True(L.mountains.GetComponent<ParticleEmitter>().emit);
	}

	[Fact]
	public void MouseButtonsScaleAndInvertBothLooks() {
		float x = L.looks[0].sensitivityX, y = L.looks[1].sensitivityY;
		// Input.buttons is cleared at the end of each Step, so each Add is a press lasting one
		// frame. Up scales by 1.05, Down undoes it, and Invert flips Y on both looks.
		Input.buttons.Add("Mouse_Sensitivity_Up");
		L.Run(0.5f);
		Assert.Equal(x * 1.05f, L.looks[0].sensitivityX, 3);
		Assert.Equal(y * 1.05f, L.looks[1].sensitivityY, 3);
		Input.buttons.Add("Mouse_Sensitivity_Down");
		L.Run(0.5f);
		Input.buttons.Add("Invert_Mouse");
		L.Run(0.5f);
		Assert.Equal(x, L.looks[0].sensitivityX, 3);
		Assert.Equal(-y, L.looks[0].sensitivityY, 3);
		Assert.Equal(-y, L.looks[1].sensitivityY, 3);
		Assert.False(Screen.showCursor);
	}

	[Fact]
	public void QualityGateRemovesTheObjectBelowItsLevel() {
		foreach (var (quality, kept) in new[] { (QualityLevel.Good, false), (QualityLevel.Beautiful, true) }) {
			QualitySettings.currentLevel = quality;
			// A fresh Level is made for each quality level and checked after its first frame.
			L = new Level();
			L.Run(0.5f);
			Assert.Equal(kept, (bool)L.detail);
		}
	}

	[Fact]
	public void SkyCameraCopiesTheCameraRotation() {
		L.cam.transform.rotation = Quaternion.AngleAxis(30, Vector3.up);
		L.Run(0.5f);
		Assert.Equal(L.cam.transform.rotation, L.swap.skycamera.transform.rotation);
	}

	[Fact]
	public void TheStartWalksThroughDayNightTrailAndSphere() {
		// Main builds its own Level, whose Host.Reset clears this test's objects. Score 2 is trail
		// 0 plus sphere 3.
		var output = new StringWriter();
		System.Console.SetOut(output);
		Program.Main();
		Assert.Contains("1. after the trigger: night", output.ToString());
		Assert.Contains("score 2, gone True", output.ToString());
		Assert.Contains("5. after the trigger: day", output.ToString());
	}
}
