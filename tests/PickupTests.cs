/*
 * Checks what picking up gold and props does during a run. StartRun puts the game into a running
 * level. PickUp clones a prop from the scene at the player's position and runs two frames. The
 * tests then read the player's effects, life, gold count and saved gold.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PickupTests
{
	// A prop as an obstacle carries it, placed where the player is.
	static void PickUp(Game game, string prop)
	{
		UnityEngine.Object.Instantiate(game.Find(prop), playerScript._player.transform.position, Quaternion.identity);
		game.Run("frames 2");
	}

	[Fact]
	public void GoldNearThePlayerFliesToItThenToTheBarCountsAndIsSavedEachSecond()
	{
		using (Game game = new Game())
		{
			game.StartRun();
			Transform player = playerScript._player.transform;
			// The gold followed is the active one at (0, -3); the loop ends once it is destroyed,
			// after tracking its closest distance to the player and its highest point.
			GameObject gold = Engine.Objects.First(g => g.name == "gold" && g.activeInHierarchy && g.transform.position == new Vector3(0, -3, 0));
			float near = 9, top = -3;
			for (int i = 0; i < 120 && gold != null; i++)
			{
				game.Run("frames 1");
				if (gold == null) break;
				near = Mathf.Min(near, Vector3.Distance(gold.transform.position, player.position));
				top = Mathf.Max(top, gold.transform.position.y);
			}
			Assert.True(gold == null && near < 0.3f && top > 3); // to the player, then up to the bar
			Assert.Equal(3, GameManageScript.gameMain.currentGold); // the row from x -2
			Assert.True(game.Find("Gold5").transform.localScale.x > 1); // the score pops
			Assert.Equal(0, game.Pref("currentGold")); // saved at 1 s, before the first
			game.Run("wait 0.6");
			Assert.InRange(game.Pref("currentGold"), 1, 9); // saved at 2 s
			game.Run("wait 1.6"); // past the row's ten
			Assert.Equal(10, GameManageScript.gameMain.currentGold);
			Assert.Equal(10, game.Pref("currentGold"));
			// Ten gold shows as 000010 over six digit labels, so Gold4 holds the 1.
			Assert.Contains("label UIRoot/HUD/Gold4: 1", game.Run("show"));
		}
	}

	[Fact]
	public void PropsPickedUpTakeEffectForTheirTime()
	{
		using (Game game = new Game())
		{
			game.StartRun();
			playerScript p = playerScript._player;
			// From 60 life a milk gives 30, shown as 90; a second milk stops at the 100 maximum,
			// and its clone is gone.
			GameMainScript.main.SavePref("currentLife", 60);
			PickUp(game, "Props_Milk");
			Assert.Contains("label UIRoot/HUD/LifeCurrent: 90", game.Run("show"));
			PickUp(game, "Props_Milk");
			Assert.Equal(100, p.currentLife); // no more than the life
			Assert.Null(GameObject.Find("Props_Milk(Clone)"));

			PickUp(game, "Props_Magnet");
			PickUp(game, "Props_Shield");
			Assert.True(p.magnetEff.activeSelf && p.shieldEff.activeSelf);
			// With the shield on, a hit of 20 takes no life.
			p.checkHit(20);
			Assert.Equal(100, p.currentLife);
			game.Run("wait 0.5");
			Assert.True(GameManageScript.gameMain.currentGold >= 10); // the row ahead, drawn in
			// Magnet and shield are still on 4.8 s after pick-up and off by 5.1 s, when the player
			// is also no longer unmatched.
			game.Run("wait 4.3");
			Assert.True(p.magnetEff.activeSelf && p.shieldEff.activeSelf);
			game.Run("wait 0.3");
			Assert.False(p.magnetEff.activeSelf || p.shieldEff.activeSelf || p.unmatched);

			PickUp(game, "Props_Spurt");
			// A spurt turns off the collider, makes the player unmatched and moves it at 20 along
			// x, ending between 2.4 and 2.6 s later.
			Assert.True(p.sprintEff.activeSelf && !p.collider2D.enabled && p.unmatched);
			Assert.Equal(20, p.rigidbody2D.velocity.x);
			game.Run("wait 2.4");
			Assert.True(p.sprintEff.activeSelf);
			game.Run("wait 0.2");
			Assert.True(!p.sprintEff.activeSelf && p.collider2D.enabled);
		}
	}

	[Fact]
	public void AnOwnedShieldIsSpentAsTheAegisAndAnOwnedSpurtShowsItsButtonFor3s()
	{
		using (Game game = new Game())
		{
			// The action sets the props owned when the run begins: one of the two shields is spent
			// at once, and the spurt button shows for about 3 s and leaves the owned spurt unused.
			game.StartRun(() => { GameMainScript.main.SavePref("Props_Shield", 2); GameMainScript.main.SavePref("Props_Spurt", 1); });
			Assert.Equal(1, game.Pref("Props_Shield"));
			Assert.True(playerScript._player.hasShield && playerScript._player.shield_Disposable.activeSelf);
			Assert.Contains("sprite UIRoot/HUD/SpurtBtn", game.Run("wait 2.6", "show"));
			Assert.DoesNotContain("SpurtBtn", game.Run("wait 0.3", "show")); // 3.2 s into the run
			Assert.Equal(1, game.Pref("Props_Spurt"));
		}
	}
}
