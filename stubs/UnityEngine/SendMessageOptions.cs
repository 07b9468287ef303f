// Stand-in for Unity's engine (UnityEngine): SendMessageOptions, whether a message must find a receiver.
namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}
