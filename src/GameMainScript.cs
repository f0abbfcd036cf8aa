using UnityEngine;
using GoogleMobileAds.Api;

public class GameMainScript : MonoBehaviour {

	public static GameMainScript main;
	public GameStatus gameStatus;
	public AudioManager audioManager;
	public AudioClip[] vo;
	public AudioClip[] sound;
	public AudioClip[]sound_Game;
	public string key;
	public bool debug=false;
	public bool musicSwitch;
	public bool SoundSwitch;

	public GameObject chartBoost;
	public GameObject rankingClient;
	public GameObject mission;
	public RankingClientScript rankingClientScript;
	public GameObject finger;
	public bool firstTime;
	bool creating=false;
	public int nextScensIdx;
	int counter;
	DeviceOrientation currentOrientation;

	//google admob
	public BannerView bannerView;

	// Use this for initialization
	void Awake () {
		main=this;
		rankingClient = GameObject.Find("RankingClient");
		rankingClientScript = rankingClient.GetComponent<RankingClientScript>();

		currentOrientation = Input.deviceOrientation;

	}
	void Start(){
		key=SystemInfo.deviceUniqueIdentifier+"parkour";

		if(Application.systemLanguage==SystemLanguage.ChineseTraditional){
			Localization.language = "Traditional Chinese";
		}else{
			Localization.language = "English";
		}
		audioManager=gameObject.AddComponent<AudioManager>();
		gameStatus=GameStatus.MainUI;
		DontDestroyOnLoad(this);
		DontDestroyOnLoad(rankingClient);
		DontDestroyOnLoad(mission);
		ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);

		if(!PlayerPrefs.HasKey("first")){
			firstTime=true;
			PlayerPrefs.SetString("first","0");
			SavePref("gold", 0);
			SavePref ("lifeLV", 0);
			SavePref ("speedLV", 0);
			SavePref ("DistanceLV", 0);
			SavePref("Props_Spurt",0);
			SavePref("Props_DieSpurt",0);
			SavePref("Props_Shield",0);
			SavePref("Props_Substitute",0);
			SavePref("greatestRecords",0);
			SavePref("currentRecords",0);
			SavePref("currentMissionCount",0);
			SavePref("isBest",0);
			SavePrefFloat("PropsTimer_Magnet", 0);
			SavePrefFloat("unmatchedTimer", 0);
			SavePrefFloat("PropsTimer_shield", 0);
			SavePrefFloat("PropsTimer_spurt", 0);
			SavePrefFloat("PropsTimer_deadSpurt", 0);

			PlayerPrefs.SetInt("musicSwitch",1);
			PlayerPrefs.SetInt("soundSwitch",1);
			PlayerPrefs.SetInt("chartBoostCount",0);

			mission.GetComponent<MissionScript>().SaveTime(System.DateTime.Now.Ticks);
			PlayerPrefs.SetInt("Tutorial",0);
		}
		if(debug){
			SavePref("gold", 1000000);
			SavePref ("lifeLV", 0);
			SavePref ("speedLV", 0);
			SavePref ("DistanceLV", 0);
			SavePref("Props_Spurt",2);
			SavePref("Props_DieSpurt",3);
			SavePref("Props_Shield",3);
			SavePref("Props_Substitute",3);
			SavePref("greatestRecords",0);
			SavePref("currentRecords",0);
			SavePref("currentMissionCount",0);
			PlayerPrefs.SetInt("musicSwitch",1);
			PlayerPrefs.SetInt("soundSwitch",1);
			PlayerPrefs.SetInt("chartBoostCount",0);
			mission.GetComponent<MissionScript>().SaveTime(System.DateTime.Now.Ticks);
			PlayerPrefs.SetInt("Tutorial",0);
		}

		if(PlayerPrefs.GetInt("musicSwitch")==1){
			musicSwitch=true;
		}
		if(PlayerPrefs.GetInt("soundSwitch")==1){
			SoundSwitch=true;
		}
		mission.SetActive(true);
		 RequestBanner();
	}

	//Cocos2d-x BackGround Music
	public void playMusic(AudioClip clip,bool b)
	{
		if(musicSwitch){
			audioManager.Play(clip, transform.position,b);
		}
	}

	//Cocos2d-x SFX
	public void playSound(AudioClip clip,bool b=false)
	{
			if(SoundSwitch){
			audioManager.Play(clip, transform.position,b);
		}
	}

	void Update(){
		if (currentOrientation != Input.deviceOrientation) {
			if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft) {
				Screen.orientation = ScreenOrientation.LandscapeLeft;
			} else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight) {
				Screen.orientation = ScreenOrientation.LandscapeRight;
			}
			currentOrientation = Input.deviceOrientation;
		}

		if(!PlayerPrefs.HasKey("docId")){
			if(rankingClientScript.UserResponseReady){
				if(rankingClientScript.storageCallback.getResult() != string.Empty) {
					if(!creating){
						if(rankingClientScript.hadDocId){
							Debug.Log("hadDocId");
							PlayerPrefs.SetString("docId",rankingClientScript.storageCallback.getResult());
						}else{
							rankingClientScript.initRanking();
							Debug.Log("initRanking");
						}
						creating=true;
					}					
				}
			}			
		}
		
	}

	//cpp version setUserDefault()
	/// <summary>
	/// NO-END supported
	/// user default
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="para">Para.</param>
	public void SavePrefFloat(string name, float para){
		string str=CryptorEngine.Encrypt(para.ToString(System.Globalization.CultureInfo.InvariantCulture)+","+ Random.Range(0,10000),true);
		PlayerPrefs.SetString (name, str);
	}
	//cpp version  getUserDefault()
	/// <summary>
	/// NO-END supported
	/// user default
	/// </summary>
	/// <returns>The preference string.</returns>
	/// <param name="name">Name.</param>
	public float LoadPrefFloat(string name){
		if (PlayerPrefs.HasKey (name)) {
			float data;
			string temp=CryptorEngine.Decrypt(PlayerPrefs.GetString(name),true);
			string[] split = temp.Split(',');
			bool result=float.TryParse(split[0],System.Globalization.NumberStyles.Float,System.Globalization.CultureInfo.InvariantCulture,out data);
			if(result){
				return data;
			}
			else
				return -1;
		} else
			return -1;
	}

	//cpp version setUserDefault()
	/// <summary>
	/// NO-END supported
	/// user default
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="para">Para.</param>
	public void SavePref(string name, int para){
		string str=CryptorEngine.Encrypt(para.ToString()+","+ Random.Range(0,10000),true);
		PlayerPrefs.SetString (name, str);
	}
	//cpp version  getUserDefault()
	/// <summary>
	/// NO-END supported
	/// user default
	/// </summary>
	/// <returns>The preference string.</returns>
	/// <param name="name">Name.</param>
	public int LoadPref(string name){
		if (PlayerPrefs.HasKey (name)) {
			int data;
			string temp=CryptorEngine.Decrypt(PlayerPrefs.GetString(name),true);
			string[] split = temp.Split(',');
			bool result=int.TryParse(split[0],out data);
			if(result){
				return data;
			}
			else
				return -1;
		} else
			return -1;
	}

	//cpp version setUserDefault()
	/// <summary>
	/// NO-END supported
	/// user default
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="para">Para.</param>
	public void SavePrefString(string name, string para){
		string str=CryptorEngine.Encrypt(Random.Range(0,10000)+","+ para+","+ Random.Range(0,10000),true);
		PlayerPrefs.SetString (name, str);
	}
	//cpp version  getUserDefault()
	/// <summary>
	/// NO-END supported
	/// user default
	/// </summary>
	/// <returns>The preference string.</returns>
	/// <param name="name">Name.</param>
	public string LoadPrefString(string name){
		if (PlayerPrefs.HasKey (name)) {
			string temp=CryptorEngine.Decrypt(PlayerPrefs.GetString(name),true);
			string[] split = temp.Split(',');
			return string.Join(",", split, 1, split.Length-2);
		} else
			return string.Empty;
	}

	void OnApplicationQuit(){
		bannerView.Destroy();
	}
		
	private void RequestBanner()
	{
    #if UNITY_EDITOR
	    string adUnitId = "unused";
	#elif UNITY_ANDROID
	    string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	#elif UNITY_IPHONE
	    string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	#else
	    string adUnitId = "unexpected_platform";
	#endif

		// Create a smart banner at the bottom of the screen.
		bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
		// Register for ad events.
		bannerView.AdLoaded += HandleAdLoaded;
		bannerView.AdFailedToLoad += HandleAdFailedToLoad;
		bannerView.AdOpened += HandleAdOpened;
		bannerView.AdClosing += HandleAdClosing;
		bannerView.AdClosed += HandleAdClosed;
		bannerView.AdLeftApplication += HandleAdLeftApplication;
		// Load a banner ad.
		bannerView.LoadAd(createAdRequest());
	}
	
	private AdRequest createAdRequest()
	{
		return new AdRequest.Builder()
			.AddKeyword("game")
			.TagForChildDirectedTreatment(false)
			.AddExtra("color_bg", "000000")
			.Build();
	}
	
	public void HandleAdLoaded(object sender, System.EventArgs args)
	{
		print("HandleAdLoaded event received.");
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleFailedToReceiveAd event received with message: " + args.Message);
	}

	public void HandleAdOpened(object sender, System.EventArgs args)
	{
		print("HandleAdOpened event received");
	}

	void HandleAdClosing(object sender, System.EventArgs args)
	{
		print("HandleAdClosing event received");
	}

	public void HandleAdClosed(object sender, System.EventArgs args)
	{
		print("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication(object sender, System.EventArgs args)
	{
		print("HandleAdLeftApplication event received");
	}


}
