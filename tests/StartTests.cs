/*
 * Checks the start and the saved values: the defaults written on a first start, values kept across
 * a restart without showing in the prefs file, load defaults for missing keys, and the orientation
 * rules. Player.Start restarts the game, and the values saved before it are read back afterwards.
 */
using System;
using System.IO;
using UnityEngine;
using UnityPlayer;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstStartSetsEverySavedValueAndKeepsTheLastingObjects()
	{
		using (Game game = new Game())
		{
			// The log of the first 4 s is kept for the ad calls checked below.
			string log = game.Run("wait 4");
			foreach (string key in new[] { "gold", "lifeLV", "speedLV", "DistanceLV", "Props_Spurt", "Props_DieSpurt",
				"Props_Shield", "Props_Substitute", "greatestRecords", "currentRecords", "currentMissionCount", "isBest" })
				Assert.Equal(0, game.Pref(key));
			// A missing float loads as -1, so these zeros show the timers were written.
			foreach (string key in new[] { "PropsTimer_Magnet", "unmatchedTimer", "PropsTimer_shield", "PropsTimer_spurt", "PropsTimer_deadSpurt" })
				Assert.Equal(0f, GameMainScript.main.LoadPrefFloat(key));
			Assert.Equal(1, PlayerPrefs.GetInt("musicSwitch"));
			Assert.Equal(1, PlayerPrefs.GetInt("soundSwitch"));
			// The mission time is set at the start, within a minute of now.
			Assert.InRange(new TimeSpan(DateTime.Now.Ticks - MissionScript.instance.LoadTime()).TotalMinutes, 0, 1);
			Assert.Equal("English", Localization.language);
			Assert.Contains("Chartboost: cacheInterstitial Default", log);
			Assert.Contains("BannerView: LoadAd", log);
			Assert.Equal("mainUI", Application.loadedLevelName);
			// These objects are still active after the move from splash to mainUI.
			foreach (string kept in new[] { "GameMain", "RankingClient", "mission" })
				Assert.True(game.Find(kept).activeInHierarchy);
			Assert.Equal(mainUIScript.UIState.setName, mainUIScript.instance.stage);
			Assert.Equal(Vector3.one, game.Find("SetName").transform.localScale);
		}
	}

	[Fact]
	public void SavedValuesAreEncryptedAndKeptAcrossStarts()
	{
		using (Game game = new Game())
		{
			game.Run("wait 4", "click SetNameBack");
			GameMainScript.main.SavePref("gold", 4321);
			// The prefs file is read as raw text, and the saved value must not appear in it.
			Assert.DoesNotContain("4321", File.ReadAllText(Path.Combine(game.Dir, "prefs.json")));
			Player.Start();
			game.Run("wait 4");
			Assert.Equal(4321, game.Pref("gold"));
			Assert.Equal("4321", game.Get<UILabel>("Gold").text);
			// With the name dialog closed before the restart, the menu opens at the main stage.
			Assert.Equal(mainUIScript.UIState.main, mainUIScript.instance.stage);
		}
	}

	[Fact]
	public void SavedValuesRoundTripAndDefaultToMinusOneOrEmpty()
	{
		using (Game game = new Game())
		{
			game.Run("frames 1");
			GameMainScript m = GameMainScript.main;
			m.SavePref("a", -7);
			m.SavePrefFloat("b", 2.5f);
			m.SavePrefString("c", "Ann Lee");
			Assert.Equal(-7, m.LoadPref("a"));
			Assert.Equal(2.5f, m.LoadPrefFloat("b"));
			Assert.Equal("Ann Lee", m.LoadPrefString("c"));
			// Missing keys load as -1, -1f and the empty string.
			Assert.Equal(-1, m.LoadPref("none"));
			Assert.Equal(-1f, m.LoadPrefFloat("none"));
			Assert.Equal("", m.LoadPrefString("none"));
		}
	}

	[Fact]
	public void TurningTheDeviceTurnsTheScreenBetweenLandscapes()
	{
		using (Game game = new Game())
		{
			game.Run("frames 1", "orient LandscapeRight");
			Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
			// Portrait is ignored, and only the two landscapes change the screen.
			game.Run("orient Portrait");
			Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
			game.Run("orient LandscapeLeft");
			Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		}
	}
}
