// Stand-in for the Play Games plugin's editor client: it logs each call and makes none; sign-in
// answers false.
using System;
using GooglePlayGames.OurUtils;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class DummyClient : IPlayGamesClient
	{
		private static T Log<T>(string call, T answer)
		{
			Logger.d("DummyClient." + call);
			return answer;
		}

		public void Authenticate(Action<bool> callback) => callback(Log("Authenticate", false));

		public bool IsAuthenticated() => Log("IsAuthenticated", false);

		public string GetUserDisplayName() => Log("GetUserDisplayName", "");

		public void SignOut() => Log("SignOut", 0);

		/// <summary>
		/// These methods never call back, whereas the plugin's DummyClient answers false.
		/// </summary>
		public void SubmitScore(string leaderboardId, long score, Action<bool> callback) => Log("SubmitScore", 0);

		public void ReportProgress(string achievementId, double progress, Action<bool> callback) => Log("ReportProgress", 0);

		public void LoadAchievements(Action<IAchievement[]> callback) => Log("LoadAchievements", 0);

		public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) => Log("LoadAchievementDescriptions", 0);

		public void ShowLeaderboardUI(string leaderboardId) => Log("ShowLeaderboardUI", 0);

		public void ShowAchievementsUI() => Log("ShowAchievementsUI", 0);

		public void UpdateState(int slot, byte[] data, OnStateLoadedListener listener) => Log("UpdateState", 0);

		public void LoadState(int slot, OnStateLoadedListener listener) => Log("LoadState", 0);
	}
}
