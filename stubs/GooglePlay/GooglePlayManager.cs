// Stand-in for the Google Play Games achievements: records unlocked ids and prints.
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayManager : SA_Singleton<GooglePlayManager> {
	public static List<string> unlocked = new List<string>();

	public void ShowAchievementsUI() { Engine.Print("google play: achievements"); }

	public void UnlockAchievementById(string achievementId) {
		unlocked.Add(achievementId);
		Engine.Print("google play: achievement unlocked " + achievementId);
	}
}
