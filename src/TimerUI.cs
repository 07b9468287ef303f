using UnityEngine;

/// <summary>
/// Counts a battle's time limit down and shows it as minutes and seconds. OnEndTime is called once
/// when the time is up.
/// </summary>
public class TimerUI : MonoBehaviour
{
	public UILabel timeLabel;
	public System.Action OnEndTime;

	private float _endTime;
	private bool _counting;

	public void StartTimer(int totalSeconds)
	{
		_endTime = Time.time + totalSeconds;
		_counting = true;
		_ShowTime(totalSeconds);
	}

	void Update()
	{
		if (!_counting)
			return;

		float remain = _endTime - Time.time;
		if (remain <= 0f)
		{
			remain = 0f;
			_counting = false;
		}

		_ShowTime(remain);

		if (!_counting && OnEndTime != null)
		{
			OnEndTime();
		}
	}

	void _ShowTime(float remain)
	{
		if (timeLabel == null)
			return;

		int seconds = Mathf.CeilToInt(remain);
		timeLabel.text = string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
	}
}
