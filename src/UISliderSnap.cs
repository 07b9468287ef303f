using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Slider that, when released within snapRange of snapValue or of its check point, jumps onto that
/// point and runs onSnap.
/// </summary>
public class UISliderSnap : UISlider
{
	public float snapValue;
	public float snapRange = 0.03f;
	/// <summary>
	/// Marker placed along the foreground at the check point.
	/// </summary>
	public Transform checkPoint;
	public List<EventDelegate> onSnap = new List<EventDelegate>();

	float _checkPointValue = -1f;

	public void SetCheckPoint(float ratio)
	{
		_checkPointValue = Mathf.Clamp01(ratio);

		if (checkPoint == null || foregroundWidget == null)
			return;

		Vector3[] corners = foregroundWidget.worldCorners;
		Vector3 start = Vector3.Lerp(corners[0], corners[1], 0.5f);
		Vector3 end = Vector3.Lerp(corners[3], corners[2], 0.5f);
		if (fillDirection == FillDirection.RightToLeft)
		{
			Vector3 swap = start;
			start = end;
			end = swap;
		}

		checkPoint.position = Vector3.Lerp(start, end, _checkPointValue);
	}

	void OnPress(bool isPressed)
	{
		if (!isPressed)
			_CheckSnap();
	}

	void _CheckSnap()
	{
		float target;
		if (Mathf.Abs(value - snapValue) <= snapRange)
			target = snapValue;
		else if (0f <= _checkPointValue && Mathf.Abs(value - _checkPointValue) <= snapRange)
			target = _checkPointValue;
		else
			return;

		value = target;

		if (current == null)
		{
			current = this;
			EventDelegate.Execute(onSnap);
			current = null;
		}
	}
}
