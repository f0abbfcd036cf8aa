/*
 * Drives the main menu through text commands given to a Game and checks its stages, panel motions,
 * store and skill purchases, audio switches and the player name. Every test first waits 4 s, which
 * reaches the name dialog. Each test then reads back the menu stage, transforms, labels and saved
 * values. Menu sets gold through SavePref once the menu is up, so the costs and button states the
 * tests check depend on that amount.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityPlayer;
using Xunit;
using S = mainUIScript.UIState;

public class MenuTests
{
	// The main menu after the first start's name dialog is closed, with that much gold.
	static Game Menu(int gold = 0)
	{
		Game game = new Game();
		// Closing the dialog and waiting 0.6 s leaves the main stage settled before the gold is
		// saved.
		game.Run("wait 4", "click SetNameBack", "wait 0.6");
		GameMainScript.main.SavePref("gold", gold);
		return game;
	}

	/// <summary>
	/// The positions and scales asserted after a Step are read once its 0.6 s wait is over.
	/// </summary>
	static void Step(Game game, string command, S stage)
	{
		game.Run(command, "wait 0.6");
		Assert.Equal(stage, mainUIScript.instance.stage);
	}

	/// <summary>
	/// Pos reads the local position, and Scale reads only the x of the local scale.
	/// </summary>
	static Vector3 Pos(Game game, string name) { return game.Find(name).transform.localPosition; }
	static float Scale(Game game, string name) { return game.Find(name).transform.localScale.x; }
	static string Text(Game game, string name) { return game.Get<UILabel>(name).text; }
	static bool Enabled(Game game, string name) { return game.Get<UIButton>(name).isEnabled; }

	[Fact]
	public void ButtonsAndAndroidBackKeyMoveBetweenStates()
	{
		using (Game game = new Game())
		{
			game.Run("wait 4");
			Assert.Equal(S.setName, mainUIScript.instance.stage);
			// Four seconds into a first start the name dialog is up; Escape, the Android back key,
			// closes it to the main stage with the dialog scaled to 0.
			Step(game, "key Escape", S.main);
			Assert.Equal(0, Scale(game, "SetName"));
			Step(game, "click Store", S.ready);
			// The store slides in to (-100, -10) while the main buttons slide out to x 600, and
			// StoreBack reverses both.
			Assert.Equal(new Vector3(-100, -10, 0), Pos(game, "StoreUI"));
			Assert.Equal(600, Pos(game, "MainButtons").x);
			Step(game, "click StoreBack", S.main);
			Assert.Equal(-1200, Pos(game, "StoreUI").x);
			Assert.Equal(0, Pos(game, "MainButtons").x);
			Step(game, "click Skill", S.skill);
			// The skill panel opens to scale 0.6, compared to three decimal places.
			Assert.Equal(0.6f, Scale(game, "SkillUI"), 3);
			Step(game, "click Options", S.options);
			Assert.Equal(0, Scale(game, "SkillUI"));
			Assert.Equal(1, Scale(game, "OptionsUI"));
			// Options opened from the skill panel hides it, and OptionsBack returns to the skill
			// stage, not to main.
			Step(game, "click OptionsBack", S.skill);
			Step(game, "click SkillBack", S.main);
			Step(game, "click Ranking", S.ranking);
			Assert.Equal(0, Pos(game, "RankingUI").y);
			Step(game, "click RankingBack", S.main);
			Assert.Equal(700, Pos(game, "RankingUI").y);
			// Escape from each panel returns to main and puts the main buttons back at x 0.
			foreach (string panel in new[] { "Store", "Skill", "Ranking", "Options" })
			{
				game.Run("click " + panel, "wait 0.6");
				Step(game, "key Escape", S.main);
				Assert.Equal(0, Pos(game, "MainButtons").x);
			}
			Assert.Equal(0, Scale(game, "OptionsUI"));
			// Escape at the main stage quits the application.
			game.Run("key Escape");
			Assert.True(Engine.Quitted);
		}
	}

	[Fact]
	public void EndBoardLeadsToMenuStoreOrRankingAndBack()
	{
		using (Game game = Menu())
		{
			// Each pass reloads mainUI with the status set to End, so a tap shows the end board
			// again with FixButton hidden; after the loop, EndRanking, the last button, has left
			// the ranking panel open.
			foreach (string button in new[] { "MainMenu", "Restart", "EndRanking" })
			{
				GameMainScript.main.gameStatus = GameStatus.End;
				Application.LoadLevel("mainUI");
				game.Run("frames 1", "tap 640 360", "wait 0.6");
				Assert.Equal(S.endBoard, mainUIScript.instance.stage);
				Assert.Equal(1, Scale(game, "EndBoard"));
				Assert.False(game.Find("FixButton").activeSelf);
				game.Run("click " + button, "wait 0.6");
				Assert.Equal(0, Scale(game, "EndBoard"));
			}
			Assert.Equal(S.endRanking, mainUIScript.instance.stage);
			Assert.Equal(0, Pos(game, "RankingUI").y);
			// RankingBack from the end ranking goes back to the end board, and only Escape from
			// there reaches main, shows FixButton again and sets the MainUI status.
			Step(game, "click RankingBack", S.endBoard);
			Step(game, "key Escape", S.main);
			Assert.True(game.Find("FixButton").activeSelf);
			Assert.Equal(GameStatus.MainUI, GameMainScript.main.gameStatus);
		}
	}

	[Fact]
	public void StoreSellsPropsWhileGoldLasts()
	{
		using (Game game = Menu(1000))
		{
			game.Run("click Store", "wait 0.6");
			Assert.True(Enabled(game, "BuySubstitute"));
			Assert.False(game.Find("SpurtCount").activeSelf);
			// Spurt costs 300, so 1000 leaves 700: Substitute at 800 is then out of reach and
			// disabled, while Shield at 600 stays enabled.
			game.Run("click BuySpurt", "frames 1");
			Assert.Equal(700, game.Pref("gold"));
			Assert.Equal(1, game.Pref("Props_Spurt"));
			Assert.Equal("700", Text(game, "Gold"));
			Assert.Equal("1", Text(game, "SpurtCount"));
			Assert.False(Enabled(game, "BuySubstitute"));
			Assert.True(Enabled(game, "BuyShield"));
			// A click on a disabled button is logged as not sent and changes no saved count.
			Assert.Contains("not sent", game.Run("click BuySubstitute"));
			Assert.Equal(0, game.Pref("Props_Substitute"));
		}
	}

	[Fact]
	public void EachPropHasItsPriceAndStopsAt99()
	{
		string[] items = { "Spurt", "Shield", "Substitute", "DeadSpurt" };
		// DeadSpurt is stored under Props_DieSpurt, not under a key matching its item name.
		string[] keys = { "Props_Spurt", "Props_Shield", "Props_Substitute", "Props_DieSpurt" };
		int[] prices = { 300, 600, 800, 500 };
		int gold = 10000;
		using (Game game = Menu(gold))
		{
			game.Run("click Store", "wait 0.6");
			// Buying from last to first, gold falls 10000, 9500, 8700, 8100, 7800.
			for (int i = 3; i >= 0; i--)
			{
				game.Run("click Buy" + items[i]);
				Assert.Equal(gold -= prices[i], game.Pref("gold"));
				Assert.Equal(1, game.Pref(keys[i]));
				Assert.Equal("1", Text(game, items[i] + "Count"));
			}
			// At 99 owned a further click buys nothing, so gold stays at 7800.
			for (int i = 0; i < 4; i++)
			{
				GameMainScript.main.SavePref(keys[i], 99);
				game.Run("click Buy" + items[i]);
				Assert.Equal(99, game.Pref(keys[i]));
			}
			Assert.Equal(gold, game.Pref("gold"));
		}
	}

	[Fact]
	public void SkillLevelsRiseForGold()
	{
		using (Game game = Menu(1000))
		{
			// The saved level starts at 0 and the label shows one more; life costs 300 at the
			// first level and 600 at the next, and the slider fills by 1/40 a level.
			game.Run("click Skill", "wait 0.6", "click LevelUpLife");
			Assert.Equal(1, game.Pref("lifeLV"));
			Assert.Equal(700, game.Pref("gold"));
			Assert.Equal("700", Text(game, "Gold"));
			Assert.Equal("2", Text(game, "LifeLV"));
			Assert.Equal("600", Text(game, "LifeCost"));
			Assert.Equal(1 / 40f, game.Get<UISlider>("LifeSlider").value);
			// Speed also costs 300, leaving 400, which is under the next speed cost and the first
			// distance cost of 20000, so both buttons disable.
			game.Run("click LevelUpSpeed", "frames 1");
			Assert.Equal(1, game.Pref("speedLV"));
			Assert.Equal(400, game.Pref("gold"));
			Assert.False(Enabled(game, "LevelUpSpeed"));
			Assert.False(Enabled(game, "LevelUpDistance"));
			Assert.Contains("not sent", game.Run("click LevelUpDistance"));
		}
	}

	[Fact]
	public void LevelCostsEndInMaxAtTheTopLevel()
	{
		using (Game game = Menu(300000))
		{
			// At level 39 of 40, life and speed cost 12000 each, so both together take 24000 of
			// 300000.
			GameMainScript.main.SavePref("lifeLV", 39);
			GameMainScript.main.SavePref("speedLV", 39);
			UIRoleScript._role.updateUI();
			Assert.Equal("12000", Text(game, "LifeCost"));
			Assert.Equal("12000", Text(game, "SpeedCost"));
			game.Run("click Skill", "wait 0.6", "click LevelUpLife", "click LevelUpSpeed");
			// Distance costs 20000, 80000 and 150000 for its three levels, so 276000 - 250000
			// leaves the 26000 checked below.
			foreach (string cost in new[] { "20000", "80000", "150000" })
			{
				Assert.Equal(cost, Text(game, "DistanceCost"));
				game.Run("click LevelUpDistance");
			}
			game.Run("frames 1");
			Assert.Equal(26000, game.Pref("gold"));
			foreach (string skill in new[] { "Life", "Speed", "Distance" })
			{
				Assert.Equal("Max", Text(game, skill + "Cost"));
				Assert.Equal(1, game.Get<UISlider>(skill + "Slider").value);
				Assert.False(Enabled(game, "LevelUp" + skill));
			}
			// Shown levels are saved levels plus one: life 40 shows 41, and distance 3 shows 4.
			Assert.Equal("41", Text(game, "LifeLV"));
			Assert.Equal("4", Text(game, "DistanceLV"));
		}
	}

	[Fact]
	public void SwitchesShowOnOffInTheLanguageAndAreKept()
	{
		CultureInfo culture = CultureInfo.CurrentUICulture;
		using (Game game = Menu())
		{
			game.Run("click Options");
			// Clicking Options plays a button sound, found as an "Audio: button" object.
			Assert.NotNull(game.Find("Audio: button"));
			game.Run("wait 0.6", "click Music", "click Sound", "click OptionsBack");
			Assert.Equal("Off", Text(game, "Music/Label"));
			Assert.Equal("Off", Text(game, "Sound/Label"));
			// With music and sound off, neither the back click nor a music play makes an audio
			// object.
			Assert.Null(game.Find("Audio: back"));
			GameMainScript.main.playMusic(GameMainScript.main.vo[0], true);
			Assert.Null(game.Find("Audio: music"));
			try
			{
				// The restart under zh-TW shows the Traditional Chinese labels, and the music
				// switch saved off before it is read back as 0.
				CultureInfo.CurrentUICulture = new CultureInfo("zh-TW");
				Player.Start();
				game.Run("wait 4");
				Assert.Equal(0, PlayerPrefs.GetInt("musicSwitch"));
				Assert.Equal("關", Text(game, "Music/Label"));
				game.Run("click Options", "click Music");
				Assert.Equal("開", Text(game, "Music/Label"));
				Assert.Equal("關", Text(game, "Sound/Label"));
				Assert.True(GameMainScript.main.musicSwitch);
				Assert.Equal(1, PlayerPrefs.GetInt("musicSwitch"));
			}
			finally
			{
				// The culture is put back so the change doesn't carry into other tests.
				CultureInfo.CurrentUICulture = culture;
			}
		}
	}

	[Fact]
	public void NameIsKeptAndWrittenToTheCloudProfile()
	{
		using (Game game = new Game())
		{
			string cloud = Path.Combine(game.Dir, "cloud.json");
			// Closing the name dialog saves the typed name, shows it in the options field and
			// writes it to cloud.json in the game directory.
			game.Run("wait 4", "type NameInput Ann Lee", "click SetNameBack", "frames 1");
			Assert.Equal("Ann Lee", PlayerPrefs.GetString("displayName"));
			Assert.Equal("Ann Lee", Text(game, "OptionsName/Label"));
			Assert.Contains("Ann Lee", File.ReadAllText(cloud));
			game.Run("click Options", "wait 0.6");
			// Renaming in Options replaces the name in the cloud profile rather than adding to it.
			game.Run("type OptionsName Bob", "click OptionsBack", "frames 1");
			Assert.Equal("Bob", PlayerPrefs.GetString("displayName"));
			Assert.Contains("Bob", File.ReadAllText(cloud));
			Assert.DoesNotContain("Ann Lee", File.ReadAllText(cloud));
		}
	}
}
