using UnityEngine;

public class GameServiceManager {

	static GameServiceManager instance;

	public static GameServiceManager Instance() {
		if (instance == null) {
			instance = new GameServiceManager();
		}
		return instance;
	}

	public void ShowLeaderboardUI() {
		Social.ShowLeaderboardUI();
	}

	public void ShowAchievementsUI() {
		Social.ShowAchievementsUI();
	}

	public void UnlockAchievement(string id) {
		Social.ReportProgress(id, 100.0, (bool success) => {
			Debug.Log("GameServiceManager: achievement " + id + (success ? " unlocked" : " not unlocked"));
		});
	}
}
