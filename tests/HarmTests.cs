/*
 * Checks how the player takes harm in a run started from a fresh game: a monster, a meteorite,
 * thorns left behind, revival offers on death, and the safety time after a hit. Each test reaches
 * the run through Game.StartRun, sometimes saving owned props first. It then places copies of the
 * level's obstacles or calls playerScript.checkHit directly, and waits in game seconds. Life,
 * status and props are read from the player, from the HUD lines that show prints, and from the
 * saved prefs.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class HarmTests
{
	[Fact]
	public void MonstersAndMeteoritesHurtAndTheAegisTakesOneHit()
	{
		using (Game game = new Game())
		{
			// One owned shield is saved before Go, so the run starts with it.
			game.StartRun(() => GameMainScript.main.SavePref("Props_Shield", 1));
			playerScript p = playerScript._player;
			// A walker from an obstacle, just ahead of the player.
			UnityEngine.Object.Instantiate(game.Find("Obstruct5/monsterA"), p.transform.position + Vector3.right * 1.5f, Quaternion.identity);
			game.Run("wait 0.5");
			// The walker's touch has used up the shield and left life at 100.
			Assert.False(p.hasShield || p.shield_Disposable.activeSelf);
			Assert.Equal(100, p.currentLife);
			// Counting from the shield's hit, 0.5 + 1.6 gives 2.1 s.
			game.Run("wait 1.6"); // past the 2 s of safety
			// A meteorite warned of on the player's screen point, as GameManageScript makes them.
			GameObject m = (GameObject)UnityEngine.Object.Instantiate(GameManageScript.gameMain.meteorolite);
			m.GetComponent<meteoroliteScript>().status = 0;
			m.GetComponent<meteoroliteScript>().Pos = Camera.main.WorldToScreenPoint(p.transform.position);
			game.Run("wait 0.9");
			Assert.Equal(100, p.currentLife);
			// The meteorite did no harm in its first 0.9 s. By 1.2 s it has taken 25, leaving 75
			// in the prefs and on the HUD.
			game.Run("wait 0.3");
			Assert.Equal(75, game.Pref("currentLife"));
			Assert.Contains("label UIRoot/HUD/LifeCurrent: 75", game.Run("show"));
		}
	}

	[Fact]
	public void ThornsLeftBehindStrikeNoOneWhenAMeteoritePassesThem()
	{
		using (Game game = new Game())
		{
			game.StartRun();
			playerScript p = playerScript._player;
			// Thorns armed by the player, then left behind while a meteorite stays inside them.
			GameObject thorns = (GameObject)UnityEngine.Object.Instantiate(game.Find("Obstruct11/monsterC"), p.transform.position, Quaternion.identity);
			// Two frames let the thorns arm on the player before they are moved 20 units up, out
			// of the player's reach.
			game.Run("frames 2");
			thorns.transform.position += Vector3.up * 20;
			GameObject m = (GameObject)UnityEngine.Object.Instantiate(GameManageScript.gameMain.meteorolite, thorns.transform.position, Quaternion.identity);
			game.Run("frames 1");
			// The meteorite is set to status 1 with its collider enabled while it sits inside the
			// thorns. After 1.2 s the thorns are gone and the player is unhurt.
			m.GetComponent<meteoroliteScript>().status = 1;
			m.collider2D.enabled = true;
			game.Run("wait 1.2");
			Assert.Null(game.Find("monsterC(Clone)"));
			Assert.Equal(100, p.currentLife);
		}
	}

	[Fact]
	public void OnDeathRevivalIsOfferedFor3sOtherwiseTheRunEndsAndIsSaved()
	{
		using (Game game = new Game())
		{
			// Both revival props are owned, so the first death offers both buttons.
			game.StartRun(() => { GameMainScript.main.SavePref("Props_DieSpurt", 1); GameMainScript.main.SavePref("Props_Substitute", 1); });
			playerScript p = playerScript._player;
			game.Run("wait 1");
			p.checkHit(100);
			string shown = game.Run("show");
			Assert.Contains("sprite UIRoot/HUD/DeadSpurtBtn", shown);
			Assert.Contains("sprite UIRoot/HUD/SubstituteBtn", shown);
			// The substitute revives in place. After 2.1 s the run is playing again at full life,
			// and the substitute count drops from 1 to 0.
			game.Run("click SubstituteBtn", "wait 2.1");
			Assert.Equal(GameStatus.Playing, GameMainScript.main.gameStatus);
			Assert.Equal(100, p.currentLife);
			Assert.Equal(0, game.Pref("Props_Substitute"));
			game.Run("wait 0.6");
			// This second death comes 2.7 s after the revival click, and the used substitute is
			// not offered again.
			p.checkHit(100);
			shown = game.Run("show");
			Assert.Contains("sprite UIRoot/HUD/DeadSpurtBtn", shown);
			Assert.DoesNotContain("SubstituteBtn", shown);
			// The offer lasts 3 s: at 2.9 s the player is still in Default status with the game
			// stopped, and by 3.1 s the player is Dead.
			game.Run("wait 2.9");
			Assert.Equal(GameStatus.stop, GameMainScript.main.gameStatus);
			Assert.Equal(playerScript.playerStatus.Default, p.status);
			game.Run("wait 0.2"); // not used in 3 s
			Assert.Equal(playerScript.playerStatus.Dead, p.status);
			int gold = GameManageScript.gameMain.currentGold;
			// 2.5 s later mainUI shows the end board. Gold, current record and best record are
			// saved, the record is in the cloud file, and the unused dead spurt stays at 1.
			game.Run("wait 2.5");
			Assert.Equal("mainUI", Application.loadedLevelName);
			Assert.True(game.Find("EndBackGround").activeSelf);
			Assert.Equal(gold, game.Pref("gold"));
			int record = game.Pref("currentRecords");
			Assert.True(record > 20);
			Assert.Equal(record, game.Pref("greatestRecords"));
			Assert.Contains("\"value\": " + record + ",", File.ReadAllText(Path.Combine(game.Dir, "cloud.json")));
			Assert.Equal(1, game.Pref("Props_DieSpurt"));
		}
	}

	[Fact]
	public void RevivalOffersWhatIsOwnedAndNotYetUsed()
	{
		using (Game game = new Game())
		{
			game.StartRun();
			UIScript ui = UIScript._uiScript;
			playerScript p = playerScript._player;
			// Owned dead spurts and substitutes, used dead spurt and substitute -> the x of each button offered.
			(int, int, bool, bool, float?, float?)[] cases = {
				(0, 0, false, false, null, null),
				(1, 0, false, false, 0, null),
				(0, 1, false, false, null, 0),
				(1, 1, false, false, -192, 192),
				(1, 1, false, true, 0, null),
				(0, 1, false, true, null, null),
				(1, 1, true, false, null, 0),
				(1, 0, true, false, null, null),
				(1, 1, true, true, null, null),
			};
			// Before each case the buttons are reset and the status set to Playing, so only this
			// call to showPropsButton_end decides what is shown. One offered button sits at x 0,
			// two sit at -192 and 192. For example, (1, 1, false, true) offers only the dead
			// spurt, at 0.
			foreach (var c in cases)
			{
				GameMainScript.main.SavePref("Props_DieSpurt", c.Item1);
				GameMainScript.main.SavePref("Props_Substitute", c.Item2);
				p.usedDeadSpurt = c.Item3;
				p.usedSubstitute = c.Item4;
				ui.props_Btn_DeadSpurt.SetActive(false);
				ui.props_Btn_Substitute.SetActive(false);
				ui.props_Btn_Spurt.SetActive(true);
				GameMainScript.main.gameStatus = GameStatus.Playing;
				bool offered = ui.showPropsButton_end();
				Assert.Equal(c.Item5 != null || c.Item6 != null, offered);
				// An offer stops the game and no offer leaves it Playing. The spurt button is
				// hidden either way.
				Assert.Equal(offered ? GameStatus.stop : GameStatus.Playing, GameMainScript.main.gameStatus);
				Assert.False(ui.props_Btn_Spurt.activeSelf);
				Assert.Equal(c.Item5, ui.props_Btn_DeadSpurt.activeSelf ? ui.props_Btn_DeadSpurt.transform.localPosition.x : null);
				Assert.Equal(c.Item6, ui.props_Btn_Substitute.activeSelf ? ui.props_Btn_Substitute.transform.localPosition.x : null);
			}
		}
	}

	[Fact]
	public void AHitGives2sOfSafetyAndTheLastLifeLostIsDeath()
	{
		using (Game game = new Game())
		{
			game.StartRun();
			playerScript p = playerScript._player;
			p.checkHit(30);
			// The first hit of 30 leaves 70 and the BeHit status. Another hit at 1.9 s is ignored,
			// so life stays at 70.
			Assert.Equal(playerScript.playerStatus.BeHit, p.status);
			game.Run("wait 1.9");
			p.checkHit(30);
			Assert.Equal(70, p.currentLife);
			// At 2.1 s the safety is over: 69 more leaves 1 life and the run goes on. After
			// another 2.1 s, a hit of 1 kills and stops the game.
			game.Run("wait 0.2");
			p.checkHit(69);
			Assert.Equal(1, p.currentLife);
			Assert.Equal(GameStatus.Playing, GameMainScript.main.gameStatus);
			game.Run("wait 2.1");
			p.checkHit(1);
			Assert.Equal(playerScript.playerStatus.Dead, p.status);
			Assert.Equal(GameStatus.stop, GameMainScript.main.gameStatus);
			// One frame lets the HUD show 0.
			Assert.Contains("label UIRoot/HUD/LifeCurrent: 0", game.Run("frames 1", "show"));
		}
	}
}
