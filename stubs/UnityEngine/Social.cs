// Stand-in for UnityEngine.Social (not the real Unity social API): nobody signs in; what the game asks is recorded in Host.SocialRequests.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine {
	public static class Social {
		class LocalUser : ILocalUser {
			public bool authenticated => false;
			public void Authenticate(Action<bool> callback) {
				Host.SocialRequests.Add("Authenticate");
				callback?.Invoke(false);
			}
		}
		static readonly LocalUser user = new LocalUser();

		public static ILocalUser localUser => user;
		public static void ShowLeaderboardUI() => Host.SocialRequests.Add("ShowLeaderboardUI");
		public static void ShowAchievementsUI() => Host.SocialRequests.Add("ShowAchievementsUI");
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Host.SocialRequests.Add("ReportProgress " + achievementID + " " + progress);
			callback?.Invoke(false);
		}
	}
}
