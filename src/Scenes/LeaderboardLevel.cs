// "leaderboard" (not in the build): the Leaderboard test panel alone.
using UnityEngine;

public static class LeaderboardLevel {
	public static void Build () {
		Make.MainCamera ("MainCamera", null, 5);
		Make.Add<Leaderboard> ("Leaderboard");
	}
}
