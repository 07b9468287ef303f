// Stand-in for Unity's engine (UnityEngine): RuntimePlatform, the platform the player runs on.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}
}
