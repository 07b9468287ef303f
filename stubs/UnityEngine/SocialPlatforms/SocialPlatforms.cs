// Stand-in for Unity's engine (UnityEngine.SocialPlatforms): the sign-in platform interfaces; the built-in platform stays signed out.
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

	internal class SignedOutUser : ILocalUser
	{
		public string id { get { return string.Empty; } }

		public bool authenticated { get { return false; } }

		public void Authenticate(Action<bool> callback)
		{
			if (callback != null)
			{
				callback(false);
			}
		}

		public void Authenticate(Action<bool, string> callback)
		{
			if (callback != null)
			{
				callback(false, "signed out");
			}
		}
	}

	internal class SignedOutPlatform : ISocialPlatform
	{
		public readonly ILocalUser localUser = new SignedOutUser();
	}
}
