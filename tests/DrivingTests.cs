/*
 * Drives the car in the city through Game's command steps and checks the engine, wheels, lights,
 * camera, damage and gearbox. The checks read fields of the car's components and the printed
 * screen. Key, tap and button steps feed input; "speed", "slip", "tilt" and "crash" steps set the
 * car's state directly, so each rule can be checked with known numbers. The earlier tests walk
 * through whole jobs. The later ones pin the rules underneath, such as torque by rpm, brake
 * build-up, steering rates, surface grip, light modes and camera views.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Driving in the city: jobs 9 to 14, then the rules they rest on.
public class DrivingTests
{
	static engine Engine() => Game.Car().GetComponent<engine>();
	// Front left, front right, rear left, rear right.
	static WheelCollider[] Wheels() => Game.Car().GetComponentsInChildren<WheelCollider>();
	/// <summary>
	/// Counts every transform in the scene with that exact name, such as the skid marks and the
	/// sparks.
	/// </summary>
	static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name);
	// A key pressed and let go, times over.
	static string[] Press(string key, int times) => Enumerable.Repeat(new[] { "key " + key + " 1", "wait 1" }, times).SelectMany(k => k).ToArray();

	[Fact]
	public void KeysAndScreenButtonsStartDriveSteerAndSwitchTheCarAndThePauseCornerStopsTime()
	{
		Game.City();
		engine e = Engine();
		WheelCollider[] w = Wheels();
		// Torque reaches the rear left wheel, since index 2 is the rear left.
		Game.Do("press STARTENGINE", "key W 2");
		Assert.True(e.engwork && w[2].motorTorque > 0);
		Game.Do("press A", "key Space 1", "key L 1", "key LeftBracket 1", "key C 1", "key Q 1");
		Assert.True(w[0].steerAngle < 0 && e.ruchn.activeSelf);
		// Space pulls the handbrake; L, LeftBracket, C and Q each step their own mode from 0 to 1.
		Assert.Equal((1, 1, 1, 1), (control.svet, control.povor, CamCar.zadcam, control.povor_cam));
		// A tap in that corner pauses: time stops and the car's controls are hidden.
		Game.Do("tap 1200 670");
		Assert.Equal((1, 0f), (menupause.onoff, Time.timeScale));
		Assert.False(e.CarCanvas.activeSelf);
	}

	[Fact]
	public void EngineStartsAndStopsBurnsFuelByRpmShowsItsDialsAndStopsForGoodOnAnEmptyTank()
	{
		Game.City();
		engine e = Engine();
		Game.Do("press STARTENGINE", "wait 20");
		float fuel = e.kolvobnz;
		Game.Do("wait 50");
		// Idling burns 1000 * 17 * 2e-6 = 0.034 litres over those 50 steps.
		Assert.Equal(fuel - 1000 * 17 * 2e-6f, e.kolvobnz, 3);
		Game.Do("press STARTENGINE");
		Assert.False(e.engwork);
		Game.Do("press STARTENGINE", "key W 1", "speed 10", "key W 2");
		string screen = Game.Screen();
		Assert.Contains("text geartextui: 1", screen);
		Assert.Contains("text speedtextui: 41 km/h", screen);
		Assert.Contains("text obortextui: 6163 rpm", screen);
		// The speedometer needle angle equals the shown speed, 41.
		Assert.Equal(41, e.pribSp.transform.localRotation.eulerAngles.z, 2);
		// Engine sound pitch is 1 + rpm / 4000 * 1.3, so 6163 rpm gives about 3.0.
		Assert.Equal(1 + e.obor1 / 4000 * 1.3f, e.audio1.GetComponent<AudioSource>().pitch, 4);

		Assert.False(e.bnzlamp.activeSelf);
		e.kolvobnz = 9.6f;
		Game.Do("wait 1");
		// The low-fuel lamp is lit at 9.6 litres, while the text rounds it to 10.
		Assert.True(e.bnzlamp.activeSelf);
		Assert.Equal("10 liter", e.bnztextui.text);
		e.kolvobnz = 0.001f;
		// Once the tank runs dry the engine stops, and pressing start does not restart it.
		Game.Do("wait 20", "press STARTENGINE");
		Assert.False(e.engwork);
		Assert.Contains("text obortextui: 0 rpm", Game.Screen());
		Assert.Contains("text bnztextui: 0 liter", Game.Screen());
	}

	[Fact]
	public void WheelsTakeTorqueBrakeAndSteeringAndGrassSetsTheirGripAndTakesSkidMarks()
	{
		Game.City();
		engine e = Engine();
		WheelCollider[] w = Wheels();
		Game.Do(Game.At(30, 0, 0), "press STARTENGINE", "key D 10", "key W 2");
		// Only the rear wheels drive and only the front wheels steer.
		Assert.Equal(new[] { 0, 0, e.mottorq, e.mottorq }, w.Select(c => c.motorTorque));
		Assert.Equal(new[] { e.strangl, e.strangl, 0, 0 }, w.Select(c => c.steerAngle));
		Assert.True(e.mottorq > 0 && e.strangl > 0);
		Game.Do("key Space 2");
		float b = e.brktorq;
		// The rear wheels get 100 more brake torque than the front, from the handbrake held with
		// Space.
		Assert.Equal(new[] { b, b, b + 100, b + 100 }, w.Select(c => c.brakeTorque));
		Assert.True(b > 0);
		Assert.All(w, c => Assert.Equal(0.7f, c.wheelDampingRate, 4));

		Game.Do("slip 0.8 0", "wait 2");
		// On grass, grip 0.6, a sideways slip of 0.8 cuts the sideways stiffness to 0.6 * (1 -
		// 0.48) = 0.312.
		Assert.All(w, c => Assert.Equal(0.6f * (1 - 0.6f * 0.8f), c.sidewaysFriction.stiffness, 4));
		skid s = w[0].GetComponent<skid>();
		Assert.True(s.whsound0.activeSelf);
		Assert.True(s.particle0.GetComponent<ParticleSystem>().emissionRate > 0);
		Assert.All(Object.FindObjectsOfType<MeshRenderer>().Where(r => r.name == "Mark"), r => Assert.Equal("skidgrass", r.sharedMaterials[0].name));
		// Eight marks exist after these two steps, all with the grass material.
		Assert.Equal(8, Count("Mark"));
	}

	[Fact]
	public void HeadlightsTheTailLightUnderTheBrakeSignalsExhaustSmokeFadingWithSpeedAndTheSpeedFollowTheCar()
	{
		Game.City();
		lights l = Game.Car().GetComponent<lights>();
		Game.Do("key L 1", "wait 1", "key L 1", "key P 1");
		Assert.True(l.light.activeSelf && l.lightBlizh.activeSelf && !l.lightDaln.activeSelf);
		Assert.True(l.povoL.activeSelf && l.povoR.activeSelf);
		Game.Do("wait 25");
		// Both signals are dark again 25 steps later.
		Assert.False(l.povoL.activeSelf || l.povoR.activeSelf);

		ParticleSystem smoke = Game.Car().GetComponentsInChildren<glushit>()[0].part.GetComponent<ParticleSystem>();
		// Smoke size is 0 while the engine is off.
		Assert.Equal(0, smoke.startSize);
		Game.Do("press STARTENGINE", "speed 3.66", "wait 20");
		Assert.Equal(15, Game.Car().GetComponent<realspeed>().spe);
		Assert.Equal(0.5f * Engine().glush, smoke.startSize);
		// Driving, the smoke takes half of glush as its size and half alpha.
		Assert.True(smoke.startSize > 0.5f);
		Assert.Equal(0.5f, smoke.startColor.a);
		// The tail light, off while the car stood braked, comes on when it drives and goes off under the brake.
		Assert.True(l.light2.activeSelf);
		Game.Do("key S 2");
		Assert.False(l.light2.activeSelf);
	}

	[Fact]
	public void CabinViewSitsAtTheSeatShowsTheMirrorsAndTurnsTheHead()
	{
		Game.City();
		engine e = Engine();
		Transform cam = Game.Find<CamCar>().transform;
		Game.Do(Press("C", 4));
		Game.Do("wait 8");
		Assert.Equal(4, CamCar.zadcam);
		Assert.True(Vector3.Distance(e.campos.transform.position, cam.position) < 0.001f);
		Assert.True(e.camL.activeSelf && !e.camR.activeSelf && !e.otrazh.activeSelf);
		// In the cabin the left mirror camera is on and has rendered 3 times. The right mirror
		// image is drawn on screen.
		Assert.Equal(3, e.camL.GetComponent<Camera>().renders);
		Assert.Contains("DrawTexture \"POVOR_CAM_R\"", Game.Screen());
		Game.Do("key E 1");
		// E turns the head 60 degrees and switches the mirror camera to the right one.
		Assert.Equal(60, cam.rotation.eulerAngles.y, 2);
		Assert.True(e.camR.activeSelf && !e.camL.activeSelf);
	}

	[Fact]
	public void ImpactTakesHpPlaysTheCrashAndLeavesSparksForOneSecond()
	{
		Game.City();
		crush k = Game.Car().GetComponent<crush>();
		Game.Do(Game.At(-30, 0, 40), "crash 10", "wait 45");
		// A crash of 10 takes 2 hp and plays the crash clip once at volume 2.
		Assert.Equal(98, k.hp, 3);
		Assert.Contains("text hptextui: 98 hp", Game.Screen());
		Assert.Equal(("crash", 2f), Game.Car().GetComponent<AudioSource>().played.Select(p => (p.clip.name, p.volumeScale)).Single());
		Assert.Equal(1, Count("PartPrefab"));
		Game.Do("wait 6");
		// The one spark object is gone 6 steps after the 45-step check.
		Assert.Equal(0, Count("PartPrefab"));
	}

	[Fact]
	public void AutomaticGearboxShiftsUpOnRpmDownWhenSlowToNeutralAtAStopAndIntoReverse()
	{
		Game.City();
		engine e = Engine();
		Game.Do("press STARTENGINE", "key W 1", "speed 10", "key W 30");
		// Holding the throttle shifts up on rpm: gear 2, then gear 4, and gear 5 at speed 20.
		Assert.Equal(2, e.gear);
		Game.Do("key W 30");
		Assert.Equal(4, e.gear);
		Game.Do("speed 20", "key W 60");
		Assert.Equal(5, e.gear);
		Game.Do("speed 5", "wait 50");
		// Slowing to 5 shifts down to 3; stopping gives 1, shown as N.
		Assert.Equal(3, e.gear);
		Game.Do("speed 0", "wait 50");
		Assert.Equal(1, e.gear);
		Game.Do("key S 2");
		// Gear 0 is reverse, shown as R, and lights the reversing lamp.
		Assert.Equal((0, "R"), (e.gear, e.geartextui.text));
		Assert.True(e.zads.activeSelf);
		Game.Do("speed -3", "key W 2");
		// Rolling back at -3 with the throttle brakes: the stop lamp lights and the gear stays 0.
		Assert.True(e.stop.activeSelf && e.gear == 0);
		Game.Do("speed 0", "wait 2");
		Assert.Equal("N", e.geartextui.text);
	}

	[Fact]
	public void ManualGearsStepWithKeysAndButtonsStopAtBothEndsPauseTheTorqueAndReverseOnTheThrottle()
	{
		// The "press >" step before driving makes the gearbox answer X, Z and the gear buttons
		// instead of shifting by itself.
		Game.City("press >");
		engine e = Engine();
		Game.Do("press STARTENGINE");
		Game.Do(Press("X", 5));
		Game.Do("click GearUp", "wait 1");
		// Gear 5, shown as 4, is the top, so GearUp there changes nothing.
		Assert.Equal((5, "4"), (e.gear, e.geartextui.text));
		Game.Do("click GearDown", "key W 2");
		// Right after a shift the torque is 0; after 25 more steps of throttle it returns.
		Assert.Equal((4, 0f), (e.gear, e.mottorq));
		Game.Do("key W 25");
		Assert.True(e.mottorq > 0);
		Game.Do(Press("Z", 5));
		Assert.Equal(0, e.gear);
		// At gear 0 a second GearDown does nothing. Throttle in reverse gives negative torque.
		Game.Do("click GearUp", "click GearDown", "click GearDown", "wait 30", "key W 2");
		Assert.Equal((0, "R"), (e.gear, e.geartextui.text));
		Assert.True(e.mottorq < 0 && e.zads.activeSelf);
		Game.Do("click GearUp", "wait 1");
		Assert.Equal("N", e.geartextui.text);
	}

	[Fact]
	public void TorqueGrowsWithRpmPeaksFrom4000To4500AndIsGoneAbove5500()
	{
		Game.City("press >");
		engine e = Engine();
		Game.Do("press STARTENGINE", "key X 1");
		foreach ((string speed, float torque) in new[] { ("0", 112.5f), ("6.9", 225), ("8.5", 58.7f), ("10", 0) })
		{
			Game.Do("speed " + speed, "key W 3");
			Assert.Equal(torque, e.mottorq, 1);
		}
	}

	[Fact]
	public void BrakeRisesFromHalfAtFiftyASecondLightsTheStopLampLetsGoWhenReleasedAndHoldsAtAStandstill()
	{
		Game.City();
		engine e = Engine();
		WheelCollider w = Wheels()[0];
		Game.Do("press STARTENGINE", "key W 1", "speed 5", "key W 2");
		Assert.Equal(0, w.brakeTorque);
		Assert.False(e.stop.activeSelf);
		Game.Do("key S 2");
		// Braking starts at 20 and adds 1 each step held: 21 after two steps, 31 after ten more.
		Assert.Equal(21, w.brakeTorque);
		Assert.True(e.stop.activeSelf && !e.stop_off.activeSelf);
		Game.Do("key S 10");
		Assert.Equal(31, w.brakeTorque);
		Game.Do("wait 2");
		// Letting go drops the brake to 0 while moving, and the stop lamp goes out.
		Assert.Equal(0, w.brakeTorque);
		Assert.False(e.stop.activeSelf);
		Game.Do("speed 0", "wait 2");
		// At a standstill the brake holds by itself and the lamp stays lit.
		Assert.True(w.brakeTorque > 0 && e.stop.activeSelf);
	}

	[Fact]
	public void SteeringTurnsGraduallyCentresOnlyAtSpeedAndFollowsTheTiltWhenChosen()
	{
		Game.City();
		engine e = Engine();
		Game.Do("key D 10");
		// Steering turns gradually, reaching 4 degrees after 10 steps, up to 45.
		Assert.Equal(4, e.strangl, 3);
		Game.Do("key D 200", "wait 10");
		Assert.Equal(45, e.strangl);
		Game.Do("speed 20", "wait 10");
		// Only at speed does it centre: 3 degrees over 10 steps. Steering into the turn at speed
		// then regains 1.5 over 10 steps.
		Assert.Equal(42, e.strangl, 3);
		Game.Do("key D 10");
		Assert.Equal(43.5f, e.strangl, 3);

		Game.Start(1);
		Game.Do("wait 2", "press Menu", "press Control", "press Steering: Buttons", "press Accept", "press Continue", "press Let's go!", "wait 260");
		// After switching the steering option, the A button is no longer drawn.
		Assert.DoesNotContain("DrawTexture \"A\"", Game.Screen());
		Game.Do("tilt -0.5", "wait 50");
		// Tilt -0.5 gives -45 * 1.5 * 0.5^1.3, about -27.4 degrees.
		Assert.Equal(-45 * 1.5f * Mathf.Pow(0.5f, 1.3f), Wheels()[0].steerAngle, 2);
		Game.Do("tilt 0.9", "wait 50");
		// Tilt 0.9 would give about 58.9, which is held at 45.
		Assert.Equal(45, Engine().strangl, 2);
	}

	[Fact]
	public void EachSurfaceSetsGripAndDampingAColliderWithoutARendererGripsAsTheRoadAndTheTerrainGoesByItsHeaviestLayer()
	{
		Game.City();
		WheelCollider w = Wheels()[0];
		// The road, the sand and shoulder patches, then the terrain's grass, sand and shoulder columns, each in another row.
		foreach ((float x, float z, float grip, float damping) in new[] { (0f, 0f, 1f, 0.2f), (30, 15, 0.7f, 0.9f), (30, 30, 0.8f, 0.45f), (-50, -100, 0.6f, 0.7f), (0, -240, 0.7f, 0.9f), (50, -170, 0.8f, 0.45f) })
		{
			// Each row is a position, then the expected forward grip and damping there.
			Game.Do(Game.At(x, 0, z), "wait 1");
			Assert.Equal(grip, w.forwardFriction.stiffness, 4);
			Assert.Equal(damping, w.wheelDampingRate, 4);
		}
		// The house's roof has a collider and no renderer: it grips as the road.
		Game.Do(Game.At(-30, 4.1f, 50), "wait 1");
		Assert.Equal((1f, 0.2f), (w.forwardFriction.stiffness, w.wheelDampingRate));
	}

	[Fact]
	public void SkiddingOnTheRoadSmokesWithTheSlipSquaredScreechesOnlyPastTheThresholdAndItsMarksAndTheirMeshesLastFiveSeconds()
	{
		Game.City();
		skid s = Wheels()[0].GetComponent<skid>();
		ParticleSystem smoke = s.particle3.GetComponent<ParticleSystem>();
		Game.Do("slip 0.6 0.2", "wait 2");
		// The smoke rate for a slip of 0.6, 0.2 is 6.4. At 0.4, 0.4 it is 0 and the screech stops.
		Assert.Equal(6.4f, smoke.emissionRate, 3);
		Assert.True(s.sound.activeSelf);
		// The forward stiffness is the road's grip 1 less 0.6 * 0.2, so 0.88.
		Assert.Equal(1 - 0.6f * 0.2f, s.wheel.forwardFriction.stiffness, 4);
		Assert.Equal("skidroad", Object.FindObjectsOfType<MeshRenderer>().First(r => r.name == "Mark").sharedMaterials[0].name);
		Mesh[] meshes = Object.FindObjectsOfType<MeshFilter>().Where(f => f.name == "Mark").Select(f => f.mesh).ToArray();
		Game.Do("slip 0.4 0.4", "wait 1");
		Assert.Equal(0, smoke.emissionRate);
		Assert.False(s.sound.activeSelf);
		Game.Do("wait 250");
		Assert.Equal(0, Count("Mark"));
		// After 250 steps no mark is left and their meshes are destroyed too.
		Assert.All(meshes, m => Assert.True(m == null));
	}

	[Fact]
	public void LightModesCycleBackToOffAndSignalsSwitchOrCancelFromKeysAndButtons()
	{
		Game.City();
		lights l = Game.Car().GetComponent<lights>();
		Game.Do(Press("L", 3));
		Assert.True(l.lightDaln.activeSelf && !l.lightBlizh.activeSelf);
		Game.Do("press SVET");
		// SVET after the high beam switches everything off.
		Assert.True(l.light_off.activeSelf && !l.light.activeSelf && !l.lightDaln.activeSelf);
		Game.Do("key LeftBracket 1", "wait 1", "press POVORR");
		// POVORR switches from the left signal to the right one.
		Assert.True(l.povoR.activeSelf && !l.povoL.activeSelf);
		Game.Do("key RightBracket 1");
		// RightBracket while the right signal is on cancels it.
		Assert.False(l.povoR.activeSelf);
		Game.Do("press POVORA", "press POVORA");
		// Two POVORA presses switch it on and back to 0.
		Assert.Equal(0, control.povor);
	}

	[Fact]
	public void CameraViewsStepFartherBehindThenTheCabinAndWrapToTheFirst()
	{
		Game.City();
		Transform car = Game.Car().transform, cam = Game.Find<CamCar>().transform;
		// The expected camera positions are in the car's own space. The fifth press wraps back to
		// view 0, at (0, 2.5, -6).
		foreach (Vector3 at in new[] { new Vector3(0, 3.5f, -9), new Vector3(0, 5, -13), new Vector3(0, 1.8f, -4), new Vector3(-0.4f, 1.4f, 0.3f), new Vector3(0, 2.5f, -6) })
		{
			Game.Do("press CAM");
			Assert.True(Vector3.Distance(at, car.InverseTransformPoint(cam.position)) < 0.01f);
		}
		Assert.Equal(0, CamCar.zadcam);
	}

	[Fact]
	public void BarriersAndLightBumpsTakeNoHpTheLampLightsBelow25AndHpStopsAtZero()
	{
		Game.City();
		crush k = Game.Car().GetComponent<crush>();
		// The barrier crash and the bump of 1 take nothing. The crash of 370 takes a fifth, 74,
		// leaving 26.
		Game.Do(Game.At(40, 0, 40), "crash 50", Game.At(-30, 0, 40), "crash 1", "crash 370", "wait 1");
		Assert.Equal(26, k.hp, 3);
		Assert.False(k.hplamp.activeSelf);
		Game.Do("crash 10", "wait 1");
		// Another 2 hp lost leaves 24, below 25, and the lamp lights.
		Assert.True(k.hplamp.activeSelf);
		Game.Do("crash 1000", "wait 1");
		// The crash of 1000 would go past zero, but the text stops at 0 hp.
		Assert.Equal("0 hp", k.hptextui.text);
	}
}
