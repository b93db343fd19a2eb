// Stand-in for the plugin's phone client and the Play Games services: in memory it keeps who is
// signed in (this machine's user), leaderboard bests, achievements and saved slots.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using GooglePlayGames.OurUtils;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.Android
{
	public class AndroidClient : IPlayGamesClient
	{
		private static string sUserName;
		private static Dictionary<string, long> sBestScores = new Dictionary<string, long>();
		private static Dictionary<string, double> sProgress = new Dictionary<string, double>();
		private static Dictionary<int, byte[]> sSlots = new Dictionary<int, byte[]>();

		private class Achievement : IAchievement, IAchievementDescription
		{
		}

		/// <summary>
		/// Sign-in always succeeds at once with this machine's user name, and the callback runs
		/// before Authenticate returns, unlike the plugin, whose sign-in goes through the Play
		/// Games service and can fail.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			sUserName = Environment.UserName;
			Logger.d("signed in as " + sUserName);
			callback(true);
		}

		public bool IsAuthenticated() => sUserName != null;

		public string GetUserDisplayName() => sUserName;

		public void SignOut() => sUserName = null;

		public void SubmitScore(string leaderboardId, long score, Action<bool> callback)
		{
			Logger.d("score " + score + " posted to " + leaderboardId);
			sBestScores[leaderboardId] = Math.Max(score, sBestScores.GetValueOrDefault(leaderboardId, long.MinValue));
			callback(true);
		}

		public void ReportProgress(string achievementId, double progress, Action<bool> callback)
		{
			sProgress[achievementId] = Math.Max(progress, sProgress.GetValueOrDefault(achievementId));
			callback(true);
		}

		private static Achievement[] Achievements() => sProgress.Select(pair => new Achievement()).ToArray();

		public void LoadAchievements(Action<IAchievement[]> callback) => callback(Achievements());

		public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) => callback(Achievements());

		public void ShowLeaderboardUI(string leaderboardId)
		{
			foreach (KeyValuePair<string, long> board in sBestScores.Where(board => leaderboardId == null || board.Key == leaderboardId))
				Logger.d("leaderboard " + board.Key + ": " + sUserName + " " + board.Value);
		}

		public void ShowAchievementsUI()
		{
			foreach (KeyValuePair<string, double> achievement in sProgress)
				Logger.d("achievement " + achievement.Key + ": " + achievement.Value + "%");
		}

		public void UpdateState(int slot, byte[] data, OnStateLoadedListener listener)
		{
			sSlots[slot] = data;
			listener.OnStateSaved(true, slot);
		}

		public void LoadState(int slot, OnStateLoadedListener listener) => listener.OnStateLoaded(sSlots.TryGetValue(slot, out byte[] data), slot, data);
	}
}
