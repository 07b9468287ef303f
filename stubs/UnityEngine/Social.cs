// Stand-in for Unity's engine (UnityEngine): Social, whose platform stays signed out; reports fail and nothing is loaded.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		static readonly SignedOutPlatform s_Platform = new SignedOutPlatform();

		public static ISocialPlatform Active { get { return s_Platform; } }

		public static ILocalUser localUser { get { return s_Platform.localUser; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (callback != null)
			{
				callback(false);
			}
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (callback != null)
			{
				callback(false);
			}
		}

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			if (callback != null)
			{
				callback(new IAchievement[0]);
			}
		}

		public static void ShowAchievementsUI()
		{
		}

		public static void ShowLeaderboardUI()
		{
		}
	}
}
