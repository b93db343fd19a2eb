// Stand-in for the Play Games plugin's client interface.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public interface IPlayGamesClient
	{
		void Authenticate(Action<bool> callback);
		bool IsAuthenticated();
		string GetUserDisplayName();
		void SignOut();
		void SubmitScore(string leaderboardId, long score, Action<bool> callback);
		void ReportProgress(string achievementId, double progress, Action<bool> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback);
		// null shows them all.
		void ShowLeaderboardUI(string leaderboardId);
		void ShowAchievementsUI();
		void UpdateState(int slot, byte[] data, OnStateLoadedListener listener);
		void LoadState(int slot, OnStateLoadedListener listener);
	}
}
