// Level 2 "game": a run. The main camera (orthographic size 8, so 45 pixels a unit) sits under a rig
// that iTween.ShakePosition shakes; the HUD lives under an NGUI-style root. Objects are created in the
// order their Start needs: the HUD (UIScript), the player, the background, then GameManageScript,
// whose Start uses UIScript._uiScript and playerScript._player.
//
// The world: cubes are 1x1, their centers on whole coordinates. The player (0.8x1) stands at a cube's
// y + 1, so playerScript.checkCube keeps the cubes under it solid. ObstructFrist is a floor of cubes
// from x -16 to 64 at y -4 with platforms above it; from x 65 GameManageScript adds an obstacle every
// `interval` (24) units, each laid out over the 24 units left of its root: platforms of cubes at
// heights -4..2 with gaps, gold, and monsters. Below everything lies the kill zone (top at y -11).
using System.Globalization;
using UnityEngine;

public static class GameLevel {
	const int Interval = 24;

	// Obstacles 0..9 are easy (first minute only: Random.Range(0,22)), 10..21 carry monsters (any
	// time), 22..25 are hard (after a minute: Random.Range(10, Obstruct.Length)). Tokens: "#x,y,n" n
	// cubes from (x,y) rightwards, "ox,y,n" n gold in a row, "^x,y,n" n gold along an arc, "Ax,y"
	// "Bx,y" "Cx,y" a monster centered at (x,y); x is relative to the root.
	static readonly string[] Layouts = {
		"#-23,-4,8 o-22,-3,6 ^-15,-2,4 #-11,-4,10 o-10,-3,8",
		"#-23,-3,7 o-22,-2,5 #-13,0,8 o-12,1,6 #-4,-3,4",
		"#-23,-4,6 ^-17,-2,3 #-14,-2,6 o-13,-1,4 #-7,0,7 o-6,1,5",
		"#-23,-2,10 o-22,-1,8 ^-13,0,4 #-9,-4,9 o-8,-3,7",
		"#-23,-4,6 #-16,1,7 o-15,2,5 #-7,-2,7 o-6,-1,5",
		"#-23,-4,9 o-22,-3,3 A-17,-3 #-11,-1,8 o-10,0,6",
		"#-23,-3,6 ^-17,-1,3 #-14,-3,6 o-13,-2,4 #-6,-1,6 o-5,0,4",
		"#-23,-4,5 #-16,-1,5 o-15,0,3 #-9,2,4 o-8,3,3 #-4,-3,4",
		"#-23,-2,8 o-22,-1,6 #-12,-4,11 o-11,-3,4 A-5,-3",
		"#-23,0,7 o-22,1,5 #-14,-3,6 o-13,-2,4 #-6,-1,6 o-5,0,4",
		"#-23,-4,8 B-17,-3 C-13,2 #-12,-1,8 o-11,0,6",
		"#-23,-3,7 o-22,-2,5 C-14,0 #-11,-3,10 A-5,-2",
		"#-23,-4,10 ^-22,-2,5 A-16,-3 #-10,0,9 o-9,1,4 B-3,1",
		"#-23,-2,6 #-15,1,6 o-14,2,4 C-9,3 #-8,-3,7 o-7,-2,5",
		"#-23,-4,6 #-15,-4,6 B-10,-3 #-7,0,6 o-6,1,4",
		"#-23,-1,8 o-22,0,3 A-18,0 #-12,-4,5 #-6,-2,5 C-4,1",
		"#-23,-3,5 C-16,-1 #-14,-3,5 o-13,-2,3 C-8,0 #-6,-1,5 o-5,0,4",
		"#-23,-4,9 B-16,-3 #-11,2,6 o-10,3,4 #-4,-2,3",
		"#-23,-2,7 o-22,-1,5 #-14,-2,7 A-9,-1 #-5,1,4",
		"#-23,-4,6 C-17,-1 #-15,0,6 o-14,1,4 #-7,-3,6 B-2,-2",
		"#-23,-3,8 A-20,-2 A-17,-2 #-12,-1,8 o-11,0,6",
		"#-23,-4,5 #-17,-1,5 C-15,2 #-10,-4,9 o-9,-3,4 B-3,-3",
		"#-23,-3,5 B-19,-2 #-15,1,4 C-13,3 #-9,-2,4 A-7,-1 #-3,2,2",
		"#-23,-4,4 C-18,-1 #-16,0,4 C-12,2 #-9,-3,4 C-5,0 #-4,1,3",
		"#-23,-1,6 A-20,0 B-18,0 ^-13,-2,4 #-14,-4,5 #-7,0,6 A-3,1",
		"#-23,-2,4 #-17,2,4 B-14,3 #-11,-3,4 C-9,0 #-5,0,4 A-3,1",
	};
	// The first stretch: a floor from -16 to 64 to run on, and platforms to swing to (the first run's
	// tutorial finger points at (12,7)).
	const string First = "#-16,-4,81 o-2,-3,10 #9,5,8 o10,6,6 o20,-3,10 #30,0,8 o31,1,6 o40,-3,10 #48,2,8 o49,3,6";

	static Sprite cubeArt, goldArt, art;

	public static void Build () {
		cubeArt = Make.BlankSprite (100, 100);
		goldArt = Make.BlankSprite (50, 50);
		art = Make.BlankSprite (64, 64);

		GameObject rig = Make.Obj ("CameraRig");
		Camera cam = Make.MainCamera ("MainCamera", rig.transform, 8);
		cam.gameObject.AddComponent<Rigidbody2D> ().isKinematic = true;

		Camera uiCam;
		Transform root = Make.UIRoot (out uiCam);
		Transform prefabs = Make.Holder ("Prefabs");

		// HUD (pixels): life, gold and distance digits, pause, the props buttons.
		UIScript hud = Make.Add<UIScript> ("HUD", root);
		Transform h = hud.transform;
		hud.life = Make.Slider ("LifeBar", h, -460, 320);
		hud.LifeCurrent = Make.Label ("LifeCurrent", h, -330, 320, "100");
		Make.Label ("LifeSlash", h, -300, 320, "/");
		hud.LifeTotal = Make.Label ("LifeTotal", h, -270, 320, "100");
		GameObject goldBar = Make.Widget ("GoldBar", h, -600, 260, "gold").gameObject;
		hud.gold = Digits ("Gold", h, -560, 260);
		hud.distance = Digits ("Distance", h, 380, 320);
		Make.Label ("DistanceUnit", h, 550, 320, "m");
		// Significant digits: 0 gold, 1 distance; leading zeros stay white.
		hud.fontColor = new Color32[] { new Color32 (255, 214, 0, 255), new Color32 (120, 230, 255, 255) };
		HudButton ("PauseBtn", h, 610, 320, "II", UIButtonScript.buttonType.Pause);
		GameObject pause = Make.Obj ("PauseMenu", h);
		Make.Widget ("Background", pause.transform, 0, 0, "pauseBackground");
		HudButton ("ContinueBtn", pause.transform, 0, 100, "Continue", UIButtonScript.buttonType.Continue);
		HudButton ("ResetBtn", pause.transform, 0, 0, "Restart", UIButtonScript.buttonType.Reset);
		HudButton ("ExitBtn", pause.transform, 0, -100, "Exit", UIButtonScript.buttonType.Exit);
		pause.SetActive (false);
		hud.pauseMenu = pause;
		hud.props_Btn_Spurt = PropsButton ("SpurtBtn", h, -520, -260, "Spurt", 3);
		hud.props_Btn_DeadSpurt = PropsButton ("DeadSpurtBtn", h, 0, 0, "Dead spurt", 4);
		hud.props_Btn_Substitute = PropsButton ("SubstituteBtn", h, 0, 0, "Substitute", 6);

		// The player, standing on ObstructFrist's floor.
		GameObject player = Make.Tagged (Make.Pic ("player", null, Make.BlankSprite (80, 100), -8, -3).gameObject, "Player", "Player");
		player.AddComponent<Rigidbody2D> ();
		player.AddComponent<BoxCollider2D> ().size = new Vector2 (0.8f, 1f);
		player.AddComponent<LineRenderer> ();
		player.AddComponent<Animator> ();
		playerScript ps = player.AddComponent<playerScript> ();
		ps.defaultSpeed = 15;
		Make.Obj ("groundCheck", player.transform, 0, -0.7f);
		ps.shieldEff = Effect ("shieldEff", player.transform);
		ps.shieldEff.AddComponent<Animator> ();
		ps.sprintEff = Effect ("sprintEff", player.transform);
		ps.magnetEff = Effect ("magnetEff", player.transform);
		ps.shield_Disposable = Effect ("shield_Disposable", null);
		ps.shield_Disposable.AddComponent<shield_disposableScript> ();
		ps.sprintEff2 = Make.Pic ("sprintEff2", prefabs, art).gameObject;
		ps.substituteObj = Make.Pic ("substitute", prefabs, art).gameObject;
		ps.playerDieEff = Make.Pic ("playerDieEff", prefabs, art).gameObject;
		ps.cobweb = Make.Pic ("cobweb", prefabs, art, 0, 0, -0.2f).gameObject;

		BuildBackground (cam, player, prefabs);

		// The back wall follows the camera's left edge; it starts on screen, where initGame measures it.
		GameObject backWall = Make.Pic ("backWall", null, art, 0, 0, -1).gameObject;
		GameObject bottom = Make.Obj ("bottom", null, 0, -12);
		bottom.AddComponent<BoxCollider2D> ().size = new Vector2 (100000, 2);
		bottom.AddComponent<bottomScript> ();

		// Pickups and effects.
		GameObject gold = Gold (prefabs, 0, 0);
		string[] propsNames = { "Props_Magnet", "Props_Milk", "Props_Shield", "Props_Spurt" };
		GameObject[] props = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			props[i] = Make.Tagged (Make.Pic (propsNames[i], prefabs, art).gameObject, "Props", "Props");
			props[i].AddComponent<Animator> ();
			BoxCollider2D c = props[i].AddComponent<BoxCollider2D> ();
			c.size = new Vector2 (0.8f, 0.8f);
			c.isTrigger = true;
			props[i].AddComponent<PropsScript> ().type = i;
		}
		GameObject smoke = Make.Pic ("smoke", prefabs, art).gameObject;
		iTweenAlpha fade = smoke.AddComponent<iTweenAlpha> ();
		fade.FROM = 1;
		fade.TO = 0;
		fade.time = 1;
		fade.easeType = iTween.EaseType.linear;

		GameObject meteorolite = Make.Obj ("meteorolite", prefabs);
		meteoroliteScript ms = meteorolite.AddComponent<meteoroliteScript> ();
		CircleCollider2D mc = meteorolite.AddComponent<CircleCollider2D> ();
		mc.radius = 0.8f;
		mc.isTrigger = true;
		meteorolite.AddComponent<Rigidbody2D> ().isKinematic = true;
		ms.warning = Make.Pic ("warning", meteorolite.transform, art, 0, -1.5f).gameObject;
		ms.warningLine = Make.Pic ("warningLine", meteorolite.transform, art).gameObject;
		ms.meteorolite = Make.Pic ("meteorolite", meteorolite.transform, art).gameObject;
		ms.meteorolite.SetActive (false);
		ms.damage = 25;

		GameObject[] obstruct = new GameObject[Layouts.Length];
		for (int i = 0; i < Layouts.Length; i++)
			obstruct[i] = Obstacle ("Obstruct" + i, prefabs, Layouts[i], false);

		GameObject manage = Make.Obj ("GameManage");
		manage.AddComponent<CameraFade> ();
		GameManageScript gm = manage.AddComponent<GameManageScript> ();
		gm.mainCamera = cam;
		gm.UICamera = uiCam;
		gm.Obstruct = obstruct;
		gm.ObstructFrist = Obstacle ("ObstructFrist", prefabs, First, true);
		gm.player = player;
		gm.backWall = backWall;
		gm.meteorolite = meteorolite;
		gm.goldBar = goldBar;
		gm.goldInstance = gold;
		gm.Props = props;
		gm.smoke = smoke;
		gm.camSpeed = 6;
		gm.camMaxSpeed = 12;
		gm.interval = Interval;
		gm.goldSound = Make.Clip ("gold");
	}

	static UILabel[] Digits (string name, Transform parent, float x, float y) {
		UILabel[] digits = new UILabel[6];
		for (int i = 0; i < 6; i++)
			digits[i] = Make.Label (name + i, parent, x + 28 * i, y, "0");
		return digits;
	}

	// HUD buttons carry the "button" tag that playerScript checks before shooting the rope.
	static void HudButton (string name, Transform parent, float x, float y, string caption, UIButtonScript.buttonType type) {
		Make.Tagged (Make.Button (name, parent, x, y, caption), "button").AddComponent<UIButtonScript> ().type = type;
	}

	static GameObject PropsButton (string name, Transform parent, float x, float y, string caption, int type) {
		GameObject go = Make.Tagged (Make.Button (name, parent, x, y, caption), "button");
		PropsBtnScript p = go.AddComponent<PropsBtnScript> ();
		p.type = type;
		p.slider = Make.Slider ("Slider", go.transform, 0, -70);
		go.SetActive (false);
		return go;
	}

	static GameObject Effect (string name, Transform parent) {
		GameObject go = Make.Pic (name, parent, art).gameObject;
		go.SetActive (false);
		return go;
	}

	static GameObject Obstacle (string name, Transform parent, string layout, bool first) {
		GameObject ob = Make.Obj (name, parent);
		ob.AddComponent<destroyObstruct> ().isFrist = first;
		Transform t = ob.transform;
		foreach (string token in layout.Split (' ')) {
			string[] v = token.Substring (1).Split (',');
			int x = int.Parse (v[0], CultureInfo.InvariantCulture);
			int y = int.Parse (v[1], CultureInfo.InvariantCulture);
			int n = v.Length > 2 ? int.Parse (v[2], CultureInfo.InvariantCulture) : 1;
			for (int i = 0; i < n; i++) {
				switch (token[0]) {
				case '#': Cube (t, x + i, y); break;
				case 'o': Gold (t, x + i, y); break;
				case '^': Gold (t, x + i, y + 1.5f * Mathf.Sin (Mathf.PI * (i + 1) / (n + 1))); break;
				case 'A': MonsterA (t, x, y); break;
				case 'B': MonsterB (t, x, y); break;
				case 'C': MonsterC (t, x, y); break;
				}
			}
		}
		return ob;
	}

	static void Cube (Transform parent, float x, float y) {
		GameObject c = Make.Tagged (Make.Pic ("cube", parent, cubeArt, x, y).gameObject, "cube", "cube");
		c.AddComponent<BoxCollider2D> ().size = Vector2.one;
	}

	static GameObject Gold (Transform parent, float x, float y) {
		GameObject g = Make.Tagged (Make.Pic ("gold", parent, goldArt, x, y).gameObject, "gold", "gold");
		CircleCollider2D c = g.AddComponent<CircleCollider2D> ();
		c.radius = 0.3f;
		c.isTrigger = true;
		g.AddComponent<goldScript> ();
		return g;
	}

	static GameObject Monster (string name, Transform parent, float x, float y) {
		GameObject m = Make.Tagged (Make.Pic (name, parent, art, x, y).gameObject, "monster");
		m.AddComponent<Animator> ();
		return m;
	}

	static BoxCollider2D Trigger (GameObject go) {
		BoxCollider2D c = go.AddComponent<BoxCollider2D> ();
		c.size = new Vector2 (0.9f, 0.9f);
		c.isTrigger = true;
		return c;
	}

	// A walker: the animated body is the parent, the script and its hit box a child.
	static void MonsterA (Transform parent, float x, float y) {
		GameObject body = Make.Obj ("hitBox", Monster ("monsterA", parent, x, y).transform);
		Trigger (body);
		body.AddComponent<monsterAScript> ().damage = 20;
	}

	// A shooter: its ray reaches 4.5 units to its left.
	static void MonsterB (Transform parent, float x, float y) {
		GameObject m = Monster ("monsterB", parent, x, y);
		m.AddComponent<LineRenderer> ();
		Trigger (m);
		monsterBScript b = m.AddComponent<monsterBScript> ();
		b.damage = 20;
		b.rayDamage = 10;
		b.effReady = Make.Pic ("effReady", m.transform, art, -0.75f, 0.35f).gameObject;
	}

	// Thorns: wakes when the player enters its circle, strikes half a second later.
	static void MonsterC (Transform parent, float x, float y) {
		GameObject m = Monster ("monsterC", parent, x, y);
		CircleCollider2D c = m.AddComponent<CircleCollider2D> ();
		c.radius = 1.2f;
		c.isTrigger = true;
		m.AddComponent<monsterCScript> ().thornsDamage = 25;
	}

	// Day, evening and night: the sky, sun and moon, and parallax trees, mountains, clouds and stars.
	static void BuildBackground (Camera cam, GameObject player, Transform prefabs) {
		bgStageScript bg = Make.Add<bgStageScript> ("bgStage");
		Transform b = bg.transform;
		bg.mainCamera = cam;
		bg.bgCamera = Make.Cam ("bgCamera", b, 8, 0, 0, -10, -3);
		bg.bgCamera1 = Make.Cam ("bgCamera1", b, 8, 0, 0, -10, -4);
		bg.bgCamera2 = Make.Cam ("bgCamera2", b, 8, 0, 0, -10, -2);
		bg.player = player;
		bg.skyColor = Colors (110, 200, 255, 250, 150, 90, 20, 30, 70);
		bg.skyColor_b = Colors (200, 240, 255, 255, 210, 140, 45, 55, 105);
		bg.sunColor = Colors (255, 245, 160, 255, 130, 60, 255, 130, 60);
		bg.tree1Color = Colors (157, 78, 111, 130, 62, 90, 58, 40, 70);
		bg.tree2Color = Colors (138, 191, 67, 160, 150, 70, 40, 80, 70);
		bg.tree3Color = Colors (164, 222, 87, 190, 170, 80, 50, 100, 80);
		bg.mountain1_1Color = Colors (96, 170, 120, 170, 120, 90, 40, 60, 80);
		bg.mountain1_2Color = Colors (120, 190, 140, 200, 140, 100, 50, 70, 95);
		bg.mountain1_3Color = Colors (150, 210, 160, 220, 170, 120, 60, 80, 110);
		bg.mountain2_1Color = Colors (120, 160, 200, 180, 120, 130, 35, 45, 80);
		bg.mountain2_2Color = Colors (150, 185, 220, 200, 145, 145, 45, 55, 95);
		bg.mountain2_3Color = Colors (180, 210, 235, 220, 170, 160, 55, 65, 110);
		bg.cloudColor = Colors (255, 255, 255, 255, 205, 170, 90, 100, 140);
		bg.cloudColor1 = Colors (225, 238, 255, 250, 180, 150, 70, 80, 120);
		// Seconds of day, evening and night; the sun rises, culminates and sets over day and evening.
		bg.time_For_Change = new float[] { 60, 30, 60 };
		bg.sunStageTimer = new float[] { 30, 30, 30 };
		bg.ChangeTimerDefault = 3;
		bg.sunPos = new Vector3[] { new Vector3 (-12, -2, 20), new Vector3 (0, 9, 20), new Vector3 (12, 2, 20), new Vector3 (14, -6, 20) };
		bg.moonPos = new Vector3[] { new Vector3 (-12, 2, 20), new Vector3 (12, 9, 20) };

		// The sky moves up and down with bgCamera1, which follows the main camera's height.
		bg.sky = Make.Pic ("sky", bg.bgCamera1.transform, art, 0, 4, 40).gameObject;
		bg.sky.GetComponent<SpriteRenderer> ().color = bg.skyColor[0];
		bg.sky_b = Make.Pic ("sky_b", bg.bgCamera1.transform, art, 0, -4, 40).gameObject;
		bg.sky_b.GetComponent<SpriteRenderer> ().color = bg.skyColor_b[0];
		bg.sun = Make.Pic ("sun", b, art, -12, -2, 20).gameObject;
		bg.sun.GetComponent<SpriteRenderer> ().color = bg.sunColor[0];
		bg.moon = Make.Pic ("moon", b, art, -12, 2, 20).gameObject;
		bg.moon.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);

		// element: 0 tree, 1 far mountains (2_4 lights up at night), 2 near mountains, 3 cloud, 4 star.
		GameObject tree = Make.Obj ("tree", prefabs);
		Transform treeTest = Make.Obj ("TreeTest", tree.transform).transform;
		for (int i = 1; i <= 3; i++)
			Make.Pic (i.ToString (), treeTest, art, 0, i - 1);
		GameObject mountain2 = Make.Obj ("mountain2", prefabs);
		Color32[][] m2 = { bg.mountain2_1Color, bg.mountain2_2Color, bg.mountain2_3Color };
		for (int i = 1; i <= 4; i++)
			Make.Pic ("Mountain2_" + i, mountain2.transform, art, 0, 0, -0.1f * i).color = i < 4 ? (Color)m2[i - 1][0] : new Color (1, 1, 1, 0);
		GameObject mountain1 = Make.Obj ("mountain1", prefabs);
		Color32[][] m1 = { bg.mountain1_1Color, bg.mountain1_2Color, bg.mountain1_3Color };
		for (int i = 1; i <= 3; i++)
			Make.Pic ("Mountain1_" + i, mountain1.transform, art, 0, 0, -0.1f * i).color = m1[i - 1][0];
		SpriteRenderer cloud = Make.Pic ("cloud", prefabs, art);
		cloud.color = bg.cloudColor[0];
		Make.Pic ("cloud2", cloud.transform, art, 0.3f, -0.2f, -0.01f).color = bg.cloudColor1[0];
		SpriteRenderer star = Make.Pic ("star", prefabs, art);
		star.color = new Color (1, 1, 1, 0);
		bg.element = new GameObject[] { tree, mountain2, mountain1, cloud.gameObject, star.gameObject };
	}

	static Color32[] Colors (params byte[] rgb) {
		Color32[] colors = new Color32[rgb.Length / 3];
		for (int i = 0; i < colors.Length; i++)
			colors[i] = new Color32 (rgb[3 * i], rgb[3 * i + 1], rgb[3 * i + 2], 255);
		return colors;
	}
}
