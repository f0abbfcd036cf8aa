/*
 * Loads and shows the online ranking and the player's own rank. loadRanking destroys the old rows,
 * asks the ranking client for the top 20 and for the player's rank, and starts two coroutines that
 * poll the client's callbacks every fixed update until data appears. getRankingList builds a row
 * for each new entry and sets addRankDone. Update then lays the rows out once, asks for 20 more
 * when the list is dragged past its end, uploads the saved best score after a user reply arrives,
 * and on first launch opens the name panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIRankingScript : MonoBehaviour
{
	public static UIRankingScript instance;

	public UIDraggableCamera UIDraggableCameraScript;
	public Vector3 offset;
	 
	public UILabel userName;

	public UIRankItem myRanking;
	public GameObject offsetObj;
	public GameObject rankItem;
	public GameObject loadBar;
	
	public string[] stringName;
	/// <summary>
	/// addRankDone and sortRankDone pass work from the list coroutine to the layout pass in Update,
	/// and loadingRank stops a second page request while one is pending.
	/// </summary>
	public bool addRankDone = false;
	public bool sortRankDone = false;
	public bool loadingRank = false;
	public bool UserResponseReady = false;
	/// <summary>
	/// Nothing in this class resets initRankingDone or saveScoreDone, so the Update steps they
	/// guard run at most once.
	/// </summary>
	public bool initRankingDone = false;
	public bool saveScoreDone = false;

	/// <summary>
	/// Row objects in display order; the count tells getRankingList which index to resume from when
	/// more entries load.
	/// </summary>
	private List<GameObject> rankingList = new List<GameObject>();
	public List<string> nameList = new List<string>();
	private List<int> scoreList = new List<int>();

	public string docId = string.Empty;
	private string displayName = "TestUser1";

	private bool isExistDocId = false;
	private bool isExistDisplayName = false;

	public bool debug = false;

	private void Awake()
	{
		instance = this;
		UserResponseReady = false;
	}

	private void Start()
	{
		isExistDocId = PlayerPrefs.HasKey("docId");
		if(isExistDocId)
		{
			docId = PlayerPrefs.GetString("docId");
		}
		
		isExistDisplayName = PlayerPrefs.HasKey("displayName");
		if(isExistDisplayName)
		{
			// The name input is filled from the saved display name, and editName re-sends the name
			// only when a docId was saved too.
			userName.transform.parent.GetComponent<UIInput>().value = PlayerPrefs.GetString("displayName");
			if(isExistDocId)
			{
				GameMainScript.main.rankingClientScript.editName();
			}
		}
	}

	public void loadRanking()
	{
		docId = PlayerPrefs.GetString("docId");
		displayName = PlayerPrefs.GetString("displayName");

		// Old rows are destroyed and the list cleared, so the next getRankingList builds from
		// index 0.
		for (int i = 0; i < rankingList.Count; i++)
		{
			if (rankingList[i] != null)
			{
				Destroy(rankingList[i]);
			}
		}
		rankingList.Clear();

		loadingRank = true;
		loadBar.SetActive(true);
		GameMainScript.main.rankingClientScript.GetRanking(20);

		// Stopping by name before each start leaves one list poll and one rank poll running,
		// however often loadRanking is called.
		StopCoroutine("getRankingList");
		StartCoroutine("getRankingList");

		GameMainScript.main.rankingClientScript.GetMyRanking();
		myRanking.ranking.text = string.Empty;
		myRanking.score.text = string.Empty;
		myRanking.name.text = string.Empty;
		StopCoroutine("getMyRanking");
		StartCoroutine("getMyRanking");
	}

	/// <summary>
	/// Runs only while firstTime is set: it records the current stage, scales in the name panel,
	/// moves or shrinks away what that stage shows, switches to setName and clears firstTime.
	/// </summary>
	private void initRanking()
	{
		if (GameMainScript.main.firstTime)
		{
			mainUIScript.instance.lastStage = mainUIScript.instance.stage;
			TweenScale ts = TweenScale.Begin(mainUIScript.instance.SetName, 0.5f, Vector3.one);
			ts.method = UITweener.Method.EaseInOut;
			switch (mainUIScript.instance.stage)
			{
				case mainUIScript.UIState.main:
					TweenPosition main = TweenPosition.Begin(mainUIScript.instance.MainBtn, 0.5f, new Vector3(600, 0, 0));
					main.method = UITweener.Method.EaseInOut;
					break;
				case mainUIScript.UIState.ready:
					TweenPosition store = TweenPosition.Begin(mainUIScript.instance.StoreUI, 0.5f, new Vector3(-1000, 0, 0));
					store.method = UITweener.Method.EaseInOut;
					TweenPosition ready = TweenPosition.Begin(mainUIScript.instance.StoreBtn, 0.5f, new Vector3(600, 0, 0));
					ready.method = UITweener.Method.EaseInOut;
					break;
				case mainUIScript.UIState.skill:
					TweenScale skill = TweenScale.Begin(mainUIScript.instance.SkillUI, 0.5f, Vector3.zero);
					skill.method = UITweener.Method.EaseInOut;
					break;
			}
			GameMainScript.main.playSound(GameMainScript.main.sound[0], false);
			mainUIScript.instance.stage = mainUIScript.UIState.setName;
			GameMainScript.main.firstTime = false;
		}
	}

	private IEnumerator getRankingList()
	{
		// The loop polls each fixed update until the callback yields a non-empty name list;
		// scoreList must have at least as many entries, since both are read by the same index.
		nameList.Clear();
		scoreList.Clear();
		addRankDone = false;
		sortRankDone = false;

		while(nameList.Count == 0)
		{
			nameList = GameMainScript.main.rankingClientScript.scoreboardCallback.getNameList();
			scoreList = GameMainScript.main.rankingClientScript.scoreboardCallback.getScoreList();
			yield return new WaitForFixedUpdate();
		}

		// Starting at the existing row count adds only new entries: with 20 rows and 40 names,
		// rows 20 to 39 are created.
		int itemCount = rankingList.Count;
		int i;
		for (i = itemCount; i < nameList.Count; i++)
		{
			GameObject clone = Instantiate(rankItem) as GameObject;
			UIRankItem script = clone.GetComponent<UIRankItem>();
			clone.SetActive(true);
			// The first three places take stringName sprites 0 to 2 and the icon, and their number
			// label is hidden.
			if (i == 0)
			{
				script.board.SetActive(true);
				script.board.GetComponent<UISprite>().spriteName = stringName[0];
				script.icon.SetActive(true);
				script.ranking.enabled = false;
			}
			else if (i == 1)
			{
				script.board.SetActive(true);
				script.board.GetComponent<UISprite>().spriteName = stringName[1];
				script.icon.SetActive(true);
				script.ranking.enabled = false;
			}
			else if (i == 2)
			{
				script.board.SetActive(true);
				script.board.GetComponent<UISprite>().spriteName = stringName[2];
				script.icon.SetActive(true);
				script.ranking.enabled = false;
			}
			script.ranking.text = (i + 1).ToString();
			script.name.text = nameList[i];
			script.score.text = scoreList[i].ToString();
			clone.transform.parent = offsetObj.transform;

			rankingList.Add(clone);
		}
		// Update lays out the rows on the next frame after it sees this flag.
		addRankDone = true;
		loadingRank = false;
		loadBar.SetActive(false);
		yield return true;
	}

	/// <summary>
	/// Polls until the rank label is non-empty, then raises the saved best when the server score is
	/// higher: a saved 800 and a server 1200 save and show 1200, while a server 500 changes
	/// nothing.
	/// </summary>
	public IEnumerator getMyRanking()
	{
		do
		{
			myRanking.ranking.text = GameMainScript.main.rankingClientScript.rankingCallback.GetRank();
			myRanking.score.text = GameMainScript.main.rankingClientScript.rankingCallback.GetScore().ToString();
			myRanking.name.text = PlayerPrefs.GetString("displayName");
			yield return new WaitForFixedUpdate();
		} while (myRanking.ranking.text == string.Empty);
		

		int best = GameMainScript.main.LoadPref("greatestRecords");
		int score = (int)GameMainScript.main.rankingClientScript.rankingCallback.GetScore();

		if (score > best)
		{
			GameMainScript.main.SavePref("greatestRecords", score);
			mainUIScript.instance.greatestRecords.text = score.ToString(); 
		}
		yield return true;
	}

	private void Update()
	{
		if ((mainUIScript.instance.stage == mainUIScript.UIState.ranking && UIDraggableCameraScript.mPressed) ||
            (mainUIScript.instance.stage == mainUIScript.UIState.endRanking && UIDraggableCameraScript.mPressed))
		{
			// Dragging past the end gives a y offset below -0.4; that asks for the current count
			// plus 20 and reruns getRankingList, and loadingRank blocks another request until that
			// run finishes.
			offset = UIDraggableCameraScript.CalculateConstrainOffset();
			if (offset.y < -0.4f && !loadingRank)
			{
				loadingRank = true;
				loadBar.SetActive(true);
				GameMainScript.main.rankingClientScript.GetRanking(rankingList.Count + 20);

				StartCoroutine(getRankingList());
			}
		}

		//sorting
		if (addRankDone && !sortRankDone)
		{
			for (int i = 0; i < rankingList.Count; i++)
			{
				// Rows are stacked 55 units apart from y = 125: row 0 at 125, row 1 at 70, row 4
				// at -95.
				rankingList[i].transform.localPosition = new Vector3(0, 125 - 55 * i, 0);
			}
			sortRankDone = true;
		}

		if(GameMainScript.main.firstTime && !initRankingDone)
		{
			initRanking();
			initRankingDone = true;
		}

		if (UserResponseReady && !saveScoreDone)
		{
			// Runs once, after a user reply; with no saved record nothing is uploaded but the step
			// still counts as done.
			if (PlayerPrefs.HasKey("greatestRecords"))
			{
				GameMainScript.main.rankingClientScript.SaveScore(GameMainScript.main.LoadPref("greatestRecords"));
				Debug.Log(GameMainScript.main.LoadPref("greatestRecords"));
			}
			saveScoreDone = true;
		}

		if(GameMainScript.main.rankingClientScript.userCallback.getResult() != string.Empty)
		{
			// Once set, this flag stays true for the life of the component; only Awake clears it.
			UserResponseReady = true;
		}
	}
	private void OnGUI()
	{
	}
}
