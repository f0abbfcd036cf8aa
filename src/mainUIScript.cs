/*
 * Drives the menu scene's panels as a small state machine. stage records which panel is showing,
 * and the paired _In/_Out methods slide or scale panels with 0.5 s ease-in-out tweens. Start picks
 * the opening layout from the game status left by the previous scene: main menu, end-of-run board,
 * or straight to the store on a restart. Update maps the Android back key to the reverse
 * transition for the current stage and steps a PlayerPrefs-driven tutorial that spawns pointing
 * fingers. loadNextScene fades to black before loading the loading scene.
 */
using UnityEngine;
using System.Security;
using System.Security.Cryptography;
using System.Text;

//全部UI的管理員, 按下按鈕後處理各式UI, 轉到LoadScene

public class mainUIScript : MonoBehaviour {

    /// <summary>
    /// The back-key switch in Update has cases for main, ready, skill, options, ranking, setName,
    /// endBoard and endRanking; go, reward and tip have no back-key case there.
    /// </summary>
    public enum UIState
    {
        main, ready, skill, options, ranking, go, setName,
        endBoard, endRanking, reward, tip
    }

    /// <summary>
    /// Assigned in Awake, so if several exist the last one to wake is the one used by every
    /// instance.X call below.
    /// </summary>
    public static mainUIScript instance;
    public CameraFade cameraFade;

    public UILabel gold, greatestRecords;
    /// <summary>
    /// Guard for loadNextScene, so the fade and scene change are scheduled at most once.
    /// </summary>
    bool done;

    public GameObject StoreUI;
    public GameObject StoreBtn;
    public GameObject MainBtn;
    public GameObject SkillUI;
    public GameObject OptionsUI;
    public GameObject RankingUI;
    public GameObject SetName;
    public GameObject EndBoard;
    public GameObject EndBackGround;
    public GameObject FixButton;

    public UILabel userName;
    
	public UIState stage = UIState.main;
    public UIState lastStage;

    public Transform tutorial_1_Target;
    public Transform tutorial_2_Target;

    public Camera uicam;
    private GameObject finger;

    //初始移動後的位置
    public GameObject startBtn, playBtn, Tutorial_back;

    /// <summary>
    /// Once true, the next Update shows the second tutorial finger if the Tutorial_1 preference has
    /// never been written.
    /// </summary>
    public bool setNameDone = false;

	void Awake () {
		instance = this;
	}

    void Start() {
        cameraFade = GetComponent<CameraFade>();
        // The screen starts fully black and fades to clear over 0.7 s.
        cameraFade.SetScreenOverlayColor(new Color(0f, 0f, 0f, 1f));
        cameraFade.StartFade(new Color(0f, 0f, 0f, 0f), 0.7f);
		GameMainScript.main.bannerView.Show ();
		playBtn.transform.localPosition=new Vector3 (600, 0, 0);


		if (GameMainScript.main.gameStatus == GameStatus.MainUI) {
			stage = mainUIScript.UIState.main;
			startBtn.transform.localPosition = new Vector3 (600, 0, 0);
			TweenPosition t2 = TweenPosition.Begin (startBtn, 0.5f, new Vector3 (0, 0, 0));
			t2.method = UITweener.Method.EaseInOut;
		} else if (GameMainScript.main.gameStatus == GameStatus.End) {
			// GetInt returns 0 when the key is missing, and the counter is incremented after the
			// test. So the interstitial shows on end-of-run visits 1, 4, 7 and so on (counter
			// values 0, 3, 6).
			if (PlayerPrefs.GetInt ("chartBoostCount") % 3 == 0) {
				Debug.Log ("showInterstitial");
				ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
			}
			PlayerPrefs.SetInt ("chartBoostCount", PlayerPrefs.GetInt ("chartBoostCount") + 1);
			stage = mainUIScript.UIState.endBoard;
			GameMainScript.main.playSound (GameMainScript.main.sound [4], false);
			startBtn.transform.localPosition = new Vector3 (600, 0, 0);
			EndBackGround.SetActive (true);
			TweenScale t1 = TweenScale.Begin (EndBoard, 0.5f, new Vector3 (1, 1, 1));
			t1.method = UITweener.Method.EaseInOut;

			// Resets the end board for a new run: its uiCamera is disabled, startCount is started
			// by name, done is cleared and the ending animation is shown. The fix button stays
			// hidden until the board is dismissed.
			UIEndboardScript t3 = EndBoard.GetComponent<UIEndboardScript> ();
			t3.uiCamera.enabled = false;
			t3.StartCoroutine ("startCount");
			t3.done = false;
			t3.endingAnimation.gameObject.SetActive (true);
			FixButton.SetActive (false);
		} else if (GameMainScript.main.gameStatus == GameStatus.Restart) {

			stage = mainUIScript.UIState.ready;
			// A restart is consumed here. Status goes back to MainUI, and the store and play
			// button slide in as in StoreUI_In.
			GameMainScript.main.gameStatus = GameStatus.MainUI;
			startBtn.transform.localPosition = new Vector3 (600, 0, 0);
			StoreUI.transform.localPosition = new Vector3 (-1200, -10, 0);
			TweenPosition t1 = TweenPosition.Begin (StoreUI, 0.5f, new Vector3 (-100, -10, 0));
			t1.method = UITweener.Method.EaseInOut;
			playBtn.transform.localPosition = new Vector3 (600, 0, 0);
			TweenPosition t2 = TweenPosition.Begin (playBtn, 0.5f, new Vector3 (0, 0, 0));
			t2.method = UITweener.Method.EaseInOut;
		}
		greatestRecords.text = GameMainScript.main.LoadPref ("greatestRecords").ToString ();

        if (!RankingClientScript.instance.UserResponseReady)
        {
            RankingClientScript.instance.Authenticate();
        }

    }

	void Update () {
        // Each case plays a sound, runs the _Out tween of the current panel and the _In tween of
        // the panel it returns to, then updates stage.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {

            switch (stage)
            {
                case UIState.main:

                    Application.Quit();
                    break;

                case UIState.ready:
                    GameMainScript.main.playSound(GameMainScript.main.sound[1], false);
                    instance.StoreUI_Out();
                    instance.mainBtn_In();
                    instance.stage = UIState.main;
                    break;

                case UIState.ranking:
                    GameMainScript.main.playSound(GameMainScript.main.sound[1], false);
                    instance.RankingUI_Out();
                    instance.mainBtn_In();
                    instance.stage = UIState.main;
                    break;
                case UIState.endRanking:
                    GameMainScript.main.playSound(GameMainScript.main.sound[1], false);
                    instance.RankingUI_Out();
                    instance.EndBoard_In();
                    instance.stage = UIState.endBoard;
                    break;

                case UIState.skill:
                    GameMainScript.main.playSound(GameMainScript.main.sound[1], false);
                    instance.mainBtn_In();
                    instance.SkillUI_Out();
                    instance.stage = UIState.main;
                    break;
                case UIState.options:
                    GameMainScript.main.playSound(GameMainScript.main.sound[1], false);

                    // lastStage is restored before reopening. Only main, ready, skill and ranking
                    // reopen a panel, so any other saved stage leaves nothing tweened in.
                    instance.stage = instance.lastStage;
                    instance.OptionsUI_Out();
                    switch (instance.stage)
                    {
                        case UIState.main:
                            instance.mainBtn_In(); 
                            break;

                        case UIState.ready:
                            instance.StoreUI_In() ;
                            break;

                        case UIState.skill:
                            instance.SkillUI_In() ;
                            break;

                        case UIState.ranking:
                            instance.RankingUI_In();
                            break;
                    }
                    GameMainScript.main.rankingClientScript.editName(ref UIRankingScript.instance.userName);
                    
                    break;
                case UIState.setName:
                    GameMainScript.main.playSound(GameMainScript.main.sound[1], false);

                    instance.stage = instance.lastStage;
                    TweenScale t = TweenScale.Begin(instance.SetName, 0.5f, new Vector3(0, 0, 0));

                    t.method = UITweener.Method.EaseInOut;
                    switch (instance.stage)
                    {
                        case UIState.main:
                            instance.mainBtn_In();
                            break;

                        case UIState.ready:
                            instance.StoreUI_In();
                            break;

                        case UIState.skill:
                            instance.SkillUI_In();
                            break;

                        case UIState.ranking:
                            instance.RankingUI_In();
                            break;
                    }
                    GameMainScript.main.rankingClientScript.firstEditName(ref instance.userName, ref UIRankingScript.instance.userName);
                    break;
                // Undoes what Start did for GameStatus.End: status returns to MainUI, the ending
                // animation is cleared and hidden, and the fix button is shown again.
                case UIState.endBoard:
                    GameMainScript.main.playSound(GameMainScript.main.sound[0], false);
                    instance.EndBackGround.SetActive(false);
                    instance.EndBoard_Out();
                    instance.mainBtn_In();
                    instance.stage = UIState.main;
                    GameMainScript.main.gameStatus = GameStatus.MainUI;
                    UIEndboardScript.instance.endingAnimation.clearList();
                    UIEndboardScript.instance.endingAnimation.gameObject.SetActive(false);
                    instance.FixButton.SetActive(true);
                    break;
            }
        }

        // At step 1, a finger points at tutorial_1_Target once the player has 300 gold on the main
        // stage. At step 2, entering the skill stage removes that finger and shows another after
        // 0.5 s. Writing the next step right away keeps a finger from spawning every frame.
        int Tutorial = PlayerPrefs.GetInt("Tutorial");
        if (Tutorial == 1)
        {
            if (GameMainScript.main.LoadPref("gold") >= 300 && instance.stage == UIState.main)
            {
                // The target is mapped to screen pixels by uicam and then back into world space by
                // the main camera, with z fixed at -2.
                Vector3 pos = uicam.WorldToScreenPoint(tutorial_1_Target.position);
                pos = Camera.main.ScreenToWorldPoint(pos);
                pos.z = -2f;
                finger = Instantiate(GameMainScript.main.finger, pos, Quaternion.identity) as GameObject;
                Destroy(finger, 2.5f);
                PlayerPrefs.SetInt("Tutorial", 2);
            }
        }
        else if (Tutorial == 2)
        {

            if (instance.stage == UIState.skill)
            {
                if (finger != null)
                {
                    Destroy(finger);
                }

                Invoke("showTutorialFinger", 0.5f);
                PlayerPrefs.SetInt("Tutorial", 3);
            }
        }

        // Runs once, while the Tutorial_1 key is absent, and only after setNameDone is set.
        if (!PlayerPrefs.HasKey("Tutorial_1") && setNameDone)
        {
            PlayerPrefs.SetInt("Tutorial_1", 1);
            Tutorial_back.SetActive(true);
            Vector3 pos = uicam.WorldToScreenPoint(tutorial_2_Target.position);
            pos = Camera.main.ScreenToWorldPoint(pos);
            pos.z = -2f;
            finger = Instantiate(GameMainScript.main.finger, pos, Quaternion.identity) as GameObject;
            Destroy(finger, 5f);
        }

	}

    private void showTutorialFinger()
    {
        Vector3 pos = new Vector3(5, 2, -2);
        finger = Instantiate(GameMainScript.main.finger, pos, Quaternion.identity) as GameObject;
        Destroy(finger, 2.5f);
    }

    /// <summary>
    /// Fades from clear to black over 0.5 s, and the scene changes at 0.7 s, after the fade has
    /// finished.
    /// </summary>
    public void loadNextScene() {
        if(!done) {
            done = true;
            cameraFade.SetScreenOverlayColor( new Color( 0f, 0f, 0f, 0f ) );
            cameraFade.StartFade( new Color( 0f, 0f, 0f, 1f ), 0.5f );
            Invoke("ChangeScene", 0.7f);
        }
    }

    void ChangeScene() {
        GameMainScript.main.nextScensIdx = 2;
        Application.LoadLevel("loading");
    }

    public void updateGold()
    {
        gold.text = ""+GameMainScript.main.LoadPref("gold");
    }

    /// <summary>
    /// StoreUI_In snaps the store to x=-1200 and the play button to x=600 before tweening them to
    /// -100 and 0. This makes each slide start from the same place even if an earlier tween was cut
    /// short.
    /// </summary>
    public void StoreUI_In()
    {
        instance.StoreUI.transform.localPosition = new Vector3(-1200, -10, 0);
        TweenPosition t1 = TweenPosition.Begin(instance.StoreUI, 0.5f, new Vector3(-100, -10, 0));
        t1.method = UITweener.Method.EaseInOut;
        instance.playBtn.transform.localPosition = new Vector3(600, 0, 0);
        TweenPosition t2 = TweenPosition.Begin(instance.playBtn, 0.5f, new Vector3(0, 0, 0));
        t2.method = UITweener.Method.EaseInOut;
    }

    public void StoreUI_Out()
    {
        TweenPosition t1 = TweenPosition.Begin(instance.StoreUI, 0.5f, new Vector3(-1200, -10, 0));
        t1.method = UITweener.Method.EaseInOut;


        TweenPosition t2 = TweenPosition.Begin(instance.playBtn, 0.5f, new Vector3(600, 0, 0));
        t2.method = UITweener.Method.EaseInOut;
    }

    public void mainBtn_In()
    {
        TweenPosition t2 = TweenPosition.Begin(instance.startBtn, 0.5f, new Vector3(0,0,0));
        t2.method = UITweener.Method.EaseInOut;
    }

    public void mainBtn_Out()
    {
        instance.startBtn.transform.localPosition = new Vector3(0, 0, 0);
        TweenPosition t2 = TweenPosition.Begin(instance.startBtn, 0.5f, new Vector3(600, 0, 0));
        t2.method = UITweener.Method.EaseInOut;
    }

    public void SkillUI_In()
    {
        // The skill panel opens to 0.6 scale, not 1.
        TweenScale t = TweenScale.Begin(instance.SkillUI, 0.5f, new Vector3(0.6f, 0.6f, 0.6f));
        t.method = UITweener.Method.EaseInOut;
    }

    public void SkillUI_Out()
    {
        TweenScale t = TweenScale.Begin(instance.SkillUI, 0.5f, new Vector3(0, 0, 0));
        t.method = UITweener.Method.EaseInOut;
    }

    public void RankingUI_In()
    {
        UIRankingScript.instance.loadRanking();

        instance.RankingUI.transform.localPosition = new Vector3(0, 700, 0);
        TweenPosition t = TweenPosition.Begin(instance.RankingUI, 0.5f, new Vector3(0, 0, 0));
        t.method = UITweener.Method.EaseInOut;
    }

    public void RankingUI_Out()
    {
        TweenPosition t = TweenPosition.Begin(instance.RankingUI, 0.5f, new Vector3(0, 700, 0));
        t.method = UITweener.Method.EaseInOut;
    }

    public void OptionsUI_In()
    {
        // Uses the saved displayName when one exists; otherwise the label keeps its current text.
        if (PlayerPrefs.HasKey("displayName"))
        {
            UIRankingScript.instance.userName.text = PlayerPrefs.GetString("displayName");
        }
        TweenScale t = TweenScale.Begin(instance.OptionsUI, 0.5f, new Vector3(1, 1, 1));
        t.method = UITweener.Method.EaseInOut;
    }

    public void OptionsUI_Out()
    {
        TweenScale t = TweenScale.Begin(instance.OptionsUI, 0.5f, new Vector3(0, 0, 0));
        t.method = UITweener.Method.EaseInOut;
    }

    public void EndBoard_In()
    {
        TweenScale t = TweenScale.Begin(instance.EndBoard, 0.5f, new Vector3(1f, 1f, 1f));
        t.method = UITweener.Method.EaseInOut;
    }

    public void EndBoard_Out()
    {
        TweenScale t = TweenScale.Begin(instance.EndBoard, 0.5f, new Vector3(0, 0, 0));
        t.method = UITweener.Method.EaseInOut;
    }
}
