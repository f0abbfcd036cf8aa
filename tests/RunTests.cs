/*
 * Plays the game level and checks the run's movement, scrolling, HUD, death, pause menu and
 * background. Tap turns a world point into a screen tap from the camera's current position, so it
 * must be built just before it runs. Digits reads a six-label number from the HUD. Each test
 * starts its run through the menu or StartRun, then advances time with waits or single frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	// Taps the screen point of a world point seen by the game camera (size 8: 45 pixels a unit).
	static string Tap(float x, float y)
	{
		Vector3 c = GameManageScript.gameMain.mainCamera.transform.position;
		// With the screen centered on 640, 360, a point 2 units right of and 1 below the camera
		// gives tap 730 315; Invariant keeps the decimal point a dot under any culture.
		return FormattableString.Invariant($"tap {640 + (x - c.x) * 45} {360 + (y - c.y) * 45}");
	}

	static string Digits(Game game, string name)
	{
		// Labels name0 to name5 are joined in order, most significant first, so digits 0,0,0,0,1,0
		// read 000010 and parse as 10.
		return string.Concat(Enumerable.Range(0, 6).Select(i => game.Get<UILabel>(name + i).text));
	}

	[Fact]
	public void GoFadesOutAndLoadingLoadsTheGameLevel()
	{
		using (Game game = new Game())
		{
			game.Run("wait 4", "click SetNameBack", "wait 0.5", "click Store", "wait 0.6", "click Go", "wait 0.5");
			// Go starts a camera fade that is fully opaque 0.5 s later.
			Assert.Equal(1f, game.Get<CameraFade>("MainUI").currentScreenOverlayColor.a);
			List<string> levels = new List<string> { Application.loadedLevelName };
			// An empty name is recorded for any frame that logged something, so the distinct list
			// also shows every frame was silent and the levels came as mainUI, loading, game.
			for (int i = 0; i < 20; i++)
				levels.Add(game.Run("frames 1") == "" ? Application.loadedLevelName : "");
			Assert.Equal(new[] { "mainUI", "loading", "game" }, levels.Distinct());
			Assert.Equal(GameStatus.Playing, GameMainScript.main.gameStatus);
		}
	}

	[Fact]
	public void TapOnACubeSwingsThePlayerThereAsTheCameraScrollsFasterEvery30s()
	{
		using (Game game = new Game())
		{
			game.StartRun();
			playerScript p = playerScript._player;
			GameManageScript gm = GameManageScript.gameMain;
			Transform cam = gm.mainCamera.transform, wall = gm.backWall.transform;
			// behind is the back wall's offset from the camera, which must stay the same as the
			// camera scrolls.
			float camX = cam.position.x, behind = wall.position.x - camX, top = p.transform.position.y;
			game.Run(Tap(12, 5.6f)); // near the platform's cube at (12, 5)
			// The tap lands within a unit of the cube, and the player starts shooting toward it.
			Assert.True(p.isShooting && Vector3.Distance(p.targetObj.transform.position, new Vector3(12, 5, 0)) <= 1);
			for (int i = 0; i < 190; i++)
			{
				game.Run("frames 1");
				top = Mathf.Max(top, p.transform.position.y);
			}
			Assert.True(top > 7); // up to the cube, and on over it
			Assert.True(p.isGround && !p.flying); // landed
			Assert.True(cam.position.x > camX + 8);
			// The wall keeps its offset from the camera to two decimals.
			Assert.Equal(behind, wall.position.x - cam.position.x, 2);
			// The HUD, drawn before the frame's camera move and gold count.
			Assert.InRange(int.Parse(Digits(game, "Distance")), Mathf.FloorToInt(cam.position.x) - 1, Mathf.FloorToInt(cam.position.x));
			Assert.InRange(int.Parse(Digits(game, "Gold")), gm.currentGold - 1, gm.currentGold);
			Assert.Contains("label UIRoot/HUD/LifeCurrent: 100", game.Run("show"));

			p.SetTheprops(3, 40); // a long spurt keeps the player out of harm while the time passes
			game.Run("wait 26"); // 29.5 s into the run
			// The camera speed is 6 at 29.5 s and 6.5 at 30.5 s, a step of 0.5 at 30 s.
			Assert.Equal(6f, gm.camSpeed);
			game.Run("wait 1");
			Assert.Equal(6.5f, gm.camSpeed);
			// Obstacle clones exist more than 10 units ahead of the camera; none, the first
			// obstacle included, remain 48 units behind it, and no cube remains behind the back
			// wall.
			GameObject[] obstacles = Engine.Objects.Where(o => o.name.StartsWith("Obstruct") && o.name.EndsWith("(Clone)")).ToArray();
			Assert.Contains(obstacles, o => o.transform.position.x > cam.position.x + 10);
			Assert.DoesNotContain(obstacles, o => o.name == "ObstructFrist(Clone)" || o.transform.position.x < cam.position.x - 48);
			Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("cube"), c => c.transform.position.x < wall.position.x - 1);
		}
	}

	[Fact]
	public void FallingOntoTheBottomKills()
	{
		using (Game game = new Game())
		{
			game.StartRun();
			playerScript p = playerScript._player;
			p.transform.position = new Vector3(p.transform.position.x, -9, 0); // below the floor, over the kill zone
			game.Run("wait 0.5");
			Assert.True(p.bottomDie && p.status == playerScript.playerStatus.Dead);
			// Death stops the game status and empties the life label, and about 3 s after the fall
			// the menu level is back.
			Assert.Equal(GameStatus.stop, GameMainScript.main.gameStatus);
			Assert.Contains("label UIRoot/HUD/LifeCurrent: 0", game.Run("show"));
			game.Run("wait 2.5");
			Assert.Equal("mainUI", Application.loadedLevelName);
		}
	}

	[Fact]
	public void PauseContinueBackKeyAndComingBackToTheAppPauseResetAndExitLeave()
	{
		using (Game game = new Game())
		{
			game.StartRun();
			Transform cam = GameManageScript.gameMain.mainCamera.transform;
			GameObject menu = game.Find("PauseMenu");
			game.Run("click PauseBtn");
			float x = cam.position.x;
			game.Run("wait 0.5");
			// While paused the camera stays still, and Continue resumes scrolling.
			Assert.True(menu.activeSelf && GameMainScript.main.gameStatus == GameStatus.Pause && cam.position.x == x);
			game.Run("click ContinueBtn", "wait 0.2");
			Assert.True(!menu.activeSelf && GameMainScript.main.gameStatus == GameStatus.Playing && cam.position.x > x);
			// The back key toggles the pause menu and the time scale between 0 and 1.
			game.Run("key Escape");
			Assert.True(menu.activeSelf && Time.timeScale == 0);
			game.Run("key Escape");
			Assert.True(!menu.activeSelf && Time.timeScale == 1 && GameMainScript.main.gameStatus == GameStatus.Playing);
			// Leaving the app and coming back opens the pause menu.
			game.Run("pause", "resume");
			Assert.True(menu.activeSelf && Time.timeScale == 0 && GameMainScript.main.gameStatus == GameStatus.Pause);
			// Reset returns to the menu in the ready stage, from which Go starts a new run; Exit
			// reaches the main stage with the MainUI status.
			game.Run("click ResetBtn", "wait 1");
			Assert.Equal(mainUIScript.UIState.ready, mainUIScript.instance.stage);
			game.Run("click Go", "wait 1.2", "click PauseBtn", "click ExitBtn", "wait 1");
			Assert.Equal("mainUI", Application.loadedLevelName);
			Assert.Equal(mainUIScript.UIState.main, mainUIScript.instance.stage);
			Assert.Equal(GameStatus.MainUI, GameMainScript.main.gameStatus);
		}
	}

	[Fact]
	public void BackgroundTurnsEveningAndNightAndItsLayersMoveAtTheirDepths()
	{
		using (Game game = new Game())
		{
			game.StartRun();
			bgStageScript bg = game.Get<bgStageScript>("bgStage");
			Transform cam = GameManageScript.gameMain.mainCamera.transform, sun = bg.sun.transform;
			// For each layer, the first clone within 8 units of x 0 is followed.
			Transform[] layers = new[] { "tree", "mountain2", "mountain1", "cloud" }.Select(n => Engine.Objects.First(o =>
				o.name == n + "(Clone)" && Mathf.Abs(o.transform.position.x) < 8).transform).ToArray();
			float[] x = layers.Select(l => l.position.x).ToArray();
			float camX = cam.position.x, sunX = sun.position.x;
			game.Run("wait 0.5");
			float[] depth = { 1, 0.5f, 0.25f, 0.1f };
			for (int i = 0; i < 4; i++)
				Assert.Equal(-depth[i], (layers[i].position.x - x[i]) / (cam.position.x - camX), 0.05);
			Assert.True(sun.position.x > sunX); // rising
			SpriteRenderer sky = bg.sky.GetComponent<SpriteRenderer>();
			// Only red and blue are compared, with a summed tolerance of 0.02 in the 0 to 1 range.
			Func<Color32, bool> skyIs = c => Mathf.Abs(sky.color.r - c.r / 255f) + Mathf.Abs(sky.color.b - c.b / 255f) < 0.02f;
			Assert.True(skyIs(bg.skyColor[0]));
			bg.sinceTime = 59.9f; // the day's end (60 s)
			game.Run("wait 3.2");
			Assert.True(skyIs(bg.skyColor[1]) && bg.sun.activeSelf); // evening
			bg.sinceTime = 29.9f; // the evening's end (30 s)
			game.Run("wait 3.2");
			Assert.True(skyIs(bg.skyColor[2]) && !bg.sun.activeSelf); // night
			Assert.True(bg.moon.GetComponent<SpriteRenderer>().color.a > 0.98f);
		}
	}
}
