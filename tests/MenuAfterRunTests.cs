/*
 * Checks the main menu after a run ends: the end board's count-up, the new-best mark, the gold
 * shower and the interstitial shown every third end. It then checks the tutorial fingers from the
 * name dialog to the skill screen. RunAndDie starts a run, kills the player with one large hit,
 * and waits for mainUI.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuAfterRunTests
{
	// From the first start (or the store) to a run, and a death that ends it without revival.
	static string RunAndDie(Game game, string wait)
	{
		// wait sets how long the run lasts before the hit. The returned text is what the 2.3 s
		// wait prints, which is where an interstitial shows up.
		game.Run("click Go", wait);
		playerScript._player.checkHit(1000);
		return game.Run("wait 2.3");
	}

	[Fact]
	public void EndBoardCountsUpATapSkipsBestShowsForARecordGoldRainsEveryThirdAnInterstitial()
	{
		using (Game game = new Game())
		{
			game.Run("wait 4", "click SetNameBack", "wait 0.5", "click Store", "wait 0.6");
			PlayerPrefs.SetInt("chartBoostCount", 2); // as after two ends; shown at counts 0, 3, 6...
			Assert.DoesNotContain("showInterstitial", RunAndDie(game, "wait 2.5"));
			Assert.Equal("mainUI", Application.loadedLevelName);
			UILabel gold = game.Get<UILabel>("EndGold"), distance = game.Get<UILabel>("EndDistance");
			int record = game.Pref("currentRecords");
			game.Run("wait 1");
			// One second into the count-up, the distance is between 1 and the record minus 1. A
			// tap then skips to the final values.
			Assert.InRange(int.Parse(distance.text), 1, record - 1);
			Assert.False(game.Find("NewBest").activeSelf);
			game.Run("tap 640 360");
			Assert.Equal(record.ToString(), distance.text);
			Assert.Equal(game.Pref("currentGold").ToString(), gold.text);
			Assert.True(game.Find("NewBest").activeSelf);
			// 100 gold pieces are still alive after the skip.
			Assert.Equal(100, game.Get<EndingAnimationScript>("EndingAnimation").goldList.Count(g => g != null));

			game.Run("click Restart", "wait 0.6");
			Assert.Contains("Chartboost: showInterstitial", RunAndDie(game, "wait 1")); // count 3
			game.Run("wait 0.6", "tap 640 360");
			Assert.Equal(game.Pref("currentRecords").ToString(), game.Get<UILabel>("EndDistance").text);
			// The second run, killed after 1 s instead of 2.5 s, sets no new best.
			Assert.False(game.Find("NewBest").activeSelf);
		}
	}

	[Fact]
	public void TutorialFingersAfterTheNameAtTheFirstRunWith300GoldAndOnTheSkillScreen()
	{
		using (Game game = new Game())
		{
			game.Run("wait 4", "click SetNameBack");
			Assert.True(game.Find("Tutorial_back").activeSelf);
			Assert.NotNull(GameObject.Find("finger(Clone)"));
			game.Run("wait 0.5", "click Store", "wait 0.6", "click Go", "wait 1");
			Assert.Equal(new Vector3(12, 7, -2), GameObject.Find("finger(Clone)").transform.position);
			// The finger leaves the main menu at 299 gold and comes back when gold reaches 300.
			GameMainScript.main.SavePref("gold", 299);
			game.Run("click PauseBtn", "click ExitBtn", "wait 1");
			Assert.Null(GameObject.Find("finger(Clone)"));
			GameMainScript.main.SavePref("gold", 300);
			game.Run("frames 1");
			Assert.NotNull(GameObject.Find("finger(Clone)"));
			game.Run("click Skill", "wait 0.6");
			Assert.Equal(new Vector3(5, 2, -2), GameObject.Find("finger(Clone)").transform.position);
			// The Tutorial pref ends at 3.
			Assert.Equal(3, PlayerPrefs.GetInt("Tutorial"));
		}
	}
}
