// Stand-in for Unity's engine (UnityEngine.SocialPlatforms.GameCenter): Game Center, signed out; every request fails.
using System;

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform : ISocialPlatform
	{
		public static void ResetAllAchievements(Action<bool> callback)
		{
			if (callback != null)
			{
				callback(false);
			}
		}
	}
}
