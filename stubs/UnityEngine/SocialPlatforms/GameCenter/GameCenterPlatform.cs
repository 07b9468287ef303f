// Stand-in for Unity's engine (UnityEngine.SocialPlatforms.GameCenter): Game Center, signed out; every request fails.
using System;

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform : ISocialPlatform
	{
		static bool s_ShowCompletionBanner;

		public static void ShowDefaultAchievementCompletionBanner(bool value)
		{
			s_ShowCompletionBanner = value;
		}

		public static void ResetAllAchievements(Action<bool> callback)
		{
			if (callback != null)
			{
				callback(false);
			}
		}
	}
}
