// Stand-in for the Game Center leaderboard plug-in, a sign-in service: authenticateLocalPlayer
// signs the local player in, a score reported while signed in is kept for its board for the run
// (the best one), and showing the boards or the achievements prints them.
using System;
using System.Collections.Generic;
using System.Linq;

public static class GameCenterBinding {
	static bool signedIn;
	static Dictionary<string, long> scores = new Dictionary<string, long>();
	
	public static void authenticateLocalPlayer () {
		signedIn = true;
		Console.WriteLine("leaderboards: local player signed in");
	}
	
	public static void reportScore (long score, string leaderboardId) {
		if(!signedIn) {
			Console.WriteLine("leaderboards: not signed in");
		} else if(!scores.ContainsKey(leaderboardId) || scores[leaderboardId] < score) {
			scores[leaderboardId] = score;
		}
	}
	
	public static void showLeaderboards () {
		Console.WriteLine("leaderboards:" + string.Concat(scores.Select(s => " [" + s.Key + " " + s.Value + "]")));
	}
	
	public static void showAchievements () {
		Console.WriteLine("achievements shown");
	}
}
