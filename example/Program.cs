// The start: does the engine's part and no more. Level builds the level in code as a scene would,
// wiring every public field the scripts name; Main walks the player through it and prints.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds a reference to every built object so Main and the tests can reach them, and stands in for
/// physics: Enter, Exit and Run deliver the trigger messages by hand.
/// </summary>
public class Level {
	public GameObject player, cam, trigger, nightpoints, nightsound, skysphere, starbase, safe, level, mountains, detail;
	public GameObject[] spirals = new GameObject[3];
	public DayNightSwap swap;
	public Light pointlight;
	public ParticleEmitter nightwind;
	public MouseLook[] looks = new MouseLook[2];
	public PointsCollect_Base[] trails = new PointsCollect_Base[4];
	public SphereCollect[] spheres = new SphereCollect[4];
	/// <summary>
	/// The triggers the player counts as inside. Run sends OnTriggerStay to each of them on every
	/// frame. As a set it holds an object once, though a second Enter still sends OnTriggerEnter
	/// again.
	/// </summary>
	HashSet<GameObject> inside = new HashSet<GameObject>();

	/// <summary>
	/// Coordinates are relative to the parent, and the stub's Transform adds the parent's position.
	/// So point12 at (10, 15.4, 40) under a trail at the origin sits at world (10, 15.4, 40).
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null) {
		var g = new GameObject(name);
		if (parent != null)
			g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	public Level() {
		// This must come first. Each GameObject registers itself with the host as it is made, so
		// without the reset a previous level's behaviours would keep getting Start and Update.
		Host.Reset();
		player = Make("player", 0, 2, 0);
		player.AddComponent<Collider>();
		cam = Make("camera", 0, 0, 0, player);
		cam.AddComponent<Camera>();
		looks[0] = player.AddComponent<MouseLook>();
		looks[1] = cam.AddComponent<MouseLook>();
		var mouse = player.AddComponent<MouseLookModifiers>();
		mouse.ml1 = looks[0];
		mouse.ml2 = looks[1];
		player.AddComponent<FadeNear>().player = player;

		swap = player.AddComponent<DayNightSwap>();
		swap.motor = player.AddComponent<CharacterMotor>();
		swap.dust = Make("dust");
		swap.skysphere = skysphere = Make("skysphere");
		starbase = Make("starbase", 0, 5, 0, skysphere);
		swap.skycamera = Make("skycamera");
		swap.skycamera.AddComponent<Camera>().backgroundColor = new Color(0.39607844f, 0.39215687f, 0.28627452f);
		cam.AddComponent<CopyCamRotation>().target = swap.skycamera;
		swap.cities = Make("cities");
		swap.temple_lightcones = Make("temple_lightcones");
		swap.skylights = Make("skylights");
		swap.daymesh = Make("daymesh");
		swap.nightmesh = Make("nightmesh");
		swap.pointlight = pointlight = Make("pointlight").AddComponent<Light>();
		pointlight.intensity = 0.6f;
		swap.fader = Make("fader");
		swap.fader.AddComponent<Renderer>().material.color = new Color(0, 0, 0, 0);
		swap.enclosure = Make("enclosure");
		swap.daymusic = Make("daymusic").AddComponent<AudioSource>();
		swap.daymusic.Play();
		// With no physics, the trigger's position plays no part; it fires only when Enter is
		// called on it.
		trigger = Make("nightday", 0, 2, 10);
		trigger.AddComponent<Collider>();
		trigger.AddComponent<NightDayTrigger>().swap = swap;

		// Four trails of three points each; their beams stand outside, as a trail's children are its points.
		swap.nightpoints = nightpoints = Make("nightpoints");
		// Each trail's only children are its three points, in the order they are made. GetChild(j)
		// in Main and the tests relies on that order.
		for (int k = 0; k < 4; k++) {
			var trail = Make("trail" + k, 0, 0, 0, nightpoints);
			trails[k] = trail.AddComponent<PointsCollect_Base>();
			trails[k].baseindex = k;
			trails[k].lightBeam = Make("beam" + k, 10 * k, 0, 20);
			trails[k].mainaudio = trail.AddComponent<AudioSource>();
			trails[k].collectmid = new AudioClip();
			trails[k].collectfinal = new AudioClip();
			for (int j = 0; j < 3; j++)
				Make("point" + k + j, 10 * k, 15.4f, 20 + 10 * j, trail);
		}
		// Each hint gets the trail it follows as pc_base: the light on trail 0, the sound on trail
		// 1, the star on trail 2 and the wind on trail 3.
		var lightHint = trails[0].gameObject.AddComponent<Light_Follow>();
		lightHint.pc_base = trails[0];
		lightHint.player = player;
		lightHint.pointlight = pointlight;
		// The sound hint moves its own object, so it sits on the night sound, not on trail 1.
		swap.nightsound = nightsound = Make("nightsound");
		nightsound.AddComponent<AudioSource>();
		var soundHint = nightsound.AddComponent<Sound_Follow>();
		soundHint.pc_base = trails[1];
		soundHint.player = player;
		var starHint = trails[2].gameObject.AddComponent<Star_Follow>();
		starHint.pc_base = trails[2];
		starHint.player = player;
		starHint.starbase = starbase;
		starHint.sky = skysphere;
		var windHint = trails[3].gameObject.AddComponent<Wind_Follow>();
		windHint.pc_base = trails[3];
		windHint.player = player;
		windHint.nightwind = nightwind = Make("nightwind").AddComponent<ParticleEmitter>();

		// Four spheres ahead, in view, and what drains them.
		for (int k = 0; k < 4; k++) {
			// x is 30·(k−1), so the spheres stand at x −30, 0, 30 and 60, all at z 100. That is
			// ahead of a player who faces +z with the identity rotation.
			var sphere = Make("sphere" + k, 30 * (k - 1), 2, 100);
			sphere.AddComponent<Renderer>().isVisible = true;
			spheres[k] = sphere.AddComponent<SphereCollect>();
			spheres[k].which = k;
		}
		spheres[0].gameObject.AddComponent<AwayCollector>().player = player;
		level = Make("level", 0, -10, 0);
		var mesh = level.AddComponent<Collider>();
		// Centred at y −10 with height 10, the box spans y −15 to −5, wholly below the camera and
		// the spheres at y 2. It only stands in a line of sight when a test moves or resizes it.
		mesh.size = new Vector3(1000, 10, 1000);
		var fov = spheres[1].gameObject.AddComponent<FOVCollector>();
		fov.playercam = cam.GetComponent<Camera>();
		fov.levelMesh = mesh;
		spheres[2].gameObject.AddComponent<SpiralCollector>().target = spheres[2];
		for (int i = 0; i < 3; i++) {
			// Three blocks stand at x 30 and z 30, 40 and 50, numbered 0 to 2 by n. The player is
			// in one only after Enter.
			spirals[i] = Make("spiral" + i, 30, 0, 30 + 10 * i);
			spirals[i].AddComponent<Collider>();
			spirals[i].AddComponent<SpiralBlock>().n = i;
		}
		spheres[3].gameObject.AddComponent<WindCollector>();
		mountains = Make("mountains");
		mountains.AddComponent<ParticleEmitter>();
		Make("wind").AddComponent<WindBlow>().mountains = mountains;
		safe = Make("safe");
		safe.AddComponent<Collider>();
		var zone = safe.AddComponent<SafeSphere>();
		zone.city_away = spheres[0];
		zone.city_fov = spheres[1];
		zone.city_path = spheres[2];
		zone.city_wind = spheres[3];
		detail = Make("detail");
		// QualitySettings.currentLevel starts at Fantastic in the stub; a test lowers it to Good
		// to see this object removed.
		detail.AddComponent<ActivateAtQualityLevel>().QL = QualityLevel.Beautiful;

		// The scene starts by day, with the player in the safe zone.
		foreach (var g in new[] { swap.dust, skysphere, swap.nightmesh, nightpoints, nightsound, swap.enclosure })
			g.SetActiveRecursively(false);
		RenderSettings.fog = true;
		// It is added without OnTriggerEnter, so the safe zone only hears OnTriggerStay until a
		// later Exit.
		inside.Add(safe);
	}

	public void Enter(GameObject g) {
		inside.Add(g);
		// The message is sent at once, outside any frame, so its effect can be checked before the
		// next Run. An inactive object, such as a point not yet shown, gets nothing, yet it still
		// stays in the set.
		g.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
	}

	public void Exit(GameObject g) {
		inside.Remove(g);
		g.SendMessage("OnTriggerExit", player.GetComponent<Collider>());
	}

	// Frames of half a second; a trigger the player is in hears of it each frame.
	public void Run(float seconds) {
		// Frames are counted by t < seconds, so Run(6) is 12 frames, Run(0.5) is one, and Run(0.7)
		// rounds up to two. OnTriggerStay follows each frame's Update and coroutines.
		for (float t = 0; t < seconds; t += 0.5f) {
			Host.Step(0.5f);
			foreach (var g in inside)
				g.SendMessage("OnTriggerStay", player.GetComponent<Collider>());
		}
	}

	public string Time() => swap.daymesh.active ? "day" : "night";
}

public static class Program {
	public static void Main() {
		var l = new Level();
		// One frame runs first, so every behaviour has had Start before the printout.
		l.Run(0.5f);
		Console.WriteLine($"0. it is {l.Time()}, fog {RenderSettings.fog}");
		l.Enter(l.trigger);
		l.Run(6);
		// The names of the active points over all four trails, in trail order and then point
		// order.
		var shown = string.Join(" ", l.trails.SelectMany(t => Enumerable.Range(0, 3).Select(j => t.transform.GetChild(j).gameObject)).Where(g => g.active).Select(g => g.name));
		Console.WriteLine($"1. after the trigger: {l.Time()}, fog {RenderSettings.fog}, sky {l.swap.skycamera.GetComponent<Camera>().backgroundColor}, player y {l.player.transform.position.y}, points shown {shown}");
		Console.WriteLine($"2. light {l.pointlight.intensity:0.##}, sound at {l.nightsound.transform.position}, star looks {l.starbase.transform.forward}, wind {l.nightwind.worldVelocity}");
		for (int j = 0; j < 3; j++)
			l.Enter(l.trails[0].transform.GetChild(j).gameObject);
		l.Run(0.5f);
		Console.WriteLine($"3. trail 0 collected: score {Score.score}, light {l.pointlight.intensity:0.##}");
		// The player leaves the safe zone so the spheres' drains can act, then stands on sphere 3
		// and touches it.
		l.Exit(l.safe);
		l.player.transform.position = l.spheres[3].transform.position;
		l.Enter(l.spheres[3].gameObject);
		l.Run(3);
		// !l.spheres[3] uses the stub Object's bool conversion, which is true once the sphere has
		// been destroyed.
		Console.WriteLine($"4. sphere 3 touched: score {Score.score}, gone {!l.spheres[3]}, wind always {WindBlow.blowalways}");
		l.Enter(l.trigger);
		l.Run(6);
		Console.WriteLine($"5. after the trigger: {l.Time()}, fog {RenderSettings.fog}");
	}
}
