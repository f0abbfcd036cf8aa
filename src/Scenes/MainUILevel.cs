// Level 1 "mainUI": the main menu. Every panel, label, slider, input and button that mainUIScript and
// the menu scripts use, under an NGUI-style root (local units are pixels, the screen spans x -640..640
// and y -360..360). Panels start where the scripts tween them from: StoreUI at (-1200,-10), RankingUI
// at (0,700), the scaled panels at scale 0. The EndBoard is created before MainUI so that its Start runs
// before mainUIScript.Start starts its count.
using UnityEngine;
using Type = MainUIBottonScript.MainUIBottonType;

public static class MainUILevel {
	/// <summary>
	/// Builds bottom-up: each panel's children are made first, then the panel's script gets its
	/// fields, and mainUIScript, created last, receives references to every panel.
	/// </summary>
	public static void Build () {
		// The world camera, size 8, is where the EndingAnimation gold rain falls; every menu
		// widget below is drawn through the UI camera that UIRoot returns.
		Make.MainCamera ("MainCamera", null, 8);
		Camera uiCam;
		Transform root = Make.UIRoot (out uiCam);
		// This UICamera component is handed to both EndBoard and MissionBoard further down.
		UICamera uiCamera = uiCam.GetComponent<UICamera> ();
		// Objects under Prefabs serve as templates that scripts receive as fields: the rank row,
		// the rain gold and the reward effect.
		Transform prefabs = Make.Holder ("Prefabs");

		// Always shown: gold and the best record.
		Transform top = Make.Obj ("TopBar", root).transform;
		Make.Widget ("GoldIcon", top, -600, 320, "gold");
		UILabel gold = Make.Label ("Gold", top, -520, 320, "0");
		Make.Label ("BestCaption", top, -600, 270, "Best");
		UILabel best = Make.Label ("BestRecord", top, -520, 270, "0");

		// Hidden while the end board shows.
		GameObject fix = Make.Obj ("FixButton", root);
		// Kept so mainUIScript can point the first tutorial at it; the second tutorial points at
		// the Play button below.
		GameObject skillBtn = MainButton ("Skill", fix.transform, -580, -300, "Skill", Type.Skill);
		MainButton ("Ranking", fix.transform, -460, -300, "Ranking", Type.Ranking);
		MainButton ("Options", fix.transform, -340, -300, "Options", Type.Options);

		// The main state's button (mainUIScript.startBtn and MainBtn): Play opens the store.
		GameObject startBtn = Make.Obj ("MainButtons", root, 600, 0);
		GameObject storeBtn = MainButton ("Store", startBtn.transform, 0, -120, "Play", Type.Store);

		// Shown with the store (mainUIScript.playBtn and StoreBtn): Go starts a run.
		GameObject playBtn = Make.Obj ("PlayButtons", root, 600, 0);
		GameObject go = MainButton ("Go", playBtn.transform, 420, -250, "Go", Type.Go);
		// Go carries two click scripts: MainUIBottonScript with Type.Go, and UIButtonScript set to
		// Reset, the type the game level's pause-menu Restart button also uses.
		go.AddComponent<UIButtonScript> ().type = UIButtonScript.buttonType.Reset;

		// Store: 0 spurt, 1 shield, 2 substitute, 3 dead spurt.
		GameObject store = Make.Obj ("StoreUI", root, -1200, -10);
		UIstoreScript storeScript = store.AddComponent<UIstoreScript> ();
		string[] items = { "Spurt", "Shield", "Substitute", "DeadSpurt" };
		string[] prices = { "300", "600", "800", "500" };
		storeScript.itemNumber = new UILabel[4];
		// Index i ties the icon and caption names, the price caption, UIStoreButtonScript.type and
		// the itemNumber slot together. Columns sit at x -300 + 200i, so i = 2 gives x 100, with
		// its count label at 160, 60 to the right of the icon and 50 above it.
		for (int i = 0; i < 4; i++) {
			Make.Widget (items[i] + "Icon", store.transform, -300 + 200 * i, 40, items[i]);
			// The prices exist here only as button captions.
			Make.Button ("Buy" + items[i], store.transform, -300 + 200 * i, -60, prices[i], true).AddComponent<UIStoreButtonScript> ().type = i;
			storeScript.itemNumber[i] = Make.Label (items[i] + "Count", store.transform, -240 + 200 * i, 90, "0");
		}
		MainButton ("StoreBack", store.transform, -420, 250, "Back", Type.StoreBack);

		// Skills: life, speed, distance.
		GameObject skill = Make.Obj ("SkillUI", root);
		Make.Scale (skill, 0);
		UIRoleScript role = skill.AddComponent<UIRoleScript> ();
		string[] skills = { "Life", "Speed", "Distance" };
		UILabel[] lv = new UILabel[3], cost = new UILabel[3];
		UISlider[] slider = new UISlider[3];
		// Rows step down 150 pixels from y 150, so life, speed and distance sit at 150, 0 and
		// -150; levelUpScript.type takes the same index.
		for (int i = 0; i < 3; i++) {
			float y = 150 - 150 * i;
			Make.Label (skills[i] + "Caption", skill.transform, -400, y, skills[i]);
			lv[i] = Make.Label (skills[i] + "LV", skill.transform, -250, y, "1");
			slider[i] = Make.Slider (skills[i] + "Slider", skill.transform, 0, y);
			cost[i] = Make.Label (skills[i] + "Cost", skill.transform, 250, y, "0");
			Make.Button ("LevelUp" + skills[i], skill.transform, 400, y, "+", true).AddComponent<levelUpScript> ().type = i;
		}
		// The arrays are unpacked into named fields in skills order: 0 life, 1 speed, 2 distance.
		role.lifeLV = lv[0]; role.speedLV = lv[1]; role.DistanceLV = lv[2];
		role.needGoldLife = cost[0]; role.needGoldSpeed = cost[1]; role.needGoldDistance = cost[2];
		role.sliderLife = slider[0]; role.sliderSpeed = slider[1]; role.sliderDistance = slider[2];
		GameObject roleMenu = Make.Widget ("RoleMenu", skill.transform, 0, 0, "role").gameObject;
		roleMenu.SetActive (false);
		// RoleMenu starts hidden, and the RoleBtn script is the only script given a reference to
		// it.
		Make.Button ("RoleBtn", skill.transform, 400, 300, "Role", false).AddComponent<mainUibuttonRoleAndBackScript> ().roleMenu = roleMenu;
		MainButton ("SkillBack", skill.transform, -420, 300, "Back", Type.SkillBack);

		// Options: music and sound switches, the name shown on the leaderboard.
		GameObject options = Make.Obj ("OptionsUI", root);
		Make.Scale (options, 0);
		string[] switches = { "Music", "Sound" };
		// Rows at y 120 and 0; type 0 is the music switch and 1 the sound switch, and botton is
		// the label inside the button, starting as On.
		for (int i = 0; i < 2; i++) {
			Make.Label (switches[i] + "Caption", options.transform, -100, 120 - 120 * i, switches[i]);
			GameObject b = Make.Button (switches[i], options.transform, 100, 120 - 120 * i, null);
			UIOptionsButtonScript sw = b.AddComponent<UIOptionsButtonScript> ();
			sw.type = i;
			sw.botton = Make.Label ("Label", b.transform, 0, 0, "On");
		}
		Make.Label ("NameCaption", options.transform, -100, -120, "Name");
		// This name field also goes to UIRankingScript.userName, while the SetName dialog's
		// separate field goes to mainUIScript.
		UILabel optionsName = Make.Input ("OptionsName", options.transform, 100, -120, "Player");
		MainButton ("OptionsBack", options.transform, -420, 250, "Back", Type.OptionsBack);

		// Ranking: the list under RankList, seen by a draggable camera; my ranking below it.
		GameObject ranking = Make.Obj ("RankingUI", root, 0, 700);
		UIRankingScript rank = ranking.AddComponent<UIRankingScript> ();
		rank.userName = optionsName;
		rank.stringName = new string[] { "rank_1", "rank_2", "rank_3" };
		GameObject list = Make.Obj ("RankList", ranking.transform, 0, 40);
		rank.offsetObj = list;
		// Orthographic size is half the view height in world units; the UI root scales pixels by
		// 2/Screen.height, so 150 * 2/Screen.height shows 150 pixels above and below y 40, a
		// 300-pixel window over RankList. With a 720-pixel screen the size is 300/720, about
		// 0.417.
		Camera rankCam = Make.Cam ("RankCamera", ranking.transform, 150 * 2f / Screen.height, 0, 40, 0, 2);
		UIDraggableCamera drag = rankCam.gameObject.AddComponent<UIDraggableCamera> ();
		// Dragging takes its bounds from RankList, the row parent that UIRankingScript also gets
		// as offsetObj.
		drag.rootForBounds = list.transform;
		rank.UIDraggableCameraScript = drag;
		// The player's own row is built like a list row but hangs off RankingUI at y -230, below
		// the camera window, which ends at y -110.
		rank.myRanking = RankItem ("MyRanking", ranking.transform);
		rank.myRanking.transform.localPosition = new Vector3 (0, -230, 0);
		rank.loadBar = Make.Widget ("LoadBar", ranking.transform, 0, -180, "loading").gameObject;
		rank.loadBar.SetActive (false);
		// Instantiated at the root, then parented to RankList: its scale matches the UI root's.
		rank.rankItem = RankItem ("RankItem", prefabs).gameObject;
		// On a 720-pixel screen this is 1/360, about 0.0028.
		rank.rankItem.transform.localScale = Vector3.one * (2f / Screen.height);
		MainButton ("RankingBack", ranking.transform, -560, 300, "Back", Type.RankingBack);

		// The first start's name dialog.
		GameObject setName = Make.Obj ("SetName", root);
		Make.Scale (setName, 0);
		Make.Label ("Title", setName.transform, 0, 120, "Your name");
		UILabel userName = Make.Input ("NameInput", setName.transform, 0, 0, "Player");
		MainButton ("SetNameBack", setName.transform, 0, -120, "OK", Type.SetNameBack);

		// End of a run.
		GameObject endBg = Make.Widget ("EndBackGround", root, 0, 0, "endBackground").gameObject;
		// The dim background starts hidden; mainUIScript receives it and the board as
		// EndBackGround and EndBoard.
		endBg.SetActive (false);
		GameObject end = Make.Obj ("EndBoard", root);
		Make.Scale (end, 0);
		UIEndboardScript endScript = end.AddComponent<UIEndboardScript> ();
		Make.Label ("DistanceCaption", end.transform, 100, 80, "Distance");
		endScript.Distance = Make.Label ("EndDistance", end.transform, 300, 80, "0");
		// Units sit just right of their numbers: the metre label 85 pixels after EndDistance, the
		// coin icon 95 after EndGold.
		endScript.EndMenuUnit_metre = Make.Label ("MetreUnit", end.transform, 385, 80, "m").gameObject;
		Make.Label ("GoldCaption", end.transform, 100, -20, "Gold");
		endScript.CurrentGold = Make.Label ("EndGold", end.transform, 300, -20, "0");
		endScript.EndMenuUnit_coin = Make.Widget ("CoinUnit", end.transform, 395, -20, "gold").gameObject;
		endScript.best = Make.Widget ("NewBest", end.transform, 150, 180, "best").gameObject;
		endScript.best.SetActive (false);
		endScript.uiCamera = uiCamera;
		endScript.score = Make.Clip ("scoreCount");
		MainButton ("Restart", end.transform, -200, -200, "Restart", Type.Restart);
		MainButton ("MainMenu", end.transform, 0, -200, "Menu", Type.MainMenu);
		MainButton ("EndRanking", end.transform, 200, -200, "Ranking", Type.EndRanking);
		// Gold raining in the world seen by the main camera.
		GameObject rain = Make.Obj ("EndingAnimation");
		// The rain object starts inactive; its gold template has a 3D Rigidbody, which uses 3D
		// physics and its default gravity, unlike the game level's 2D bodies.
		rain.SetActive (false);
		endScript.endingAnimation = rain.AddComponent<EndingAnimationScript> ();
		GameObject rainGold = Make.Pic ("gold", prefabs, Make.BlankSprite (50, 50)).gameObject;
		rainGold.AddComponent<Rigidbody> ();
		endScript.endingAnimation.gold = rainGold;

		// Daily reward: shown by MissionScript, stays active at scale 0 so that its Awake runs.
		GameObject board = Make.Obj ("MissionBoard", root);
		Make.Scale (board, 0);
		UIMissionBordScript mission = board.AddComponent<UIMissionBordScript> ();
		string[] rewards = { "500", "700", "1000", "1500" };
		mission.missionReward = new GameObject[4];
		// Day columns at x -240 + 160i give -240, -80, 80 and 240; each reward amount is a label
		// 60 pixels above its rewardDone marker, and missionReward[i] is day i + 1.
		for (int i = 0; i < 4; i++) {
			Make.Label ("Day" + (i + 1), board.transform, -240 + 160 * i, 80, rewards[i]);
			mission.missionReward[i] = Make.Widget ("Reward" + (i + 1), board.transform, -240 + 160 * i, 20, "rewardDone").gameObject;
		}
		// MissionBtn's script gets no fields here.
		Make.Button ("MissionBtn", board.transform, 0, -150, "Get", false).AddComponent<UIMissionBtnScript> ();
		mission.load = Make.Widget ("MissionLoad", board.transform, 0, -60, "loading").gameObject;
		mission.load.SetActive (false);
		mission.uicamera = uiCamera;
		mission.eff = Make.Pic ("rewardEff", prefabs, Make.BlankSprite (128, 128)).gameObject;

		GameObject tip = Make.Obj ("TipBoard", root);
		tip.SetActive (false);
		TipBoardScript tipScript = tip.AddComponent<TipBoardScript> ();
		// Item and Props share one spot at (-60, 20); spriteName lists gold first, then the four
		// prop sprites.
		tipScript.item = Make.Widget ("Item", tip.transform, -60, 20, "gold");
		tipScript.props = Make.Widget ("Props", tip.transform, -60, 20, "spurt");
		tipScript.count = Make.Label ("Count", tip.transform, 60, 20, "");
		tipScript.spriteName = new string[] { "gold", "spurt", "shield", "substitute", "deadSpurt" };
		// The OK button's MsgBoard is the board it sits on; TipBoardFail below repeats this
		// pattern.
		Make.Button ("TipBoardBtn", tip.transform, 0, -120, "OK", false).AddComponent<TipBoardBtnScript> ().MsgBoard = tip;
		mission.tipBoard = tip;

		GameObject fail = Make.Obj ("TipBoardFail", root);
		fail.SetActive (false);
		Make.Label ("Text", fail.transform, 0, 40, "No connection, try again later");
		Make.Button ("TipBoardFailBtn", fail.transform, 0, -120, "OK", false).AddComponent<TipBoardBtnScript> ().MsgBoard = fail;
		// Both tip boards start inactive; the mission board holds them as tipBoard and
		// tipBoardFail.
		mission.tipBoardFail = fail;

		GameObject tutorialBack = Make.Widget ("Tutorial_back", root, 0, 0, "tutorialBack").gameObject;
		tutorialBack.SetActive (false);

		// Created last, after EndBoard; CameraFade is added before mainUIScript on the same
		// object.
		GameObject mainUI = Make.Obj ("MainUI");
		mainUI.AddComponent<CameraFade> ();
		mainUIScript ui = mainUI.AddComponent<mainUIScript> ();
		ui.gold = gold;
		ui.greatestRecords = best;
		ui.StoreUI = store;
		ui.StoreBtn = playBtn;
		ui.MainBtn = startBtn;
		ui.SkillUI = skill;
		ui.OptionsUI = options;
		ui.RankingUI = ranking;
		ui.SetName = setName;
		ui.EndBoard = end;
		ui.EndBackGround = endBg;
		ui.FixButton = fix;
		// This is the SetName dialog's field, not the Options one given to the ranking panel.
		ui.userName = userName;
		ui.tutorial_1_Target = skillBtn.transform;
		ui.tutorial_2_Target = storeBtn.transform;
		ui.uicam = uiCam;
		// Each button group is assigned twice: startBtn as MainBtn and startBtn, playBtn as
		// StoreBtn and playBtn.
		ui.startBtn = startBtn;
		ui.playBtn = playBtn;
		ui.Tutorial_back = tutorialBack;
	}

	/// <summary>
	/// Every main-menu button is made with Make.Button's last argument true, then gets
	/// MainUIBottonScript; the GameObject is returned so callers can add more, as Go does.
	/// </summary>
	static GameObject MainButton (string name, Transform parent, float x, float y, string caption, Type type) {
		GameObject go = Make.Button (name, parent, x, y, caption, true);
		go.AddComponent<MainUIBottonScript> ().btnType = type;
		return go;
	}

	// A ranking row: rank, name and score, and the board and icon that mark the first three.
	static UIRankItem RankItem (string name, Transform parent) {
		// Board and icon start hidden; the icon sits at x -250, the same spot as the rank label,
		// and all three labels start empty.
		GameObject go = Make.Obj (name, parent);
		UIRankItem item = go.AddComponent<UIRankItem> ();
		item.board = Make.Widget ("Board", go.transform, 0, 0, "rankBoard").gameObject;
		item.board.SetActive (false);
		item.icon = Make.Widget ("Icon", go.transform, -250, 0, "rankIcon").gameObject;
		item.icon.SetActive (false);
		item.ranking = Make.Label ("Rank", go.transform, -250, 0, "");
		item.name = Make.Label ("Name", go.transform, -50, 0, "");
		item.score = Make.Label ("Score", go.transform, 200, 0, "");
		return item;
	}
}
