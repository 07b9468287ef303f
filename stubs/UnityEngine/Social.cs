// Stand-in for Unity's engine (UnityEngine): Social, whose platform stays signed out (only a test's LetNextSignInSucceedForTest signs one in); reports fail and nothing is loaded.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		static readonly SignedOutPlatform s_Platform = new SignedOutPlatform();

		public static ISocialPlatform Active { get { return s_Platform; } }

		public static ILocalUser localUser { get { return s_Platform.localUser; } }

		/// <summary>The next sign-in succeeds as the player with that id, who stays signed in until Engine.Reset.</summary>
		public static void LetNextSignInSucceedForTest(string playerId)
		{
			s_Platform.localUser.nextPlayerId = playerId;
		}

		internal static void ResetSignIn()
		{
			s_Platform.localUser.nextPlayerId = null;
			s_Platform.localUser.playerId = null;
		}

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
