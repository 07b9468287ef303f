/*
 * Counts down once StartCoolTime gives it a target time. Every frame it shows the remaining span
 * on labelCooltime, and once nothing remains it stops and fires the callback.
 */
using System;
using UnityEngine;

/// <summary>
/// 생산 시간 주어지면 남은 시간을 체크하여 표시하여준다.
/// </summary>
public class Cooltimer : MonoBehaviour
{
	public UILabel labelCooltime;
	public int timeDepth = 2;
	private bool _started;
	private DateTime _openTime;
	private TimeSpan _lastTimeSpan;
	private Action _callBack;

	public void StartCoolTime(DateTime timeOpen, Action callBack)
	{
		_started = true;
		_openTime = timeOpen;
		_callBack = callBack;
	}

	public void Stop()
	{
		_started = false;
	}

	private void _UpdateTime()
	{
		var timeRemain = (Util.GetTimeDiffFromServer(_openTime));

		// The label is only rewritten when the remaining span has changed since the last frame.
		if (timeRemain.TotalSeconds > 0 && _lastTimeSpan.TotalSeconds != timeRemain.TotalSeconds)
		{
			_lastTimeSpan = timeRemain;
			labelCooltime.text = PluginUtil.TimeToString(_lastTimeSpan, timeDepth);
		}
		else if (timeRemain.TotalSeconds <= 0)
		{
			// Stopping before the callback runs means later frames skip this path, so the callback
			// fires once per StartCoolTime.
			Stop();

			if (_callBack != null)
			{
				_callBack();
			}
		}
	}

	private void Update()
	{
		if (_started)
		{
			_UpdateTime();
		}
	}
}
