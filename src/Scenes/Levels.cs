// The project's tag and layer settings and its levels: the build order, then the levels opened by name
// only (as a designer opens a scene in the editor). The player calls Register once.
using UnityEngine;

public static class Levels {
	public static void Register () {
		Engine.DefineTags ("Untagged", "MainCamera", "Player", "cube", "gold", "monster", "Props", "button");
		Engine.DefineLayer (0, "Default");
		Engine.DefineLayer (8, "Player");
		Engine.DefineLayer (9, "cube");
		Engine.DefineLayer (10, "gold");
		Engine.DefineLayer (11, "Props");
		Engine.DefineLayer (17, "gold_attract");

		Engine.AddLevel ("splash", SplashLevel.Build);
		Engine.AddLevel ("mainUI", MainUILevel.Build);
		Engine.AddLevel ("game", GameLevel.Build);
		Engine.AddLevel ("loading", LoadingLevel.Build);
		Engine.AddLevel ("leaderboard", LeaderboardLevel.Build, false);
		Engine.AddLevel ("mapEditor", MapEditorLevel.Build, false);
	}
}
