// Stand-in for Unity's engine (UnityEngine): ScriptableObject, a data asset class.
namespace UnityEngine
{
	public class ScriptableObject : Object
	{
	}
}
