/*
 * Checks the tools and helpers outside the game flow: the map editor's build and replace menus,
 * the launch scheduler's file reading and timing, and the audio manager with the banner ad. File
 * writes schedule text into the game directory. Log captures console output while an action runs,
 * so the scheduler's reports can be asserted.
 */
using System;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityPlayer;
using Xunit;

public class ToolTests
{
	// Where the map's children of that name stand, as "x,y".
	static string[] Under(Game game, string name)
	{
		// The strings are world positions, listed in child order.
		return game.Find("Map").transform.Cast<Transform>().Where(t => t.name == name)
			.Select(t => t.position.x + "," + t.position.y).ToArray();
	}

	[Fact]
	public void MapEditorBuildsFromIndexesAndReplacesByName()
	{
		using (Game game = new Game("mapEditor"))
		{
			game.Run("frames 1", "menu Map BuildMap");
			string[] blocks = { "0,0", "1,0", "2,0", "2,-1" };
			// BuildMap places four blocks; Replace keeps them and leaves two gold clones with no
			// child named coin.
			Assert.Equal(blocks, Under(game, "block(Clone)"));
			game.Run("menu Map Replace");
			Assert.Equal(blocks, Under(game, "block(Clone)"));
			Assert.Equal(new[] { "0,0", "1,0" }, Under(game, "gold(Clone)"));
			Assert.Empty(Under(game, "coin"));
		}
	}

	static string Next(launchSchedulerScript s)
	{
		int piece, region, angle;
		// The result is piece, region and angle joined by commas, or null when no launch is due.
		return s.GetNextLaunchInfo(out piece, out region, out angle) ? piece + "," + region + "," + angle : null;
	}

	static string File(Game game, string text)
	{
		// The length in the name puts the differently long texts of a test in separate files, e.g.
		// launch14.txt and launch22.txt.
		string path = Path.Combine(game.Dir, "launch" + text.Length + ".txt");
		System.IO.File.WriteAllText(path, text);
		return path;
	}

	[Fact]
	public void LaunchesComeInOrderAsTimePasses()
	{
		using (Game game = new Game("mapEditor"))
		{
			launchSchedulerScript s = new launchSchedulerScript();
			s.Load(File(game, "1\n2,0.5,1,3/1,2,4\n"));
			s.SetInterval(3);
			s.StartLaunch();
			// The waits add up to 0.4, 0.6, 1.5, 1.7, 5.1 and 5.3 s: the first launch is due by
			// 0.6 and the second by 1.7, and with an interval of 3 the first comes round again by
			// 5.3.
			string[] seen = new[] { 0.4f, 0.2f, 0.9f, 0.2f, 3.4f, 0.2f }.Select(t => { game.Run("wait " + t); return Next(s); }).ToArray();
			Assert.Equal(new[] { null, "1,1,3", null, "1,2,4", null, "1,1,3" }, seen);
		}
	}

	static string Log(Action action)
	{
		TextWriter was = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		// Console.Out is put back even when the action throws.
		try { action(); } finally { Console.SetOut(was); }
		return log.ToString();
	}

	[Fact]
	public void ScheduleFileFaultsAreReportedAndEmptyLinesSkipped()
	{
		using (Game game = new Game("mapEditor"))
		{
			launchSchedulerScript s = new launchSchedulerScript();
			Assert.Contains("Read file fail", Log(() => s.Load(Path.Combine(game.Dir, "none.txt"))));
			Assert.Contains("Fail to read num of group", Log(() => s.Load(File(game, "two\n1,0.5,1,3\n"))));
			// The empty line is skipped without a report, and each bad line is reported with its
			// text.
			string log = Log(() => s.Load(File(game, "3\n\nx,1,2,3\n1,0.5,y,3\n")));
			Assert.Contains("Fail to parse launch info: x,1,2,3", log);
			Assert.Contains("Fail to parse launch info: 1,0.5,y,3", log);
			Assert.Contains("Read launch: 2 count", log);
		}
	}

	[Fact]
	public void SoundsPlayOnceOrLoopingAndTheBannerShowsInTheMenu()
	{
		using (Game game = new Game())
		{
			// Quitting at once leaves no banner, and after the restart it shows between 3 and 4 s.
			game.Run("frames 1", "quit");
			Assert.False(BannerView.Shown);
			Player.Start();
			game.Run("wait 3");
			Assert.False(BannerView.Shown);
			game.Run("wait 1");
			Assert.True(BannerView.Shown);
			AudioManager audio = GameMainScript.main.audioManager;
			AudioClip clip = GameMainScript.main.sound[0];
			Transform emitter = game.Find("Gold").transform;
			// Play with a transform parents the source to it, and the other two calls place a
			// source at a point, the last one looping.
			AudioSource atEmitter = audio.Play(clip, emitter), once = audio.Play(clip, new Vector3(1, 2, 3)), loop = audio.Play(clip, Vector3.zero, true);
			Assert.Same(emitter, atEmitter.transform.parent);
			Assert.Equal(emitter.position, atEmitter.transform.position);
			Assert.Equal(new Vector3(1, 2, 3), once.transform.position);
			Assert.True(atEmitter.isPlaying && once.isPlaying && loop.isPlaying);
			game.Run("wait 0.6");
			// The one-shot sources are destroyed within 0.6 s, so they compare equal to null,
			// while the looping one still plays; quitting then hides the banner.
			Assert.True(atEmitter == null && once == null);
			Assert.True(loop.isPlaying);
			game.Run("quit");
			Assert.False(BannerView.Shown);
		}
	}
}
