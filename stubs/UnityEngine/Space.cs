// Stand-in for Unity's engine (UnityEngine): Space, world or local axes for Transform calls.
namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1
	}
}
