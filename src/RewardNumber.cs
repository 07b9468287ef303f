/*
 * Counts a label up from 0 to a reward value. SetValue stores the target and the duration,
 * ReserveAnim or StartAnim begins the count, and Update eases the shown number each frame.
 * DirectShow jumps straight to the final value, with a plus sign when it is positive.
 */
using UnityEngine;
using System.Collections;

public class RewardNumber : MonoBehaviour {
	public UILabel label;

	int startValue;
	int endValue;
	float startTime;
	float animLength;
	bool start;

	void OnEnable() {
		label.text = string.Empty;
	}

	public void SetValue(int value)
	{
		startValue = 0;
		endValue = value;
		// Length grows with digit count: 1000 gives 3.2 seconds, 5 gives about 0.9. A value of 0
		// is treated as 1 and gives 0.2 seconds.
		animLength = Mathf.Log10(Mathf.Max(1, Mathf.Abs(value))) + 0.2f;
		start = false;
	}

	/// <summary>
	/// Waits on real time, so the delay is unaffected by time scale, then starts the count.
	/// </summary>
	public IEnumerator ReserveAnim(float time) {
		var start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + time) yield return null;
		StartAnim();
	}

	public void	DirectShow()
	{
		CancelInvoke("StartAnim");
		start = false;
		if (endValue > 0)
			label.text = "+" + endValue.ToString("N0");
		else
			label.text = endValue.ToString("N0");
	}

	void StartAnim() {
		start = true;
		startTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		if (start) {
			var progress = (int)Interpolate.Ease(Interpolate.EaseType.EaseOutQuart)(startValue, endValue - startValue, Time.realtimeSinceStartup - startTime, animLength);
			label.text = progress.ToString("N0");
			// The count stops once the eased value, truncated to an int, reaches the target.
			if (progress == endValue) start = false;
		}
	}
}
