/*
 * Drives the splash, the garage and its menus through Game's command strings, then checks what
 * they leave behind: the screen's draw calls, the files in the data folder and the statics the
 * menus set. Game.Start has already loaded the level once, so a test that plants a file loads the
 * level again so that the file is read.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The splash, the garage and its menus: jobs 1 to 8.
public class MenuTests
{
	[Fact]
	public void SplashShowsTheLoadingPictureInTheChosenLanguageAndLoadsTheGarage()
	{
		Game.Start(0);
		// The third line, 1, is the language, so the splash shows the Russian picture.
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "option.solvaro"), "2\n2\n1\n1\n1\n0\n0\n");
		Host.Load(0);
		Game.Do("wait 1");
		Assert.Contains("DrawTexture \"loadRUS\"", Game.Screen());
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void LoadskrLoadsTheLevelAScriptAsksFor()
	{
		Game.Start(1);
		Game.Do("wait 2");
		// loading stays false until a script sets loadskr.level; the next wait starts that load
		// and shows the English picture of the default language.
		Assert.False(loadskr.loading);
		loadskr.level = 2;
		Game.Do("wait 1");
		Assert.Contains("DrawTexture \"loadENG\"", Game.Screen());
		Assert.True(loadskr.loading);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void SettingsFileStartsWithDefaultsAndTheGraphicsPageSavesOnAccept()
	{
		Game.Start(1);
		Game.Do("wait 2");
		// Each press steps one value by one: the first line, quality, goes from 2 to 3 and the
		// fourth, traffic, from 1 to 2. Accept then writes the file and applies the quality level.
		Assert.Equal(new[] { "2", "2", "0", "1", "1", "0", "0" }, Game.Lines("option.solvaro"));
		Game.Do("press Menu", "press Settings", "press Quality level: Simple", "press Car traffic: Medium", "press Accept");
		Assert.Equal(new[] { "3", "2", "0", "2", "1", "0", "0" }, Game.Lines("option.solvaro"));
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Assert.Equal(1, menuoptions.ind);
	}

	[Fact]
	public void SettingsFileIsReadAtStartAndRebuiltWhenNotSevenLines()
	{
		Game.Start(1);
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "option.solvaro"), "4\n1\n1\n2\n0\n1\n1\n");
		Host.Load(1);
		Game.Do("wait 2");
		// The lines map in order to quallvl, a value not checked here, lang, bots, water, sfps and
		// rulen.
		Assert.Equal((4, 1, 2, 0, 1, 1), (menuoptions.quallvl, languages.lang, menuoptions.bots, menuoptions.water, menuoptions.sfps, menuoptions.rulen));
		Assert.Equal(4, QualitySettings.GetQualityLevel());

		// A three-line file is replaced with the defaults, which also puts the language back to 0.
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "option.solvaro"), "4\n1\n1\n");
		Host.Load(1);
		Game.Do("wait 2");
		Assert.Equal(new[] { "2", "2", "0", "1", "1", "0", "0" }, Game.Lines("option.solvaro"));
		Assert.Equal(0, languages.lang);
	}

	[Fact]
	public void GraphicsCancelReloadsAndEachValueWrapsPastItsLast()
	{
		Game.Start(1);
		// Labels show the current value, so three presses from the default 1 wrap back to 1.
		// Cancel then reloads the file and drops the FPS change.
		Game.Do("wait 2", "press Menu", "press Settings", "press Water: Good", "press Water: Beautiful", "press Water: Fast");
		Assert.Equal(1, menuoptions.water);
		Game.Do("press Show FPS: No", "press Cancel");
		Assert.Equal(0, menuoptions.sfps);
		Assert.Equal(1, menuoptions.ind);
	}

	[Fact]
	public void SteeringResetQuitAndTheDevelopersLinksPages()
	{
		Game.Start(1);
		Game.Do("wait 2", "press Menu", "press Control", "press Steering: Buttons", "press Accept");
		Assert.Equal("1", Game.Lines("option.solvaro")[6]);

		// Reset writes its starting values over any save, whatever the save held; Exit sets
		// Host.quit only after Yes.
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "saveplayer.n4e"), "1\n2\n3\n4\n5\n6\n7\n8\n9\n");
		Game.Do("press Reset progress", "press Yes");
		Assert.Equal(new[] { "-404.5", "0.2", "-1396.9", "0", "0", "0", "70", "100", "30000" }, Game.Lines("saveplayer.n4e"));

		Assert.Contains("OpenURL https://vk.com/sampledev", Game.Output("press About the developer", "press VK"));
		Game.Do("press Cancel", "press Exit", "press No");
		Assert.False(Host.quit);
		Game.Do("press Exit", "press Yes");
		Assert.True(Host.quit);
	}

	[Fact]
	public void LanguageButtonsSwitchTheTextsAndTheChoiceIsReadBackAtTheNextStart()
	{
		Game.Start(1);
		Game.Do("wait 2", "press Menu", "press rus", "wait 1");
		Assert.Contains("Button \"Настройки\"", Game.Screen());
		Assert.Equal("1", Game.Lines("option.solvaro")[2]);

		// Clearing the static before the reload shows that the 1 is read back from the file.
		languages.lang = 0;
		Host.Load(1);
		Game.Do("wait 2");
		Assert.Equal(1, languages.lang);
		Assert.Contains("Button \"Продолжить\"", Game.Screen());
	}

	[Fact]
	public void ArrowsChooseTheCarAndTheCitySpawnsTheSame()
	{
		Game.Start(1);
		Game.Do("wait 2", "press >", "wait 1");
		Assert.Equal("car2", Game.Find<spawn>().lastcar.name);
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "car2");
		Game.Do("press >", "wait 1");
		Assert.Equal("car1", Game.Find<spawn>().lastcar.name);
		Game.Do("press <", "press Let's go!", "wait 260");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal("car2", Game.Car().name);
	}

	/// <summary>
	/// Returns the colour of the first material on the car's first renderer whose name starts with
	/// the prefix; if none matches, it throws with that prefix.
	/// </summary>
	static Color Paint(GameObject car, string material)
	{
		foreach (Material m in car.GetComponentsInChildren<Renderer>()[0].materials)
			if (m.name.StartsWith(material)) return m.color;
		throw new InvalidOperationException(material);
	}

	[Fact]
	public void ColourPagesPaintTheCarSaveAndPaintItInTheCity()
	{
		Game.Start(1);
		Game.Do("wait 2", "press Color");
		Assert.DoesNotContain("Button \"Color\"", Game.Screen());
		// Two steps right give index 2 for the first colour. The file keeps both indices, one per
		// line, and the garage car's color1 and color2 take those entries of colors.
		Game.Do("wait 1", "press >", "press >", "press Accept", "press Color 2", "press <", "press Accept");
		CarColor paint = Game.Find<CarColor>();
		Assert.Equal(0, CarColor.ind);
		Assert.Equal(new[] { "2", "3" }, Game.Lines("carcolor.n4e"));
		Assert.Equal(paint.colors[2], Paint(Game.Find<spawn>().lastcar, "color1"));
		Assert.Equal(paint.colors[3], Paint(Game.Find<spawn>().lastcar, "color2"));

		Game.Do("press Let's go!", "wait 260");
		Assert.Equal(paint.colors[2], Paint(Game.Car(), "color1"));
	}

	[Fact]
	public void CarColourFileIsRebuiltWhenNotTwoLines()
	{
		Game.Start(1);
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "carcolor.n4e"), "3\n");
		Game.Do("wait 2");
		Assert.Equal(new[] { "0", "0" }, Game.Lines("carcolor.n4e"));
	}

	[Fact]
	public void GarageLightsAndSignalsFollowKeysAndTaps()
	{
		Game.Start(1);
		// L lights light and light2, SVET turns light off, and Q starts the left signal, which is
		// off again 25 waits later. F lights both signals, and POVORA clears povor and both signal
		// lamps.
		Game.Do("wait 2", "key L 1", "wait 1");
		lightsGar lamps = Game.Find<lightsGar>();
		Assert.True(lamps.light.activeSelf && lamps.light2.activeSelf);
		Game.Do("press SVET", "key Q 1");
		Assert.False(lamps.light.activeSelf);
		Assert.True(lamps.povoL.activeSelf);
		Game.Do("wait 25");
		Assert.False(lamps.povoL.activeSelf);
		Game.Do("key F 1", "wait 30");
		Assert.True(lamps.povoL.activeSelf && lamps.povoR.activeSelf);
		Game.Do("press POVORA", "wait 1");
		Assert.Equal(0, controlGar.povor);
		Assert.False(lamps.povoL.activeSelf || lamps.povoR.activeSelf);
	}

	[Fact]
	public void LetsGoWaitsForTheDueAdThenLoadsTheCity()
	{
		Game.Start(1);
		Game.Do("wait 2");
		// With an ad due, the press shows the ad, draws WAIT and sets timeAdmob to 60; the city
		// loads after more than 240 further waits but within 255.
		string shown = Game.Output("press Let's go!", "wait 1");
		Assert.Contains("Interstitial shown", shown);
		Assert.Contains("Box \"WAIT...\"", Game.Screen());
		Assert.Equal(60, timeAd.timeAdmob, 1);
		Game.Do("wait 240");
		Assert.Equal(1, Application.loadedLevel);
		Game.Do("wait 15");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void LetsGoLoadsTheCityAtOnceWhenNoAdIsDue()
	{
		Game.Start(1);
		Game.Do("wait 2");
		// At 30 no ad is due, so the same press loads the city on the next wait.
		timeAd.timeAdmob = 30;
		Game.Do("press Let's go!", "wait 1");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void BannerComesWithTheSettingsMenuAndTheAdIsRequestedAtStart()
	{
		Game.Start(1);
		Game.Do("wait 2");
		Assert.True(Admanager.instance.FullScreenAdReady());
		Assert.Contains("Banner shown", Game.Output("press Menu", "wait 1"));
		Assert.Contains("Banner hidden", Game.Output("press Continue"));
		Assert.Equal(0, menuoptions.ind);
	}
}
