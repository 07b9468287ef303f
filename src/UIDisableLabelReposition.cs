/*
 * Moves this object between a normal and a disabled local position, and Awake places it at
 * NormalPosition. Both positions default to (1,1,1).
 */
using UnityEngine;

public class UIDisableLabelReposition : MonoBehaviour
{
	public Vector3 NormalPosition = Vector3.one;
	public Vector3 DisabledPosition = Vector3.one;

	public void Awake()
	{
		Init();
	}

	private void Init()
	{
		transform.localPosition = NormalPosition;
	}

	public void SetDisable(bool disable)
	{
		if(disable)
		{
			transform.localPosition = DisabledPosition;
		}
		else
		{
			transform.localPosition = NormalPosition;
		}
	}
}
