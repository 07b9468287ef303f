// Stand-in for Unity's engine (UnityEngine.SocialPlatforms): the sign-in platform interfaces; the built-in platform stays signed out unless a test's own call to Social.LetNextSignInSucceedForTest lets one sign-in through.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
	}

	public interface IUserProfile
	{
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }

		void Authenticate(Action<bool> callback);

		void Authenticate(Action<bool, string> callback);
	}

	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
	}

	internal class LocalUser : ILocalUser
	{
		internal string nextPlayerId;
		internal string playerId;

		public string id { get { return playerId ?? string.Empty; } }

		public bool authenticated { get { return playerId != null; } }

		public void Authenticate(Action<bool> callback)
		{
			Authenticate((success, error) =>
			{
				if (callback != null)
				{
					callback(success);
				}
			});
		}

		public void Authenticate(Action<bool, string> callback)
		{
			if (nextPlayerId != null)
			{
				playerId = nextPlayerId;
				nextPlayerId = null;
			}
			if (callback != null)
			{
				callback(authenticated, authenticated ? null : "signed out");
			}
		}
	}

	internal class SignedOutPlatform : ISocialPlatform
	{
		public readonly LocalUser localUser = new LocalUser();
	}
}
