using UnityEngine;

/// <summary>
/// A bar shown over a unit (a skill's cast or a driver's start) that keeps above the followed
/// bone and faces the main camera. SetHp takes the remaining ratio, 0 to 1.
/// </summary>
public class MafiaHpBar : MonoBehaviour
{
	public UISlider bar;
	public Transform follow;
	public Vector3 offset = Vector3.zero;

	public void SetHp(float ratio)
	{
		if (bar != null)
		{
			bar.value = Mathf.Clamp01(ratio);
		}
	}

	void LateUpdate()
	{
		if (follow != null)
		{
			transform.position = follow.position + offset;
		}

		Camera cam = Camera.main;
		if (cam != null)
		{
			transform.rotation = cam.transform.rotation;
		}
	}
}
