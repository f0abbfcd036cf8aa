/*
 * Runs a daily mission cycle. It reads a stored last-mission tick count, asks the ranking client
 * for the server time, and sets two timers from the seconds that have passed. timeRemaining
 * decides when the mission board opens in the main menu. overTime decides when the stored mission
 * count goes back to 0. Update opens the board only after the checkMission coroutine sets
 * checkDone, so CheckMission has to run first, at Awake and on resume.
 */
using UnityEngine;
using System.Collections;
using AssemblyCSharp;

public class MissionScript : MonoBehaviour {

	#region Singleton

	public static MissionScript instance;

	#endregion

	private int currentMissionCount;
	private long lastMissionTime;
	private System.TimeSpan timespan;
	/// <summary>
	/// A period in seconds, compared against TimeSpan.TotalSeconds. Twice this value bounds the
	/// count reset, and one period bounds the board timer.
	/// </summary>
	public const int MISSION_RECOVER_TIME = 82800;

	public Timer timeRemaining = new Timer ();
	public Timer overTime = new Timer ();
	public bool showed;

	private System.DateTime currentTime;

	public bool checkDone;

	void Awake(){
		instance = this;
		overTime.Set (MISSION_RECOVER_TIME);
		CheckMission ();
	}

	void Update(){
		currentMissionCount = GameMainScript.main.LoadPref ("currentMissionCount");
		// This recurring reset re-arms with a single period, while checkMission uses a doubled
		// one.
		if (overTime.IsTimeOut ()) {
			GameMainScript.main.SavePref ("currentMissionCount", 0);
			overTime.Set (MISSION_RECOVER_TIME);
		}
		// showed latches after the first opening, and checkDone holds the board back until the
		// server time has been applied.
		if (timeRemaining.IsTimeOut () && !showed && Application.loadedLevelName == "mainUI"
			&& mainUIScript.instance.stage == mainUIScript.UIState.main && checkDone) {

			showed = true;
			UIMissionBordScript.instance.show ();
		}
	}

	void OnApplicationPause(bool pause){
		if (!pause) {
			CheckMission ();
		} else {
			// Cleared on pause so a stale timer cannot open the board before the resume check
			// finishes.
			checkDone = false;
		}
	}

	public void CheckMission(){
		checkDone = false;

		currentMissionCount = GameMainScript.main.LoadPref ("currentMissionCount");
		if (currentMissionCount == -1) {
			currentMissionCount = 0;
			GameMainScript.main.SavePref ("currentMissionCount", currentMissionCount);
		}
		lastMissionTime = this.LoadTime ();
		// LoadTime returns -1 when no time is stored or the stored text does not parse. In that
		// case no server time is requested and checkDone stays false.
		if (lastMissionTime != -1) {

			GameMainScript.main.rankingClientScript.getCurrentTime ();
			Debug.Log ("getCurrentTime");

			StopCoroutine ("checkMission");
			StartCoroutine ("checkMission");
		}

	}
	public void SaveTime(long para){
		string time = CryptorEngine.Encrypt (para.ToString (), true);
		PlayerPrefs.SetString ("lastMissionTime", time);
	}
	public long LoadTime(){
		if (PlayerPrefs.HasKey ("lastMissionTime")) {
			long time = 0;
			string decryptStr = CryptorEngine.Decrypt (PlayerPrefs.GetString ("lastMissionTime"), true);
			bool result = long.TryParse (decryptStr, out time);
			if (result) {
				return time;
			}
			else {
				return -1;
			}
		} else {
			return -1;
		}
	}

	IEnumerator checkMission(){
		float remain = 0f;

		currentTime = System.DateTime.MinValue;
		while (currentTime == System.DateTime.MinValue) {
			currentTime = GameMainScript.main.rankingClientScript.timerCallBack.getResult();
			yield return new WaitForFixedUpdate ();
		}
		Debug.Log ("checkDone currentTime = " + currentTime);

		// lastMissionTime is read as ticks. For example, 100000 seconds elapsed sets overTime to
		// 165600-100000=65600, and because that is past 82800, timeRemaining is set to 0.
		timespan = new System.TimeSpan(currentTime.Ticks - lastMissionTime);
		Debug.Log ("timespan = " + this.timespan);
		if (timespan.TotalSeconds < MISSION_RECOVER_TIME * 2) {
			remain = (MISSION_RECOVER_TIME * 2) - (int)this.timespan.TotalSeconds;
			overTime.Set (remain);
		} else {
			GameMainScript.main.SavePref ("currentMissionCount", 0);
			overTime.Set (MISSION_RECOVER_TIME * 2);
		}
		if (timespan.TotalSeconds < MISSION_RECOVER_TIME) {
			remain =  MISSION_RECOVER_TIME - (int)this.timespan.TotalSeconds;
			timeRemaining.Set (remain);
		} else {
			timeRemaining.Set (0f);
		}
		checkDone = true;
		yield return true;
	}

}
