// Stand-in for the App42 SDK's storage service: JSON documents per database and collection, each with an id
// and an owner (the user set by App42API.SetLoggedInUser when it was inserted), kept in the local data file.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
namespace com.shephertz.app42.paas.sdk.csharp.storage {

	// A condition on the documents; the scripts only ever pass none (null).
	public class Query { }

	// The reply of the storage calls: the documents they found or changed.
	public class Storage {
		string dbName, collectionName;
		IList<JSONDocument> docs;
		internal Storage(string db, string collection, IList<JSONDocument> docs) { dbName = db; collectionName = collection; this.docs = docs; }
		public IList<JSONDocument> GetJsonDocList() { return docs; }
		public override string ToString() {
			return "Storage " + dbName + "/" + collectionName + ": " + string.Join("; ", docs);
		}

		public class JSONDocument {
			string docId, owner, json;
			internal JSONDocument(string docId, string owner, string json) { this.docId = docId; this.owner = owner; this.json = json; }
			public string GetJsonDoc() { return json; }
			public string GetDocId() { return docId; }
			public override string ToString() { return "document " + docId + " of " + (owner ?? "nobody") + " " + json; }
		}
	}

	public class StorageService : App42Service {
		internal StorageService() {}

		static Storage Reply(string db, string collection, IEnumerable<Data.DocRecord> docs) {
			return new Storage(db, collection, docs.Select(r => new Storage.JSONDocument(r.docId, r.owner, r.json)).ToList());
		}

		public void InsertJSONDocument(string db, string collection, string json, App42CallBack cb) {
			Call(cb, d => {
				var r = new Data.DocRecord { docId = Data.NewId(), owner = App42API.loggedInUser, json = Valid(json) };
				d.Collection(db, collection).Add(r);
				return Reply(db, collection, new[] { r });
			});
		}

		public void FindDocumentByKeyValue(string db, string collection, string key, string value, App42CallBack cb) {
			Call(cb, d => {
				var found = d.Collection(db, collection).Where(r => FieldEquals(r.json, key, value)).ToList();
				if (found.Count == 0) throw new App42NotFoundException("No document in " + db + "/" + collection + " with " + key + " = " + value);
				return Reply(db, collection, found);
			});
		}

		public void UpdateDocumentByDocId(string db, string collection, string docId, string json, App42CallBack cb) {
			Call(cb, d => {
				var r = d.Collection(db, collection).Find(x => x.docId == docId);
				if (r == null) throw new App42NotFoundException("No document " + docId + " in " + db + "/" + collection);
				r.json = Valid(json);
				return Reply(db, collection, new[] { r });
			});
		}

		// The text, if it is one JSON value; a document that isn't is refused as the cloud refuses it.
		static string Valid(string json) {
			try { JsonDocument.Parse(json).Dispose(); } catch (JsonException e) { throw new App42Exception("The document is not valid JSON: " + e.Message); }
			return json;
		}

		// Whether the document's top-level field equals the value (a string field by its text, any other by its JSON text).
		internal static bool FieldEquals(string json, string key, string value) {
			try {
				using (var doc = JsonDocument.Parse(json)) {
					if (doc.RootElement.ValueKind != JsonValueKind.Object || !doc.RootElement.TryGetProperty(key, out var f)) return false;
					return (f.ValueKind == JsonValueKind.String ? f.GetString() : f.GetRawText()) == value;
				}
			} catch (JsonException) {
				return false;
			}
		}
	}
}
