// Level 0 "splash": the splash camera with SplashScreen, then the objects that live on across levels,
// in the order their Awake and Start need: RankingClient (its Start builds the services), the
// GameMainScript object (Awake finds RankingClient; Start activates mission), and mission, inactive.
using UnityEngine;

public static class SplashLevel {
	public static void Build () {
		Camera cam = Make.MainCamera ("SplashCamera", null, 5);
		cam.gameObject.AddComponent<GUILayer> ();
		cam.gameObject.AddComponent<SplashScreen> ().splashLogo = new Texture2D (512, 256);

		Make.Add<RankingClientScript> ("RankingClient");

		GameMainScript main = Make.Add<GameMainScript> ("GameMain");
		// sound: 0 button, 1 back, 2 buy, 3 level up, 4 end board, 6 count done.
		main.sound = Make.Clips ("button", "back", "buy", "levelUp", "endBoard", "whoosh", "countDone");
		// sound_Game: 0 rope, 1 hit, 2 prop, 3 spurt, 4 ray, 5 meteorite falls, 6 monster cleared,
		// 7 death, 8 reward, 9 thorns, 10 meteorite warning.
		main.sound_Game = Make.Clips ("rope", "hit", "prop", "spurt", "ray", "meteoriteFall", "monsterCleared",
			"death", "reward", "thorns", "meteoriteWarning");
		main.vo = Make.Clips ("music");
		// Kept with GameMain, since the finger is instantiated in later levels.
		Transform prefabs = Make.Holder ("Prefabs", main.transform);
		main.finger = Make.Pic ("finger", prefabs, Make.BlankSprite (64, 64)).gameObject;
		main.chartBoost = Make.Obj ("Chartboost", main.transform);

		GameObject mission = Make.Obj ("mission");
		mission.SetActive (false);
		mission.AddComponent<MissionScript> ();
		main.mission = mission;
	}
}
