// Stand-in for the leaderboard service: records which board shows and hands a picked level's
// leaderboard id to LookAtLevel.LevelListener.
using UnityEngine;

public static class Leaderboard {
	public static string showing;

	public static void Show (string leaderboardId) {
		showing = leaderboardId;
		Debug.Log("leaderboard: " + leaderboardId);
	}

	public static void Pick (string leaderboardId) {
		LookAtLevel.LevelListener(leaderboardId);
	}
}
