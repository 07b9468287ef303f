using UnityEngine;

public static class TransformEx
{
	/// <summary>
	/// Destroys every child object; as with Object.Destroy, they go at the end of the frame.
	/// </summary>
	public static void DestroyChild(this Transform trans)
	{
		for (int i = trans.childCount - 1; i >= 0; --i)
		{
			Object.Destroy(trans.GetChild(i).gameObject);
		}
	}
}
