/*
 * Drives the city scene through Game's command steps (waits, presses, clicks, keys, taps, drags,
 * set speeds and crashes). After the steps, each test checks game fields, the printed screen or
 * the save file. The tests cover warehouse orders, refuelling, repair, the pause menu, towing,
 * both maps, route finding and loading saved progress. Most start from Game.City() with 30000$, 70
 * litres and 100 hp. CityWithSave writes the save file while still in the garage, so the city
 * reads it when "Let's go!" loads it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The city: orders, refuel, repair, pause, map and saved progress: jobs 15 to 20.
public class CityTests
{
	/// <summary>
	/// Positions are compared within 0.05 units, so small float drift in placement passes.
	/// </summary>
	static void Near(Vector3 want, Vector3 got) => Assert.True((want - got).magnitude < 0.05f, want + " != " + got);

	// Into the city through the garage with this save file.
	static void CityWithSave(string save)
	{
		Game.Start(1);
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "saveplayer.n4e"), save);
		Game.Do("wait 2", "press Let's go!", "wait 260");
	}

	[Fact]
	public void OrderTakenAtAWarehouseIsRoutedDeliveredPaidAndSaved()
	{
		Game.City();
		Sklads s = Game.Find<Sklads>();
		minimap_points icons = Game.Find<minimap_points>();
		Sklads.unitzakaz order = s.sklad[1].myzakaz;
		// The expected price uses integer arithmetic throughout. For example, a damage of 10 gives
		// 1 + 10 / 2 = 6, then 157 * 6 = 942 and 942 / 5 = 188$.
		int cost = 157 * (1 + s.damages[order.type] / 2) / 5;
		Game.Do(Game.At(15, 0.2f, 45), "wait 2");
		string panel = Game.Screen();
		Assert.Contains("text textopen: Maintown  Point №1  Window №2\ntext textfinish: Maintown  Point №2  Window №1\ntext textdistan: 157 m\n", panel);
		Assert.Contains($"text texttype: {s.types[order.type]}\ntext textdamage: {s.damages[order.type]}%\ntext textves: {order.ves}kg\ntext textcost: {cost}$\n", panel);

		Game.Do("click AccessZakaz", "wait 1");
		// Once the order is taken, only the destination warehouse, the third, stays active. The
		// route gets five points and the target marker lands on icon 2.
		Assert.Equal(new[] { false, false, true }, s.sklad.Select(k => k.gameObject.activeSelf));
		Assert.Equal(5, s.minimap.arrgpsway.Length);
		Near(icons.objicons[2].anchoredPosition3D, s.minimap.pntTarget.anchoredPosition3D);

		// The panel opens only at a full stop, so the car rolls in at speed 5 and then stops
		// before the screen is read.
		Game.Do(Game.At(-15, 0.2f, 200), "speed 5", "wait 1", "speed 0", "wait 2");
		string end = Game.Screen();
		Assert.Contains("text textopen: Maintown  Point №2  Window №1\n", end);
		Assert.Contains($"text textcost: {cost}$\n", end);
		Assert.Contains("text textstart: Maintown  Point №1  Window №2\n", end);

		Game.Do("click EndZakaz", "wait 1");
		// Index 8 of the nine-line save is the money, so it must hold the starting 30000 plus this
		// order's price.
		Assert.Equal("" + (30000 + cost), Game.Lines("saveplayer.n4e")[8]);
		Assert.Contains($"text TextMoney: {30000 + cost}$", Game.Screen());
		// Ending the order clears the drawn route and brings every warehouse back.
		Assert.Empty(s.minimap.arrgpsway);
		Assert.All(s.sklad, k => Assert.True(k.gameObject.activeSelf));
	}

	[Fact]
	public void OrderPanelOpensOnlyAtAFullStopAndPaysWholeMetresTimesHalfTheDamageTimesWholeThreeTonnes()
	{
		Game.City();
		Sklads s = Game.Find<Sklads>();
		Assert.All(s.sklad, k => Assert.NotEqual(k.npunkt, k.myzakaz.finish.npunkt));
		// A fixed order from the second to the third warehouse (type 9, 4500 kg) makes the price a
		// known constant, 1130$.
		s.sklad[1].myzakaz = new Sklads.unitzakaz { finish = s.sklad[2], type = 9, ves = 4500 };
		Game.Do(Game.At(15, 0.2f, 45), "speed 5", "wait 2");
		// Still moving at speed 5, so no panel; it shows once stopped and hides again when the car
		// moves.
		Assert.DoesNotContain("textcost", Game.Screen());
		Game.Do("speed 0", "wait 2");
		Assert.Contains("text textcost: 1130$", Game.Screen());
		Game.Do("speed 5", "wait 2");
		Assert.DoesNotContain("textcost", Game.Screen());
	}

	[Fact]
	public void SecondOrderIsRefusedWhileOneIsActive()
	{
		Game.City();
		Sklads s = Game.Find<Sklads>();
		// An order is taken at the second warehouse; the car then stops at another one, where the
		// accept button is not shown.
		Game.Do(Game.At(15, 0.2f, 45), "wait 2", "click AccessZakaz", Game.At(15, 0.2f, 30), "speed 5", "wait 1", "speed 0", "wait 2");
		Assert.DoesNotContain("button AccessZakaz", Game.Screen());

		// Calling AccessZakaz directly, with the panel filled from the first warehouse, leaves the
		// active order's start as the second warehouse and the first one hidden.
		openskladmenu panel = s.openbutton.GetComponent<openskladmenu>();
		panel.UpdateText(s.sklad[0]);
		panel.AccessZakaz();
		Assert.Same(s.sklad[1], s.zakaz_st);
		Assert.False(s.sklad[0].gameObject.activeSelf);
	}

	[Fact]
	public void StoppedAtTheStationWithTheEngineOffTheButtonFillsTheTankAndChargesPerLitre()
	{
		Game.City();
		engine car = Game.Car().GetComponent<engine>();
		car.kolvobnz = 30;
		// Ten litres go in (30 to 40) and 100$ goes out, which is 10$ a litre.
		Game.Do(Game.At(15, 0.2f, 70), "wait 2", "click ZapravlBenz", "wait 100");
		Assert.Equal(40, car.kolvobnz, 0);
		Assert.Equal(29900, Money.klvmoney, 0);
		Assert.Contains("text bnztextui: 40 liter", Game.Screen());
	}

	[Fact]
	public void RefuellingIsStoppedByARunningEngineByMovingAndAtAFullTank()
	{
		Game.City();
		engine car = Game.Car().GetComponent<engine>();
		car.kolvobnz = 30;
		// Starting the engine ends refuelling at once.
		Game.Do(Game.At(15, 0.2f, 70), "wait 2", "click ZapravlBenz", "press STARTENGINE", "wait 1");
		Assert.True(car.engwork);
		Assert.False(car.zapravl);
		// The engine is stopped again here, but the car moves at speed 3, so the click does not
		// start refuelling.
		Game.Do("press STARTENGINE", "click ZapravlBenz", "speed 3", "wait 2");
		Assert.False(car.zapravl);
		// Left long enough, the tank stops at 70 litres and refuelling switches itself off.
		Game.Do("speed 0", "wait 2", "click ZapravlBenz", "wait 500");
		Assert.False(car.zapravl);
		Assert.Equal(70, car.kolvobnz);
	}

	[Fact]
	public void StoppedAtTheServiceRepairSetsFullHealthAndChargesPerMissingPoint()
	{
		Game.City();
		crush car = Game.Car().GetComponent<crush>();
		// The crash of 100 takes 20 hp. Clicking the service while still moving at speed 5 leaves
		// hp at 80.
		Game.Do(Game.At(-30, 0.2f, 38), "crash 100", Game.At(15, 0.2f, 90), "speed 5", "wait 2", "click STOwork");
		Assert.Equal(80, car.hp);
		Game.Do("speed 0", "wait 2", "click STOwork", "wait 1");
		Assert.Equal(100, car.hp);
		// Repairing 20 missing points costs 400$: 30000 - 400 = 29600, so 20$ a point.
		Assert.Contains("text TextMoney: 29600$", Game.Screen());
	}

	[Fact]
	public void EscapeOrThePauseButtonStopsTimeContinueResumesAndExitQuitsAfterConfirming()
	{
		Game.City();
		menupause pause = Game.Find<menupause>();
		Game.Do("key Escape 1");
		Assert.Equal(0, Time.timeScale);
		Assert.True(pause.pausepanel.activeSelf);
		// The pause screen shows the Call 911 button and hides the speed text.
		Assert.Contains("Button \"Call 911\"", Game.Screen());
		Assert.DoesNotContain("speedtextui", Game.Screen());
		Game.Do("press Continue");
		Assert.Equal((0, 1f), (menupause.onoff, Time.timeScale));
		Assert.False(pause.pausepanel.activeSelf);

		// The tap pauses, as Escape does. Escape then closes the pause even with the exit question
		// open, leaving onoff at 0.
		Game.Do("tap 1180 620", "press Exit", "key Escape 1");
		Assert.Equal(0, menupause.onoff);
		// Answering No to the exit question keeps the game running; only Yes sets Host.quit.
		Game.Do("wait 1", "key Escape 1", "press Exit", "press No");
		Assert.False(Host.quit);
		Game.Do("press Exit", "press Yes");
		Assert.True(Host.quit);
	}

	[Fact]
	public void GarageFromThePauseAsksFirstAndWaitsForTheAdWhenOneIsDue()
	{
		Game.City();
		// No keeps the city; Yes loads level 1, the garage.
		Game.Do("key Escape 1", "press Garage", "press No", "press Garage", "press Yes", "wait 1");
		Assert.Equal(1, Application.loadedLevel);

		Game.Do("wait 2", "press Let's go!", "wait 2");
		// Setting timeAdmob to -1 makes an ad due, so going to the garage first shows the
		// interstitial and a WAIT box.
		timeAd.timeAdmob = -1;
		Assert.Contains("Interstitial shown", Game.Output("key Escape 1", "press Garage", "press Yes", "wait 1"));
		Assert.Contains("Box \"WAIT...\"", Game.Screen());
		// The city, level 2, stays after 240 steps; the garage loads within the next 15.
		Game.Do("wait 240");
		Assert.Equal(2, Application.loadedLevel);
		Game.Do("wait 15");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Call911TowsTheCarToTheServiceForTwoThousandAndRaisesOnlyLowFuelAndHealth()
	{
		Game.City();
		GameObject car = Game.Car();
		Game.Do("speed 10", "key Escape 1", "press Call 911", "press No", "press Call 911", "press Yes");
		Near(Levels.start + new Vector3(15, 0.2f, 90), car.transform.position);
		Assert.Equal(Vector3.zero, car.GetComponent<Rigidbody>().velocity);
		// Towing costs 2000$. Health at 100 and fuel at 70 are left as they were.
		Assert.Equal((0, 28000f, 100f), (menupause.onoff, Money.klvmoney, car.GetComponent<crush>().hp));
		Assert.Equal(70, car.GetComponent<engine>().kolvobnz, 1);

		car.GetComponent<engine>().kolvobnz = 5;
		// Crash 600 takes hp to 0 and fuel is at 5. The tow raises them only to 10 hp and 20
		// litres, for another 2000$.
		Game.Do(Game.At(-30, 0.2f, 38), "crash 600", "key Escape 1", "press Call 911", "press Yes");
		Assert.Equal((26000f, 10f), (Money.klvmoney, car.GetComponent<crush>().hp));
		Assert.Equal(20, car.GetComponent<engine>().kolvobnz, 1);
	}

	[Fact]
	public void CornerMapTurnsWithTheCameraZoomsOutWithSpeedAndTheFullMapOpensInThePause()
	{
		Game.City();
		minimap map = Game.Find<minimap>();
		minimap_points icons = Game.Find<minimap_points>();
		Assert.Equal(new Vector3(6, 6, 1), map.CanvRectTransf.localScale);
		// Icon 2 sits at the corner map's offset (-150, -150) plus positions scaled by 0.3.
		Near(new Vector3(-150 - 15 * 0.3f, -150 + 206 * 0.3f, 0), icons.objicons[2].anchoredPosition3D);

		// Four C presses reach the cabin view. Holding E turns the head 60 degrees, and the corner
		// map turns with it.
		Game.Do("key C 1", "wait 1", "key C 1", "wait 1", "key C 1", "wait 1", "key C 1", "wait 1", "key E 5");
		Assert.Equal(60, map.CanvRectTransf.rotation.eulerAngles.z, 2);
		Game.Do("speed 25", "wait 2");
		// At speed 25 the map scale drops from 6 to 600 / 202.5, about 2.96.
		Assert.Equal(600 / 202.5f, map.CanvRectTransf.localScale.x, 3);

		Game.Do("key Escape 1", "wait 1");
		Assert.Equal(new Vector2(1920, 1080), map.CanvMask.sizeDelta);
		// The full map's position is openmappos (175, 0) times openmapsize 1.5, that is 262.5.
		Near(new Vector3(175 * 1.5f, 0, 0), map.CanvRectTransf.anchoredPosition3D);
		Near(new Vector3(985 * 0.3f, 1200 * 0.3f, 0), icons.objicons[2].anchoredPosition3D);
	}

	[Fact]
	public void FullMapPansAndPinchesWithinItsLimitsAndResetsWhenClosed()
	{
		Game.City();
		minimap map = Game.Find<minimap>();
		Game.Do("key Escape 1", "drag 600 300 30 30");
		Near(new Vector3(195, 20, 0), map.openmappos);
		Game.Do("drag 600 300 900 900");
		// A long drag stops at (250, 250), however far it goes.
		Near(new Vector3(250, 250, 0), map.openmappos);

		Game.Do("pinch 100 200");
		// The pinch scales the size by the finger spread: 1.5 * 200 / 100 = 3. Next, 3 * 1280 /
		// 200 = 19.2 is held at 15, and the closing pinch stops at 1.5.
		Assert.Equal(3, map.openmapsize, 3);
		Game.Do("pinch 200 1280");
		Assert.Equal(15, map.openmapsize);
		Game.Do("pinch 500 1");
		Assert.Equal(1.5f, map.openmapsize);

		Game.Do("press Continue");
		Assert.False(map.openmap);
		// Closing the map through Continue puts the pan back to (175, 0).
		Near(new Vector3(175, 0, 0), map.openmappos);
	}

	/// <summary>
	/// Places a checkpoint at that offset from Levels.start. The object carries a MeshRenderer.
	/// </summary>
	static minimap_checkpoints Checkpoint(float x, float z)
	{
		GameObject g = new GameObject("checkpoint", typeof(MeshRenderer));
		g.transform.position = Levels.start + new Vector3(x, 0, z);
		return g.AddComponent<minimap_checkpoints>();
	}

	[Fact]
	public void RouteTakesTheShorterWayFollowsOneWayLinksAndIsEmptyWhenTheTargetIsUnreachableOrSharesTheStartsCheckpoint()
	{
		Game.Start(2);
		minimap_checkpoints start = Checkpoint(600, 0), a = Checkpoint(620, 60), b = Checkpoint(620, 130), far = Checkpoint(700, 100), target = Checkpoint(600, 200), lone = Checkpoint(800, 200);
		// start reaches target two ways: through far (about 141 + 141 = 283) or through a and b
		// (about 63 + 70 + 73 = 206). The three-hop way is shorter, so it is chosen even though
		// far is listed first.
		start.next = new[] { far, a };
		far.next = new[] { target };
		a.next = new[] { b };
		b.next = new[] { target };
		// The link from target back to start is one-way and takes no part in the route found.
		target.next = new[] { start };
		Game.Do("wait 1", Game.At(600, 0.2f, 6), "wait 2");
		minimap_gps gps = Game.Find<minimap_gps>();
		gps.targetrealpos = target.pos;
		gps.FindWay();
		Assert.Equal(new[] { start, a, b, target }, gps.arrpointofway);
		Game.Do("wait 1");
		Near(Game.Find<minimap_points>().player_icon.anchoredPosition3D + new Vector3(10, 30, 0) * 0.3f, gps.arrgpsway[0].anchoredPosition3D);

		// No link leads to lone: the old route goes and none is drawn.
		gps.targetrealpos = lone.pos;
		gps.FindWay();
		Assert.Equal(new[] { start }, gps.arrpointofway);
		Assert.Empty(gps.arrgpsway);

		// A target about 7 units from start resolves to start's own checkpoint, so the route is
		// just start and nothing is drawn.
		gps.targetrealpos = start.pos + new Vector3(5, 0, 5);
		gps.FindWay();
		Assert.Equal(new[] { start }, gps.arrpointofway);
		Assert.Empty(gps.arrgpsway);
	}

	[Fact]
	public void SavedProgressIsLoadedIntoTheCityAndTheMoneyTextShowsIt()
	{
		// The nine save lines are position x, y, z, three rotation angles (y = 90 here), fuel, hp
		// and money.
		CityWithSave("-380\n0.2\n-1300\n0\n90\n0\n33\n44\n12345\n");
		GameObject car = Game.Car();
		Near(new Vector3(-380, 0.2f, -1300), car.transform.position);
		Assert.Equal(90, car.transform.eulerAngles.y, 2);
		Assert.Equal(33, car.GetComponent<engine>().kolvobnz, 1);
		Assert.Equal(44, car.GetComponent<crush>().hp);
		Assert.Contains("text TextMoney: 12345$", Game.Screen());
	}

	[Fact]
	public void SaveFileIsRebuiltWithDefaultsWhenItHasNotNineLines()
	{
		// A save of eight lines is replaced by the defaults: start position, zero rotation, 70
		// litres, 100 hp and 30000$.
		CityWithSave("1\n2\n3\n4\n5\n6\n7\n8\n");
		Assert.Equal(new[] { "-404.5", "0.2", "-1396.9", "0", "0", "0", "70", "100", "30000" }, Game.Lines("saveplayer.n4e"));
		Near(new Vector3(-404.5f, 0.2f, -1396.9f), Game.Car().transform.position);
		Assert.Contains("text TextMoney: 30000$", Game.Screen());
	}
}
