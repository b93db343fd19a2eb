// Stand-in for the Play Games plugin's Social platform: it hands every call to the client that
// PlayGamesClientFactory picks.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		private IPlayGamesClient mClient = PlayGamesClientFactory.GetPlatformPlayGamesClient();

		public static void Activate() => Social.Active = new PlayGamesPlatform();

		public ILocalUser localUser => this;
		public bool authenticated => mClient.IsAuthenticated();
		public string userName => mClient.GetUserDisplayName();

		public void Authenticate(Action<bool> callback) => mClient.Authenticate(callback);

		public void SignOut() => mClient.SignOut();

		public void ReportScore(long score, string board, Action<bool> callback) => mClient.SubmitScore(board, score, callback);

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) => mClient.ReportProgress(achievementID, progress, callback);

		public void LoadAchievements(Action<IAchievement[]> callback) => mClient.LoadAchievements(callback);

		public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) => mClient.LoadAchievementDescriptions(callback);

		public void ShowLeaderboardUI() => mClient.ShowLeaderboardUI(null);

		public void ShowLeaderboardUI(string leaderboardId) => mClient.ShowLeaderboardUI(leaderboardId);

		public void ShowAchievementsUI() => mClient.ShowAchievementsUI();

		public void UpdateState(int slot, byte[] data, OnStateLoadedListener listener) => mClient.UpdateState(slot, data, listener);

		public void LoadState(int slot, OnStateLoadedListener listener) => mClient.LoadState(slot, listener);
	}
}
