// Stand-in for the App42 cloud SDK's core (App42API, App42Service, App42CallBack, App42Exception): a local
// replacement that keeps the cloud's users, scores and JSON documents in one JSON file on this machine.
// The file is named by the environment variable APP42_DATA_FILE (default: app42-data.json in the temp folder);
// every call loads it, changes it and saves it, and its reply reaches the callback on the next frame; when the
// file cannot be reached, as when the device is offline, the callback gets an App42Exception instead.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using com.shephertz.app42.paas.sdk.csharp.user;
using com.shephertz.app42.paas.sdk.csharp.game;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.timer;

namespace com.shephertz.app42.paas.sdk.csharp {

	public interface App42CallBack {
		void OnSuccess(object response);
		void OnException(Exception ex);
	}

	public class App42Exception : Exception {
		public App42Exception(string message) : base(message) {}
		public override string ToString() { return GetType().Name + ": " + Message; }
	}

	public class App42NotFoundException : App42Exception {
		public App42NotFoundException(string message) : base(message) {}
	}

	public static class App42API {
		internal static string dbName, loggedInUser;

		public static void Initialize(string apiKey, string secretKey) {
			if (string.IsNullOrEmpty(apiKey) || string.IsNullOrEmpty(secretKey))
				throw new App42Exception("App42API.Initialize needs an API key and a secret key");
		}
		public static UserService BuildUserService() { return new UserService(); }
		public static ScoreBoardService BuildScoreBoardService() { return new ScoreBoardService(); }
		public static StorageService BuildStorageService() { return new StorageService(); }
		public static TimerService BuildTimerService() { return new TimerService(); }
		public static void SetDbName(string name) { dbName = name; }
		// The owner of the documents inserted after this call.
		public static void SetLoggedInUser(string user) { loggedInUser = user; }
	}

	public class App42Service {
		internal string sessionId, queryCollection;

		public void SetSessionId(string id) { sessionId = id; }
		public void SetQuery(string collection, Query q) { queryCollection = collection; }

		// Does the work (and the file change) now; the reply or the App42Exception reaches cb on the next frame.
		internal static void Call(App42CallBack cb, Func<Data, object> work) {
			object reply = null;
			Exception error = null;
			try { reply = Data.Change(work); } catch (App42Exception e) { error = e; }
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) { error = new App42Exception("The cloud cannot be reached: " + e.Message); }
			UnityEngine.Engine.Post(() => { if (error != null) cb.OnException(error); else cb.OnSuccess(reply); });
		}
	}

	// The data file's contents.
	internal class Data {
		public Dictionary<string, UserRecord> users { get; set; } = new();
		public Dictionary<string, List<ScoreRecord>> scores { get; set; } = new();
		public Dictionary<string, Dictionary<string, List<DocRecord>>> documents { get; set; } = new();

		internal class UserRecord { public string password { get; set; } public string email { get; set; } }
		internal class ScoreRecord {
			public string scoreId { get; set; } public string userName { get; set; }
			public double value { get; set; } public DateTime createdOn { get; set; }
		}
		internal class DocRecord { public string docId { get; set; } public string owner { get; set; } public string json { get; set; } }

		static readonly JsonSerializerOptions options = new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		internal static string FilePath {
			get {
				string p = Environment.GetEnvironmentVariable("APP42_DATA_FILE");
				return string.IsNullOrEmpty(p) ? Path.Combine(Path.GetTempPath(), "app42-data.json") : p;
			}
		}

		// Loads the file (held exclusively meanwhile), runs work on its data and saves it back; while another start
		// holds the file, the open is tried again for up to five seconds.
		internal static T Change<T>(Func<Data, T> work) {
			FileStream fs = null;
			for (int tries = 0; fs == null; tries++) {
				try { fs = new FileStream(FilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None); }
				catch (IOException e) when (e.GetType() == typeof(IOException) && tries < 250) { System.Threading.Thread.Sleep(20); }
			}
			using (fs) {
				Data d = fs.Length == 0 ? new Data() : JsonSerializer.Deserialize<Data>(fs, options);
				T result = work(d);
				fs.SetLength(0);
				JsonSerializer.Serialize(fs, d, options);
				return result;
			}
		}

		internal List<DocRecord> Collection(string db, string collection) {
			if (!documents.TryGetValue(db ?? "", out var c)) documents[db ?? ""] = c = new();
			if (!c.TryGetValue(collection ?? "", out var list)) c[collection ?? ""] = list = new();
			return list;
		}

		internal static string NewId() { return Guid.NewGuid().ToString("N"); }
	}
}
