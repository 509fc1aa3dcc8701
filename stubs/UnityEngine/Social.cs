// Stand-in for UnityEngine.Social (not the real Unity social API): nobody signs in; what the game asks is recorded in Host.SocialRequests.
using System;

namespace UnityEngine {
	public static class Social {
		public static void ShowLeaderboardUI() => Host.SocialRequests.Add("ShowLeaderboardUI");
		public static void ShowAchievementsUI() => Host.SocialRequests.Add("ShowAchievementsUI");
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Host.SocialRequests.Add("ReportProgress " + achievementID + " " + progress);
			callback?.Invoke(false);
		}
	}
}
