/*
 * Checks the daily mission board: when it appears after a claim, what each claim pays and when the
 * day count resets. LastClaim backdates the saved claim time, then sends the app to the back and
 * front, which checks the mission. Claim builds on it to collect one reward and returns the gold
 * that reward added. The timings tested put the board's threshold at 23 h and the count's reset at
 * 46 h.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using S = mainUIScript.UIState;

public class MissionTests
{
	static Game Menu()
	{
		Game game = new Game();
		game.Run("wait 4", "click SetNameBack", "wait 0.6");
		return game;
	}

	// The last claim that long ago, then the app comes back to the front, which checks the mission.
	static void LastClaim(Game game, double hours)
	{
		// SaveTime takes DateTime ticks, so a fractional hour count sets the claim time to the
		// second.
		MissionScript.instance.SaveTime(DateTime.Now.AddHours(-hours).Ticks);
		game.Run("pause", "resume", "wait 0.6");
	}

	static int Claim(Game game)
	{
		// Gold is read before the claim, so the result is only what this claim paid, and 0 when it
		// paid props.
		int gold = game.Pref("gold");
		LastClaim(game, 24);
		game.Run("click MissionBtn", "wait 0.6");
		Assert.True(game.Find("TipBoard").activeSelf);
		game.Run("click TipBoardBtn");
		return game.Pref("gold") - gold;
	}

	static string Text(Game game, string name) { return game.Get<UILabel>(name).text; }
	static float Scale(Game game, string name) { return game.Find(name).transform.localScale.x; }

	[Fact]
	public void BoardShowsAfter23HoursPaysAndTheTipCloses()
	{
		using (Game game = Menu())
		{
			Assert.Equal(0, Scale(game, "MissionBoard"));
			LastClaim(game, 24);
			Assert.Equal(S.reward, mainUIScript.instance.stage);
			Assert.Equal(1, Scale(game, "MissionBoard"));
			// Reward1 is inactive before any claim, while after four claims all four Reward
			// objects are active.
			Assert.False(game.Find("Reward1").activeSelf);
			game.Run("click MissionBtn", "wait 0.6");
			// The first claim pays 500 and counts one day, and the tip shows the amount until its
			// button is pressed.
			Assert.Equal(500, game.Pref("gold"));
			Assert.Equal(1, game.Pref("currentMissionCount"));
			Assert.Equal("500", Text(game, "Gold"));
			Assert.Equal(0, Scale(game, "MissionBoard"));
			Assert.Equal(S.tip, mainUIScript.instance.stage);
			Assert.True(game.Find("TipBoard").activeSelf);
			Assert.Equal("500", Text(game, "TipBoard/Count"));
			game.Run("click TipBoardBtn", "wait 1");
			Assert.False(game.Find("TipBoard").activeSelf);
			Assert.Equal(S.main, mainUIScript.instance.stage);
		}
	}

	[Fact]
	public void RewardGrowsDayByDayThenIsRandomGoldOrProps()
	{
		using (Game game = Menu())
		{
			// Days one to four pay 500, 700, 1000 and 1500, and the tip shows each amount.
			foreach (int pay in new[] { 500, 700, 1000, 1500 })
			{
				Assert.Equal(pay, Claim(game));
				Assert.Equal(pay.ToString(), Text(game, "TipBoard/Count"));
			}
			Assert.Equal(4, game.Pref("currentMissionCount"));
			LastClaim(game, 24);
			for (int i = 1; i <= 4; i++)
				Assert.True(game.Find("Reward" + i).activeSelf);
			string[] props = { "Props_Spurt", "Props_Shield", "Props_Substitute", "Props_DieSpurt" };
			int gold = Claim(game);
			UIMissionBordScript board = UIMissionBordScript.instance;
			// From the fifth day the count stays at 4 and the reward is random: propsType 0 pays
			// 2000, 2500 or 3000 gold, and any other value adds propsCount of props[propsType -
			// 1], shown as x and the count.
			if (board.propsType == 0)
			{
				Assert.Contains(gold, new[] { 2000, 2500, 3000 });
				Assert.Equal(gold.ToString(), Text(game, "TipBoard/Count"));
			}
			else
			{
				Assert.Equal(0, gold);
				Assert.Equal(board.propsCount, game.Pref(props[board.propsType - 1]));
				Assert.Equal("x" + board.propsCount, Text(game, "TipBoard/Count"));
			}
			Assert.Equal(4, game.Pref("currentMissionCount"));
		}
	}

	[Fact]
	public void BoardWaitsOut23HoursAndTheCountRestartsAfter46()
	{
		using (Game game = Menu())
		{
			GameMainScript.main.SavePref("currentMissionCount", 3);
			// Five seconds short of 23 h keeps the main stage; six more seconds cross 23 h, and
			// the board opens without another pause, with the count kept.
			LastClaim(game, 23 - 5 / 3600.0);
			Assert.Equal(S.main, mainUIScript.instance.stage);
			game.Run("wait 6");
			Assert.Equal(S.reward, mainUIScript.instance.stage);
			Assert.Equal(3, game.Pref("currentMissionCount"));
			// Past 46 h the count falls back to 0 and the next claim pays the first day's 500,
			// while at 45.9 h the count is kept.
			LastClaim(game, 46.1);
			Assert.Equal(0, game.Pref("currentMissionCount"));
			Assert.Equal(500, Claim(game));
			LastClaim(game, 45.9);
			Assert.Equal(S.reward, mainUIScript.instance.stage);
			Assert.Equal(1, game.Pref("currentMissionCount"));
		}
	}

	[Fact]
	public void NoServerTimeIn10SecondsShowsTheFailTip()
	{
		using (Game game = Menu())
		{
			LastClaim(game, 24);
			// With the cloud data pointed under offline the load indicator stays up until about 10
			// s, then the fail tip replaces it with nothing paid.
			Environment.SetEnvironmentVariable("APP42_DATA_FILE", Path.Combine(game.Dir, "offline", "cloud.json"));
			game.Run("click MissionBtn", "wait 9.8");
			Assert.True(game.Find("MissionLoad").activeSelf);
			Assert.False(game.Find("TipBoardFail").activeSelf);
			game.Run("wait 0.3");
			Assert.True(game.Find("TipBoardFail").activeSelf);
			Assert.False(game.Find("MissionLoad").activeSelf);
			Assert.Equal(S.tip, mainUIScript.instance.stage);
			Assert.Equal(0, game.Pref("gold"));
			Assert.Equal(0, game.Pref("currentMissionCount"));
			// The fail tip's button returns to the reward stage, so the claim can be tried again.
			game.Run("click TipBoardFailBtn", "frames 1");
			Assert.False(game.Find("TipBoardFail").activeSelf);
			Assert.Equal(S.reward, mainUIScript.instance.stage);
		}
	}
}
