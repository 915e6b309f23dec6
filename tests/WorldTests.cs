/*
 * Checks the city's traffic and scenery by loading the city, placing the player or bots with
 * commands and direct field writes, and then reading the waypoints, lamps, materials and cameras.
 * Lane and Stops read pointNext waypoints by tag. Quiet gives a city with an empty, disabled
 * spawner, and Bot places one bot from the spawner's prefab with its target already booked. Most
 * steps are followed by a wait so the scripts run an update before the asserts.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Water;
using Xunit;

// The city around the player: traffic, junctions, day and night, graphics options and scene
// effects: jobs 21 to 25.
public class WorldTests
{
	static pointNext[] Lane(string tag) => GameObject.FindGameObjectsWithTag(tag).Select(g => g.GetComponent<pointNext>()).ToArray();

	// The stop flags of the junction points from west to east: ifzanyat, turnleft, turnleft1x1,
	// turnright1x1, turn_ustup_1x1.
	static string Stops() => string.Concat(GameObject.FindGameObjectsWithTag("Point").OrderBy(g => g.transform.position.x).Select(g => g.GetComponent<pointNext>().stop ? '1' : '0'));

	// The city without traffic: the player drives far from every waypoint, the spawner takes its
	// bots back and is then switched off.
	static void Quiet()
	{
		Game.City();
		// 3000 back along z is far from every waypoint, so four waits let the spawner take back
		// all its bots before it is disabled.
		Game.Do(Game.At(0, 0, -3000), "wait 4");
		Game.Find<bot_spawn>().enabled = false;
	}

	// A bot from the spawner's prefab, facing north at a point of the city, sent to a waypoint as
	// the spawner sends it.
	static bot_AI Bot(float x, float z, pointNext target)
	{
		bot_AI bot = Object.Instantiate(Game.Find<bot_spawn>().PrefBot[0], Levels.start + new Vector3(x, 0, z), Quaternion.identity).GetComponent<bot_AI>();
		bot.target = target;
		// The bot lowers its target's zanyat when it passes it, so the booking is raised here
		// first, keeping the count in step.
		target.zanyat++;
		Game.Do("wait 1");
		return bot;
	}

	static bool Brakes(bot_AI bot) => bot.GetComponent<bot_engine>().stopsign.activeSelf;

	[Fact]
	public void TrafficSettingFillsTheRingAroundThePlayerWithColouredBotsThatGoBackWhenFar()
	{
		Game.Start(1);
		Game.Do("wait 2", "press Menu", "press Settings", "press Car traffic: Medium", "press Accept", "press Continue", "press Let's go!", "wait 360");
		bot_spawn s = Game.Find<bot_spawn>();
		Assert.Equal((8, 8), (s.Bots1.Length, s.Bots2.Length));
		GameObject[] on = s.Bots1.Concat(s.Bots2).Where(b => b.activeSelf).ToArray();
		Assert.NotEmpty(on);
		Assert.Equal(on.Length, s.activebots1 + s.activebots2);
		// Every active bot sits at its own spot, between 150 and 300 from the player, painted in
		// one of the prefab's random_color colours.
		Assert.Equal(on.Length, on.Select(b => b.transform.position).Distinct().Count());
		foreach (GameObject b in on)
		{
			Assert.InRange((b.transform.position - s.Player.transform.position).magnitude, 150, 300);
			Assert.Contains(b.GetComponentsInChildren<MeshRenderer>()[0].sharedMaterials[0].color, s.PrefBot[0].GetComponent<random_color>().col);
		}

		// Far from every waypoint all bots are taken back, both counters drop to zero and every
		// waypoint's zanyat is released.
		Game.Do(Game.At(0, 0, -3000), "wait 4");
		Assert.DoesNotContain(s.Bots1.Concat(s.Bots2), b => b.activeSelf);
		Assert.Equal((0, 0), (s.activebots1, s.activebots2));
		Assert.All(Lane("Point1").Concat(Lane("Point2")), p => Assert.Equal(0, p.zanyat));

		// Two points of a tag for three bots: the pools are filled all the same.
		Game.Start(2);
		// The retag comes before the first wait, so the spawner finds only two Point1 waypoints.
		foreach (GameObject p in GameObject.FindGameObjectsWithTag("Point1").Skip(2)) p.tag = "Untagged";
		Game.Do("wait 2");
		Assert.DoesNotContain(null, Game.Find<bot_spawn>().Bots1);
	}

	[Fact]
	public void BotTakesTheOnlyWayOutOfAWaypointWhateverItsTurnPreferenceAndBlinksThatSignal()
	{
		Quiet();
		pointNext junction = Game.Find<bot_turnleft1x1>().GetComponent<pointNext>(), lane = junction.nextL;
		bot_AI bot = Bot(0, 220, junction);
		// Sending the bot back to the junction three times repeats the choice; each time it must
		// pick nextL with povor 1, which lights the left signal.
		for (int pass = 0; pass < 3; pass++)
		{
			Assert.Same(lane, bot.target);
			Assert.Equal(1, bot.povor);
			bot.target = junction;
			Game.Do("wait 1");
		}
		// The left signal blinks: on after 10 waits, off 25 waits later, then on again 25 waits
		// after that.
		Game.Do("wait 10");
		Assert.True(bot.PovorL.activeSelf && !bot.PovorR.activeSelf);
		Game.Do("wait 25");
		Assert.False(bot.PovorL.activeSelf);
		Game.Do("wait 25");
		Assert.True(bot.PovorL.activeSelf);

		int before = lane.zanyat;
		// Five short of the point along z and facing it, the bot reaches the waypoint. Its target
		// moves to nextP, its booking passes from lane to nextP and the signal stops.
		bot.transform.position = lane.pos - new Vector3(0, 0, 5);
		Game.Do("wait 1");
		Assert.Equal((lane.nextP, 0), (bot.target, bot.povor));
		Assert.Equal((before - 1, 1), ((int)lane.zanyat, (int)lane.nextP.zanyat));
		Assert.False(bot.PovorL.activeSelf || bot.PovorR.activeSelf);
	}

	[Fact]
	public void BotSlowsForWhatIsAheadButNotForBarriersAndItsWheelsDriveBrakeAndSteerAsItsEngineSays()
	{
		Game.City();
		// Twelve short of the player's start position, the bot has something ahead: prepyatstvie
		// is set and its limit is 7.25 × 2.5 = 18.125.
		bot_AI bot = Bot(0, -12, Lane("Point1")[3]);
		WheelCollider[] wheels = bot.GetComponentsInChildren<WheelCollider>();
		Assert.True(bot.prepyatstvie);
		Assert.Equal(7.25 * 2.5, bot.maxSpeed, 2);
		Assert.Equal((0f, bot.Vertic * 50), (wheels[0].motorTorque, wheels[3].motorTorque));
		Assert.False(Brakes(bot));
		// Given a forward speed of 10, the bot brakes: Vertic is -1, the stopsign lamp is on and
		// every wheel has 40 brake torque.
		bot.GetComponent<Rigidbody>().velocity = bot.transform.forward * 10;
		Game.Do("wait 1");
		Assert.Equal(-1, bot.Vertic);
		Assert.True(Brakes(bot));
		Assert.All(wheels, w => Assert.Equal(40, w.brakeTorque));

		// At (40, 38) nothing counts as ahead: the limit rises to 60, and only wheels[1] steers,
		// by Horizon × 45.
		bot.transform.position = Levels.start + new Vector3(40, 0, 38);
		Game.Do("wait 1");
		Assert.False(bot.prepyatstvie);
		Assert.Equal(60, bot.maxSpeed);
		Assert.Equal((bot.Horizon * 45, 0f), (wheels[1].steerAngle, wheels[2].steerAngle));
	}

	[Fact]
	public void BotWaitsAtAStoppedWaypointHoldingItsBrakesAndGoesWhenItClears()
	{
		Quiet();
		// The bot_ifzanyat waypoint holds bots while the first waypoint it watches is booked.
		pointNext watched = Game.Find<bot_ifzanyat>().ifzanyatstop[0], junction = Game.Find<bot_ifzanyat>().GetComponent<pointNext>();
		watched.zanyat = 1;
		bot_AI bot = Bot(-20, 216, junction);
		Assert.Equal(24, bot.maxSpeed, 2);
		// One short of the junction, the bot keeps the junction as its target with a zero limit
		// and its brakes held. Freeing the watched point lets it move on to nextL within two
		// waits.
		bot.transform.position = junction.pos - new Vector3(0, 0, 1);
		Game.Do("wait 1");
		Assert.Equal((junction, 0f), (bot.target, bot.maxSpeed));
		Assert.True(bot.stop && Brakes(bot));
		watched.zanyat = 0;
		Game.Do("wait 2");
		Assert.Same(junction.nextL, bot.target);
		Assert.False(Brakes(bot));
	}

	[Fact]
	public void PlayersSignalInTheJunctionTriggersStopsTheBotsThatMustGiveWay()
	{
		Quiet();
		// The player's own signal sets P (no signal), L or R on the turnleft1x1 trigger; Stops
		// reads the five junction flags from west to east.
		bot_playertrigger left = Game.Find<bot_turnleft1x1>().player_trigger;
		Game.Do(Game.At(0, 0, 235), "wait 2");
		Assert.True(left.P && !left.L && !left.R);
		Assert.Equal("01111", Stops());
		Lane("Point2")[2].stop = true;
		Game.Do("wait 1");
		Assert.Equal("00011", Stops());
		Game.Do("key LeftBracket 1", "wait 1");
		Assert.True(left.L && !left.P);
		Assert.Equal("00001", Stops());
		Game.Do("key RightBracket 1", "wait 1");
		Assert.True(left.R && !left.L);
		Assert.Equal("00000", Stops());
		// P cancels the signal. A second P, then leaving the trigger by 30 along x, leaves P clear
		// with only turn_ustup_1x1 stopped.
		Game.Do("key P 1", "wait 1");
		Assert.False(left.L || left.P || left.R);
		Game.Do("key P 1", "wait 1", Game.At(30, 0, 235), "wait 2");
		Assert.Equal("00001", Stops());
		Assert.False(left.P);
	}

	[Fact]
	public void JunctionRulesStopForOncomingBotsUnlessTheyAreHeldOrTurnAlongside()
	{
		Quiet();
		pointNext[] right = Lane("Point1"), oncoming = Lane("Point2");
		Assert.Equal("00000", Stops());
		// Each step keeps what earlier steps set: it changes one waypoint's zanyat and stop,
		// waits, and compares the five flags.
		void Step(pointNext p, int zanyat, bool held, string stops)
		{
			p.zanyat = (short)zanyat;
			p.stop = held;
			Game.Do("wait 1");
			Assert.Equal(stops, Stops());
		}
		// A booked oncoming[2] stops four points, but once it is held only turnright1x1 and
		// turn_ustup_1x1 stay stopped. A booked oncoming[3] then stops all five.
		Step(oncoming[2], 1, false, "01111");
		Step(oncoming[2], 1, true, "00011");
		Step(oncoming[3], 1, false, "11111");
		Step(oncoming[4], 1, false, "10011");
		Step(right[2], 1, true, "10011");
		Step(right[2], 1, false, "11011");
		Step(right[2], 0, false, "10011");
		Step(right[3], 1, false, "11011");
	}

	[Fact]
	public void SpeedSektorSetsTheLimitOfABotEnteringAndLeavingIt()
	{
		Game.City();
		// Built without Bot, so nothing is booked: 250 back the bot's limit is 10, and at the
		// start it is 20.
		bot_AI bot = Object.Instantiate(Game.Find<bot_spawn>().PrefBot[0], Levels.start + new Vector3(0, 0, -250), Quaternion.identity).GetComponent<bot_AI>();
		Game.Do("wait 2");
		Assert.Equal(10, bot.maxSpeed);
		bot.transform.position = Levels.start;
		Game.Do("wait 1");
		Assert.Equal(20, bot.maxSpeed);
	}

	[Fact]
	public void TrafficLightLightsOnePhaseAtATimeAndReleasesEachApproachOnlyOnItsGreen()
	{
		Game.City();
		Svetofor light = Game.Find<Svetofor>();
		// Each time sits just short of a phase change, so one wait crosses it. For example, 15.99
		// lights lamp 2, the only phase that clears pnt2, while only lamp 0 clears pnt1.
		foreach ((float time, int lamp) in new[] { (14.99f, 1), (15.99f, 2), (30.99f, 3), (31.99f, 0) })
		{
			light.time = time;
			Game.Do("wait 1");
			GameObject[][] lamps = { light.o1, light.o2, light.o3, light.o4 };
			Assert.Equal(Enumerable.Range(0, 4).Select(i => i == lamp), lamps.Select(l => l[0].activeSelf));
			Assert.Equal((lamp != 0, lamp != 2), (light.pnt1[0].stop, light.pnt2[0].stop));
		}
	}

	[Fact]
	public void ClockRunsAndTurnsTheSunFadingItInAndBlendingTheSkyAtDawn()
	{
		Game.City();
		Times t = Game.Find<Times>();
		// At 4:30 the sun stands at 5° with half intensity, and the sky blend is 0.25.
		t.H = 4;
		t.S = 30;
		Game.Do("wait 1");
		Assert.Equal(Quaternion.Euler(5, 0, 0), t.sun.transform.localRotation);
		Assert.Equal(0.5, t.sun.GetComponent<Light>().intensity, 3);
		Assert.Equal(0.25, t.skymat.GetFloat("_Blend"), 3);
		// Fifty-one waits since S was set add 1.02, which is 0.02 a wait.
		Game.Do("wait 50");
		Assert.Equal((4, 31.02), (t.H, System.Math.Round(t.S, 2)));
		t.H = 7;
		Game.Do("wait 1");
		Assert.Equal((Quaternion.Euler(36.875f, 0, 0), 0f), (t.sun.transform.localRotation, t.skymat.GetFloat("_Blend")));
	}

	[Fact]
	public void ClockWrapsPastMidnightAndTheSunFadesAtDuskAndIsOffAtNight()
	{
		Game.City();
		Times t = Game.Find<Times>();
		t.H = 19;
		t.S = 30;
		Game.Do("wait 1");
		Assert.Equal(Quaternion.Euler(164.375f, 0, 0), t.sun.transform.localRotation);
		Assert.Equal((0.5, 0.25), (System.Math.Round(t.sun.GetComponent<Light>().intensity, 3), System.Math.Round(t.skymat.GetFloat("_Blend"), 3)));
		// From 23:59.99, one 0.02 step gives 60.01, which wraps to hour 0 and 0.01; at night the
		// sun is off and the blend is 1.
		t.H = 23;
		t.S = 59.99f;
		Game.Do("wait 1");
		Assert.Equal((0, 0.01, false, 1f), (t.H, System.Math.Round(t.S, 2), t.sun.activeSelf, t.skymat.GetFloat("_Blend")));
	}

	[Fact]
	public void GraphicsSettingsChooseTheWaterReflectionsAndFpsCounterThatTheCityUses()
	{
		Game.Start(1);
		Game.Do("wait 2", "press Menu", "press Settings", "press Reflection: Good", "press Show FPS: No", "press Accept", "press Continue", "press Let's go!", "wait 330");
		waterqual water = Game.Find<waterqual>();
		// These settings give water a2 in Simple mode, a 256-wide cubemap on the car's third
		// material and a cubemap camera reaching 110.
		Assert.True(!water.a1.activeSelf && water.a2.activeSelf);
		Assert.Equal(Water.WaterMode.Simple, water.a2.GetComponent<Water>().waterMode);
		Camera cube = Object.FindObjectsOfType<Camera>().Single(c => c.name == "CubemapCamera");
		Assert.Equal(110, cube.farClipPlane);
		Assert.Equal(256, ((RenderTexture)Game.Car().GetComponentsInChildren<Renderer>()[0].sharedMaterials[2].GetTexture("_Cube")).width);
		// 1 << Time.frameCount % 6 parses as 1 << (frameCount % 6): one cube face per frame,
		// covering all six over six frames.
		Assert.Equal(1 << Time.frameCount % 6, cube.faceMask);
		Assert.Contains("Label \" fps: 50.00\"", Game.Screen());

		Camera mirror = Game.Car().GetComponent<engine>().camL.GetComponent<Camera>();
		// The cabin view, where the left mirror is in use.
		Game.Do("press CAM", "press CAM", "press CAM", "press CAM");
		int renders = mirror.renders;
		Game.Do("wait 9");
		Assert.Equal(renders + 3, mirror.renders);
		Assert.Equal(ShadowQuality.All, QualitySettings.shadows);
	}

	[Fact]
	public void LowestSettingsShowPlainWaterSmallReflectionsAndNoFpsAndAPresetChangeRebuildsTheCubemap()
	{
		Game.Start(2);
		// Loaded straight into the city with fresh statics, the defaults show plain water a1, a
		// 64-wide cubemap and no fps label.
		Game.Do("wait 30");
		waterqual water = Game.Find<waterqual>();
		Assert.True(water.a1.activeSelf && !water.a2.activeSelf);
		Material chrome = Game.Car().GetComponentsInChildren<Renderer>()[0].sharedMaterials[2];
		Assert.Equal(64, ((RenderTexture)chrome.GetTexture("_Cube")).width);
		Assert.DoesNotContain("fps", Game.Screen());
		menuoptions.reflect = 4;
		Game.Do("wait 1");
		Assert.Equal(512, ((RenderTexture)chrome.GetTexture("_Cube")).width);
		Assert.Equal(150, Object.FindObjectsOfType<Camera>().Single(c => c.name == "CubemapCamera").farClipPlane);
	}

	[Fact]
	public void PolesTakeTheMarkersPlacesAndLoseTheirLightWhenBrokenWhileFlaresMarkersSparksAndCargoWork()
	{
		Game.City();
		StolbBrok[] poles = Object.FindObjectsOfType<StolbBrok>();
		Assert.Equal(new[] { Levels.start + new Vector3(8, 0, 20), Levels.start + new Vector3(8, 0, 40) }, poles.Select(p => p.transform.position));
		Assert.Null(GameObject.FindGameObjectWithTag("stolb"));
		// A crash near the first pole destroys its light, which then compares equal to null; the
		// second pole keeps its own.
		Game.Do(Game.At(8, 0.2f, 15), "crash 5", "wait 2");
		Assert.True(poles[0].light == null && poles[1].light != null);

		LensFlare flare = Game.Find<lightsSkr>().GetComponent<LensFlare>();
		Assert.Equal(1 / (flare.transform.position - Game.Find<CamCar>().transform.position).magnitude, flare.brightness, 5);
		Assert.Equal(800, Game.Find<Gruz>().GetComponent<Rigidbody>().mass);

		trigger_light marker = Game.Find<trigger_light>();
		// One second rises to full and falls back by what is left of it.
		float alpha = marker.Mat.color.a;
		Game.Do("wait 50");
		Assert.InRange(marker.Mat.color.a, 0.97 - alpha, 1.03 - alpha);
		Assert.Equal((1, 0.8f, 0), (marker.Mat.color.r, marker.Mat.color.g, marker.Mat.color.b));

		Game.Do(Game.At(-30, 0.2f, 30), "crash 10");
		// Half a second, before the crash's own one-second destroy.
		Game.Find<TimeDestroy>().time = 0.5f;
		Game.Do("wait 20");
		// The 0.5 timer outlives 20 waits but not 30.
		Assert.Single(Object.FindObjectsOfType<TimeDestroy>());
		Game.Do("wait 10");
		Assert.Empty(Object.FindObjectsOfType<TimeDestroy>());
	}
}
