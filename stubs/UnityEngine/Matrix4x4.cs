// Stand-in for Unity's engine (UnityEngine): Matrix4x4, a 4x4 transform matrix (src only stores it, e.g. mesh bind poses).
namespace UnityEngine
{
	public struct Matrix4x4
	{
	}
}
