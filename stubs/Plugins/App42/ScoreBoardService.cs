// Stand-in for the App42 SDK's scoreboard service: scores per game (user name, value, time, id) kept in the
// local data file; the top list carries each user's profile documents when a database and collection are set.
using System;
using System.Collections.Generic;
using System.Linq;
using com.shephertz.app42.paas.sdk.csharp.storage;
namespace com.shephertz.app42.paas.sdk.csharp.game {

	// The reply of the scoreboard calls.
	public class Game {
		string name;
		IList<Score> scores;
		internal Game(string name, IList<Score> scores) { this.name = name; this.scores = scores; }
		public IList<Score> GetScoreList() { return scores; }
		public override string ToString() { return "Game " + name + ": " + string.Join("; ", scores); }

		public class Score {
			string rank, userName, scoreId;
			double value;
			DateTime createdOn;
			IList<Storage.JSONDocument> docs;
			internal Score(string rank, Data.ScoreRecord r, IList<Storage.JSONDocument> docs) {
				this.rank = rank; userName = r.userName; value = r.value; createdOn = r.createdOn; scoreId = r.scoreId; this.docs = docs;
			}
			public string GetRank() { return rank; }
			public double GetValue() { return value; }
			public string GetUserName() { return userName; }
			public DateTime GetCreatedOn() { return createdOn; }
			public string GetScoreId() { return scoreId; }
			public IList<Storage.JSONDocument> GetJsonDocList() { return docs; }
			public override string ToString() {
				return (rank != "" ? "#" + rank + " " : "") + userName + " " + value + " at " + createdOn.ToString("yyyy-MM-dd HH:mm:ss")
					+ " (score " + scoreId + ", " + docs.Count + " document(s))";
			}
		}
	}

	public class ScoreBoardService : App42Service {
		internal ScoreBoardService() {}

		static readonly IList<Storage.JSONDocument> none = new Storage.JSONDocument[0];

		public void SaveUserScore(string game, string userName, double score, App42CallBack cb) {
			Call(cb, d => {
				if (!d.scores.TryGetValue(game, out var list)) d.scores[game] = list = new();
				var r = new Data.ScoreRecord { scoreId = Data.NewId(), userName = userName, value = score, createdOn = DateTime.Now };
				list.Add(r);
				return new Game(game, new[] { new Game.Score("", r, none) });
			});
		}

		public void GetTopNRankers(string game, int max, App42CallBack cb) {
			string db = App42API.dbName, collection = queryCollection;
			Call(cb, d => {
				var best = Best(d, game);
				return new Game(game, best.Take(max).Select((r, i) => new Game.Score((i + 1).ToString(), r, Docs(d, db, collection, r.userName))).ToList());
			});
		}

		public void GetUserRanking(string game, string userName, App42CallBack cb) {
			Call(cb, d => {
				var best = Best(d, game);
				int i = best.FindIndex(r => r.userName == userName);
				if (i < 0) throw new App42NotFoundException("User " + userName + " has no score in game " + game);
				return new Game(game, new[] { new Game.Score((i + 1).ToString(), best[i], none) });
			});
		}

		// Each user's best score (the earliest of equal ones), highest first, ties by time.
		static List<Data.ScoreRecord> Best(Data d, string game) {
			if (!d.scores.TryGetValue(game, out var list) || list.Count == 0) throw new App42NotFoundException("Game " + game + " has no score");
			return list.GroupBy(r => r.userName).Select(g => g.OrderByDescending(r => r.value).ThenBy(r => r.createdOn).First())
				.OrderByDescending(r => r.value).ThenBy(r => r.createdOn).ToList();
		}

		// A user's documents are those the user owns: both scripts that insert a profile document call
		// App42API.SetLoggedInUser(device id) just before, and save scores under that same device id.
		static IList<Storage.JSONDocument> Docs(Data d, string db, string collection, string userName) {
			if (string.IsNullOrEmpty(db) || string.IsNullOrEmpty(collection)) return none;
			return d.Collection(db, collection).Where(r => r.owner == userName)
				.Select(r => new Storage.JSONDocument(r.docId, r.owner, r.json)).ToList();
		}
	}
}
