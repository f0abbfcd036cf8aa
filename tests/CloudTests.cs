/*
 * Checks the game's App42 sign-in, ranking and leaderboard against the cloud data file that each
 * Game points the library at. Passing that file to a later Game lets two starts share one cloud
 * while each keeps its own PlayerPrefs. Devices are driven through player commands, while other
 * players and bare requests go straight through the App42 services, whose replies are read only
 * after a frame has run. The checks cover finding or creating the device's profile, the ranking
 * list with its top three, paging and own rank, the leaderboard level's GUI buttons, and the
 * replies for empty, unknown and profile-less cases.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using AssemblyCSharp;
using com.shephertz.app42.paas.sdk.csharp;
using UnityEngine;
using Xunit;
using C = RankingClientScript;

public class CloudTests
{
	/// <summary>
	/// This is the default cloud path of this game. Handing it as cloudFile to a later Game lets
	/// that start see the same cloud data.
	/// </summary>
	static string Cloud(Game game) { return Path.Combine(game.Dir, "cloud.json"); }

	[Fact]
	public void SignsInWithTheDeviceAndFindsOrCreatesItsProfile()
	{
		string cloud, docId;
		using (Game game = new Game())
		{
			cloud = Cloud(game);
			game.Run("wait 4");
			Assert.True(C.instance.UserResponseReady);
			Assert.True(game.Get<UIButton>("Ranking").isEnabled);
			docId = PlayerPrefs.GetString("docId");
			Assert.Equal(docId, C.instance.docId);
			Assert.Contains("\"docId\": \"" + docId + "\"", File.ReadAllText(cloud));
		}
		// The new Game has a new directory and so empty PlayerPrefs, but the same default device
		// and cloud file. The docId must therefore come back from the stored profile, with no
		// second document written.
		using (Game game = new Game(cloudFile: cloud))
		{
			game.Run("wait 4");
			Assert.Equal(docId, PlayerPrefs.GetString("docId"));
			Assert.Equal(docId, C.instance.docId);
			Assert.Single(Regex.Matches(File.ReadAllText(cloud), "\"docId\""));
		}
	}

	// A first start on a device that ends with that best record and name; returns the cloud file.
	static void Play(Game game, int best, string name)
	{
		game.Run("frames 1");
		GameMainScript.main.SavePref("greatestRecords", best);
		// This gets past sign-in, names the player, closes the name dialog, and leaves time for
		// the name and best record to reach the board.
		game.Run("wait 4", "type NameInput " + name, "click SetNameBack", "wait 0.6");
	}

	// Another player, with a profile and a score.
	static void Other(string id, int score)
	{
		App42API.SetLoggedInUser(id);
		// Each such player has a profile document whose displayName and deviceID are both the id,
		// and a score saved under the id as user name.
		App42API.BuildStorageService().InsertJSONDocument(C.dbName, C.collection, "{\"displayName\":\"" + id + "\",\"deviceID\":\"" + id + "\"}", new StorageResponse());
		App42API.BuildScoreBoardService().SaveUserScore(C.gameName, id, score, new ScoreBoardResponse());
	}

	static UIRankItem Row(Game game, int i) { return game.Find("RankList").transform.Cast<Transform>().ElementAt(i).GetComponent<UIRankItem>(); }

	[Fact]
	public void RankingListsTopScoresMarksThreeLoadsMoreAndShowsMine()
	{
		string cloud;
		using (Game game = new Game(device: "a"))
		{
			cloud = Cloud(game);
			Play(game, 50, "Ann");
		}
		using (Game game = new Game(device: "b", cloudFile: cloud))
		{
			Play(game, 80, "Bob");
			for (int i = 1; i <= 20; i++)
				Other("p" + i, i);
			// The local best is lowered below Bob's 80 on the board. Once the ranking loads it is
			// expected back at 80, and BestRecord shows 80 as well.
			GameMainScript.main.SavePref("greatestRecords", 10);
			game.Run("click Ranking", "wait 0.6");
			// The board holds 22 scores (Bob, Ann, and p1 to p20), but the first page lists only
			// 20 rows.
			Assert.Equal(20, game.Find("RankList").transform.Cast<Transform>().Count());
			string[] expected = { "Bob 80", "Ann 50", "p20 20", "p19 19" };
			for (int i = 0; i < 4; i++)
			{
				UIRankItem row = Row(game, i);
				Assert.Equal(expected[i], row.name.text + " " + row.score.text);
				// The first three rows show a board sprite in place of the rank label. From the
				// fourth row on, the number is shown, here 4.
				Assert.Equal(i < 3, row.board.activeSelf);
				Assert.Equal(i < 3, !row.ranking.enabled);
			}
			Assert.Equal("rank_3", Row(game, 2).board.GetComponent<UISprite>().spriteName);
			Assert.Equal("4", Row(game, 3).ranking.text);
			Assert.Equal("1 Bob 80", string.Join(" ", Text(game, "MyRanking/Rank"), Text(game, "MyRanking/Name"), Text(game, "MyRanking/Score")));
			Assert.Equal(80, game.Pref("greatestRecords"));
			Assert.Equal("80", Text(game, "BestRecord"));
			// Seven drags of 300 load nothing more. The eighth, after a 0.2 s wait, adds the last
			// two scores, giving 22 rows that end with p1 at 1.
			for (int i = 0; i < 7; i++)
				game.Run("drag RankCamera 300");
			Assert.Equal(20, game.Find("RankList").transform.Cast<Transform>().Count());
			game.Run("drag RankCamera 300", "wait 0.2");
			Assert.Equal(22, game.Find("RankList").transform.Cast<Transform>().Count());
			Assert.Equal("p1 1", Row(game, 21).name.text + " " + Row(game, 21).score.text);
		}
	}

	static string Text(Game game, string name) { return game.Get<UILabel>(name).text; }

	[Fact]
	public void LeaderboardPanelCreatesNamesScoresAndRanks()
	{
		using (Game game = new Game("leaderboard"))
		{
			game.Run("frames 1", "gui Create Account", "gui Save Score", "gui Get Ranking", "frames 1");
			// Captures the one-digit score that the drawn GUI text gives TestUser1.
			string score = Regex.Match(game.Run("show"), @"gui text: TestUser1:(\d)\n").Groups[1].Value;
			Assert.NotEmpty(score);
			game.Run("gui Edit Name", "gui Get Ranking", "frames 1");
			Assert.Contains("gui text: TestUser1A:" + score + "\n", game.Run("show"));
			game.Run("gui Get My Ranking", "frames 1");
			// The first press asks and one frame lets the reply arrive. The output checked is what
			// the second press prints.
			string log = game.Run("gui Get My Ranking");
			Assert.Contains("My Ranking: 1\n", log);
			Assert.Contains("My Score: " + score + "\n", log);
		}
	}

	[Fact]
	public void RepliesOnAnEmptyBoardUnknownUserMissingDocumentAndScoresWithoutProfile()
	{
		using (Game game = new Game("mapEditor"))
		{
			ScoreBoardResponse board = new ScoreBoardResponse();
			RankingResponse rank = new RankingResponse();
			StorageResponse doc = new StorageResponse();
			UserResponse user = new UserResponse();
			var scores = App42API.BuildScoreBoardService();
			App42API.SetDbName(C.dbName);
			scores.SetQuery(C.collection, null);
			scores.GetTopNRankers(C.gameName, 20, board);
			scores.GetUserRanking(C.gameName, "nobody", rank);
			App42API.BuildStorageService().FindDocumentByKeyValue(C.dbName, C.collection, "deviceID", "nobody", doc);
			App42API.BuildUserService().Authenticate("nobody", "nobody", user);
			game.Run("frames 1");
			Assert.Empty(board.getNameList());
			Assert.NotEmpty(board.getResult());
			Assert.Equal("", rank.GetRank());
			Assert.Equal("Error", doc.getResult());
			Assert.NotEmpty(user.getResult());
			// x has a score but no profile document, while y has both. Only y comes back in the
			// top list.
			scores.SaveUserScore(C.gameName, "x", 100, new ScoreBoardResponse());
			Other("y", 5);
			scores.GetTopNRankers(C.gameName, 20, board);
			scores.GetUserRanking(C.gameName, "y", rank);
			game.Run("frames 1");
			Assert.Equal(new[] { "y" }, board.getNameList());
			Assert.Equal(new[] { 5 }, board.getScoreList());
			scores.GetUserRanking(C.gameName, "nobody", rank);
			game.Run("frames 1");
			Assert.Equal("2", rank.GetRank());
			Assert.Equal(5, rank.GetScore());
		}
	}
}
