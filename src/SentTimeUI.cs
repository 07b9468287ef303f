/*
 * Shows how long ago a message was sent, measured against server time, and refreshes the text once
 * a minute.
 */
using UnityEngine;
using System;

public class SentTimeUI : MonoBehaviour
{
	public UILabel		sentTime;
	private DateTime	_sentTime;

	public void OnEnable()
	{
		UpdateSentTime();
		// Lines refreshes up with the sent time's minute mark. For example, a message sent at :45
		// seconds first refreshes 15 s later, then every 60 s.
		InvokeRepeating("UpdateSentTime", 60 - _sentTime.Second, 60);
	}

	public void OnDisable()
	{
		CancelInvoke("UpdateSentTime");
	}

	public void SetSentTime(DateTime time)
	{
		// 지난 시간은 서버 시간 기준
		_sentTime = time;
		// This refreshes right away so the new time shows before the first repeat.
		UpdateSentTime();
		InvokeRepeating("UpdateSentTime", 60 - _sentTime.Second, 60);
	}

	public void UpdateSentTime()
	{
		string timeString = GetSentTimeString(_sentTime);

		if (string.IsNullOrEmpty(timeString))
			sentTime.text = string.Empty;
		else
			sentTime.text = Localization.Format("CODE_Ago", timeString);
	}

	public static string GetSentTimeString(DateTime time)
	{
		TimeSpan timeSpan = Util.GetServerTime() - time;

		if (0 < timeSpan.Days)
			return BeaconTool.DurationIndicator.SecondsToString(timeSpan, BeaconTool.DurationIndicator.TimeType.Hour);
		else
			return BeaconTool.DurationIndicator.SecondsToString(timeSpan);
	}
}
