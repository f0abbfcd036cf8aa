/*
 * Wraps the App42 services for one device. Start authenticates using the device identifier as both
 * user name and password, builds the score, timer and storage services, and then finds or creates
 * a storage document that holds the display name. Results arrive in the response objects instead
 * of as return values. Coroutines poll them each fixed update (checkDocId, getDocId), and other
 * scripts poll them too, as MissionScript does with timerCallBack after getCurrentTime. The
 * document id is cached in PlayerPrefs so that later launches skip the lookup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.user;
using com.shephertz.app42.paas.sdk.csharp.game;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.timer;

using AssemblyCSharp;

public class RankingClientScript : MonoBehaviour {
	/// <summary>
	/// Stays empty until a stored or looked-up id is known; while it is empty, the name-editing
	/// methods skip the server update.
	/// </summary>
	public string docId = string.Empty;

	private Constant cons = new Constant();

	UserService userService;
	ScoreBoardService scoreBoardService;
	StorageService storageService;
	TimerService timerService;
	Query query;

	public UserResponse userCallback = new UserResponse();
	public ScoreBoardResponse scoreboardCallback = new ScoreBoardResponse();
	public StorageResponse storageCallback = new StorageResponse();
	public RankingResponse rankingCallback = new RankingResponse();
	public TimerResponse timerCallBack = new TimerResponse();
	[HideInInspector]
	public string uID;
	string displayName = "Player";

	public const string gameName = "endless";
	public const string dbName = "THESWINGMANDB";
	public const string collection = "PROFILE_COLLECTION";

	public static RankingClientScript instance;

	public bool UserResponseReady;
	string success;
	public bool hadDocId;

	// Use this for initialization
	void Start () {
		instance = this;

		uID = SystemInfo.deviceUniqueIdentifier;
		App42API.Initialize(cons.apiKey, cons.secretKey);
		userService = App42API.BuildUserService ();
		userService.Authenticate (uID, uID, userCallback);

		scoreBoardService = App42API.BuildScoreBoardService ();
		timerService = App42API.BuildTimerService ();
		storageService = App42API.BuildStorageService ();

		// A cached docId skips the lookup. Otherwise the document is searched for by deviceID, and
		// checkDocId waits for the answer.
		if (PlayerPrefs.HasKey ("docId")) {
			docId = PlayerPrefs.GetString ("docId");
		} else {
			storageService.FindDocumentByKeyValue(dbName, collection, "deviceID", uID, storageCallback);
			StartCoroutine ("checkDocId");
		}

		if (PlayerPrefs.HasKey ("displayName")) {
			displayName = PlayerPrefs.GetString ("displayName");
		}
	}
	public void Authenticate(){
		userService.Authenticate (uID, uID, userCallback);
	}

	void Update(){
		// Latches true once any user response text arrives; nothing here resets it.
		if (userCallback.getResult () != string.Empty) {
		   UserResponseReady = true;
		}
	}

	public void CreateUser(){  
		UserService userService = App42API.BuildUserService ();
		userService.CreateUser(uID, uID, uID+"@"+uID+".com",userCallback);
		userService.Authenticate (uID, uID, userCallback);
	}

	public void SetSessionId(string id){
		userService.SetSessionId (id);
	}

	public void GetRanking(int num){

		App42API.SetDbName(dbName);
		Query distanceQuery = null;
		scoreBoardService.SetQuery (collection, distanceQuery);
		scoreBoardService.GetTopNRankers (RankingClientScript.gameName, num, scoreboardCallback);
	}

	public void GetMyRanking(){
		rankingCallback.clear ();
		scoreBoardService.GetUserRanking (RankingClientScript.gameName, uID, rankingCallback);
		Debug.Log ("My Ranking: " + rankingCallback.GetRank ());
		Debug.Log ("My Score: " + rankingCallback.GetScore ());
	}

	public void SaveScore(int score){
		scoreBoardService.SaveUserScore (RankingClientScript.gameName, uID, score, scoreboardCallback);
	}

	/// <summary>
	/// Saves the typed name locally and copies it into both input fields before the server update.
	/// With no docId, only the local copy changes.
	/// </summary>
	public void firstEditName(ref UILabel userName,ref UILabel userName1){
		displayName = userName.text;
		PlayerPrefs.SetString ("displayName", displayName);
		userName.transform.parent.GetComponent<UIInput>().value = displayName;
		userName1.text = displayName;
		userName1.transform.parent.GetComponent<UIInput>().value = displayName;
		if (docId == string.Empty)
			return;
		// JsonEscape stops quotes, backslashes and control characters in the name from breaking
		// the JSON text.
		storageService.UpdateDocumentByDocId (dbName, collection, docId,"{\"displayName\":\""+JsonEscape(displayName)
			+"\",\"deviceID\":\""+uID+"\""+"}", storageCallback);
	}

	/// <summary>
	/// Pushes the stored name to the server. The docId coroutines call it so that a name typed
	/// before the id was known reaches the document.
	/// </summary>
	public void editName(){
		if (!PlayerPrefs.HasKey ("displayName"))
			return;
		if (docId == string.Empty)
			return;
		storageService.UpdateDocumentByDocId (dbName, collection, docId,"{\"displayName\":\""+JsonEscape(PlayerPrefs.GetString("displayName"))
			+"\",\"deviceID\":\""+uID+"\""+"}", storageCallback);
	}

	public void editName(ref UILabel userName){
		displayName = userName.text;
		PlayerPrefs.SetString ("displayName", displayName);
		userName.transform.parent.GetComponent<UIInput>().value = displayName;

		if (docId == string.Empty)
			return;

		// Unlike the first-edit overload, this one also waits for a user response before it
		// updates the server.
		if (!UserResponseReady)
			return;
		storageService.UpdateDocumentByDocId (dbName, collection, docId,"{\"displayName\":\""+JsonEscape(displayName)
			+"\",\"deviceID\":\""+uID+"\""+"}", storageCallback);
	}

	public void CreateAccount(){

		App42API.SetLoggedInUser (uID);
		storageService.InsertJSONDocument (dbName, collection,
		                                  "{\"displayName\":\""+JsonEscape(displayName)
		                                   +"\",\"deviceID\":\""+uID+"\""+"}", storageCallback);
		// Restarting by name keeps only one getDocId loop polling the result of the insert.
		StopCoroutine ("getDocId");
		StartCoroutine ("getDocId");
	}

	IEnumerator getDocId(){
		// Polls until the storage response is neither empty nor Error, then caches the id and
		// pushes the name.
		while (docId == string.Empty || docId == "Error") {
			docId = storageCallback.getResult ();
			yield return new WaitForFixedUpdate ();
		}
		PlayerPrefs.SetString ("docId", docId);
		GameMainScript.main.rankingClientScript.editName ();

		yield return true;
	}

	IEnumerator checkDocId(){
		string	checkStr = storageCallback.getResult ();
		while (checkStr == string.Empty) {
			yield return new WaitForFixedUpdate ();
			checkStr = storageCallback.getResult ();
		}
		// An Error result is taken to mean that no document exists for this device; any other text
		// is used as the docId.
		if(checkStr == "Error"){
			hadDocId = false;
		}else{
			hadDocId = true;
			docId = storageCallback.getResult ();
			GameMainScript.main.rankingClientScript.editName ();
		}
		yield return true;
	}

	public void initRanking(){
		CreateAccount ();
		// Recording the name locally lets editName resend it once getDocId has the new id.
		PlayerPrefs.SetString ("displayName", displayName);
	}
	public void getCurrentTime(){
		// Cleared before each request so that a poller reads the new reply and not the previous
		// one.
		timerCallBack.clear ();
		timerService.GetCurrentTime (timerCallBack);
	}

	private static string JsonEscape(string value){
		if (value == null)
			return string.Empty;
		System.Text.StringBuilder sb = new System.Text.StringBuilder (value.Length);
		foreach (char c in value) {
			switch (c) {
			case '"': sb.Append ("\\\""); break;
			case '\\': sb.Append ("\\\\"); break;
			default:
				if (c < ' ')
					sb.Append ("\\u").Append (((int)c).ToString ("x4"));
				else
					sb.Append (c);
				break;
			}
		}
		return sb.ToString ();
	}
}
