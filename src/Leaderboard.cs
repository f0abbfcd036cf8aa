/*
 * Drives an on-screen leaderboard test panel backed by the App42 cloud services. Start signs the
 * player in with the device id, and OnGUI draws the panel and its buttons each GUI pass. Each
 * request reports back through one of the long-lived callback objects. OnGUI then reads those
 * callbacks: the score callback supplies the names and scores on screen, and the storage callback
 * supplies the document id that Edit Name updates.
 */
using UnityEngine;
using System.Collections.Generic;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.user;
using com.shephertz.app42.paas.sdk.csharp.session;
using com.shephertz.app42.paas.sdk.csharp.game;
using com.shephertz.app42.paas.sdk.csharp.storage;
using AssemblyCSharp;

public class Leaderboard: MonoBehaviour {

    public const string gameName = "endless";
    public const string dbName = "THESWINGMANDB";
    public const string collection = "PROFILE_COLLECTION";

    /// <summary>
    /// Set in Start, so it stays null until this component has started.
    /// </summary>
    public static Leaderboard instance;

    /// <summary>
    /// The device id serves as username, password, email stem and scoreboard user name.
    /// </summary>
    [HideInInspector]   public string uID;
    /// <summary>
    /// Refreshed from the storage callback on every OnGUI pass, so Edit Name targets whatever
    /// document the storage callback holds at that moment.
    /// </summary>
    private string docId;
    private string success;

    Constant cons = new Constant();
    UserService userService;
    ScoreBoardService scoreBoardService;

    UserResponse userCallback = new UserResponse();
    ScoreBoardResponse scoreboardCallback = new ScoreBoardResponse();
    StorageResponse storageCallback = new StorageResponse();
    RankingResponse rankingCallback = new RankingResponse();

    Query query;
    string displayName = "TestUser1";

    void Start () {
        instance = this;
        uID = SystemInfo.deviceUniqueIdentifier;
        // Initialization runs before any service is built here.
        App42API.Initialize (cons.apiKey, cons.secretKey);
        userService = App42API.BuildUserService ();
        userService.Authenticate(uID, uID, userCallback);
    }

    //create a new login / password if user hasn't played on this device before
    public void CreateUser()
    {
        UserService userService = App42API.BuildUserService();
        //create new cloud user with device id as username / password
        userService.CreateUser(uID, uID, uID + "@" + uID + ".com", userCallback); 
        // Reuses userCallback, so the create and authenticate results land in the same object.
        userService.Authenticate(uID, uID, userCallback);
    }

    public void SetSessionId(string id)
    {
        userService.SetSessionId(id);
    }
	
    /// <summary>
    /// Runs one or more times per frame, so all button handlers and text building happen here.
    /// </summary>
    void OnGUI(){

        List<string> nameList = new List<string>();
        List<int> scoreList = new List<int>();

        // Update the leaderboard text during the first second of every 2 seconds
        if(Time.time%2 <1){
            // For example, at 4.7 seconds 4.7 % 2 = 0.7, so the text is rebuilt; at 3.4 seconds
            // the result is 1.4, so the previous text is kept.
            success = string.Empty;
            nameList = scoreboardCallback.getNameList();
            scoreList = scoreboardCallback.getScoreList();
            // Indexes scoreList with the name count, so the two lists must be parallel and equal
            // in length; each entry becomes "name:score" on its own line.
            for(int i=0; i<nameList.Count; i++){
                success += nameList[i];
                success += ":";
                success += scoreList[i];
                success += "\n";
            }
        }

        // Access last created document UID and store it in a string
        docId = storageCallback.getResult();
        
        GUI.TextArea(new Rect (10, 5, 1300, 175), success);

        //create a new user
        if (GUI.Button(new Rect (50, 200, 200, 30), "Create Account")) {
            // Sets the signed-in user before the storage insert.
            App42API.SetLoggedInUser(uID);
            StorageService myService = App42API.BuildStorageService();
            myService.InsertJSONDocument(dbName, collection, "{\"displayName\":\"" + displayName + "\",\"deviceID\":\"" + uID + "\"}", storageCallback);
        }

        //Edit a display name
        if (GUI.Button(new Rect (260, 200, 200, 30), "Edit Name")) {
            StorageService myService = App42API.BuildStorageService();
            // Saves the display name with "A" appended, using the docId read from the storage
            // callback.
            myService.UpdateDocumentByDocId(dbName, collection, docId, "{\"displayName\":\"" + displayName + "A\",\"deviceID\":\""+uID+"\"}", storageCallback);
        }

        //Save scoreboard rankings
        if (GUI.Button(new Rect (470, 200, 200, 30), "Save Score")) {
            scoreBoardService = App42API.BuildScoreBoardService ();
            // Unity's integer Random.Range excludes the upper bound, so scores run from 0 to 9.
            scoreBoardService.SaveUserScore(gameName, uID, Random.Range(0, 10), scoreboardCallback);
        }

        //Get the leaderboard rankings
        if (GUI.Button(new Rect (680, 200, 200, 30), "Get Ranking")) {
            scoreBoardService = App42API.BuildScoreBoardService ();
            // Sets the database name and a null query on the profile collection before fetching
            // the top five.
            App42API.SetDbName(dbName);
            Query q = null;
            scoreBoardService.SetQuery(collection, q);
            scoreBoardService.GetTopNRankers(gameName,5, scoreboardCallback);
        }

        //Get my ranking
        if (GUI.Button(new Rect (890, 200, 200, 30), "Get My Ranking")) {            
            scoreBoardService = App42API.BuildScoreBoardService ();
            scoreBoardService.GetUserRanking(gameName, uID, rankingCallback);
            // Logs the values the ranking callback holds when this line runs.
            Debug.Log("My Ranking: " + rankingCallback.GetRank ());
            Debug.Log("My Score: " + rankingCallback.GetScore ());
        }
        
    }

}
