using System;
using Singleton;

/// <summary>
/// Shows one system alarm for its duration, then hands back to the alarm schedule, which closes
/// the popup and shows the next alarm.
/// </summary>
public class SystemAlarmPopup : PopupBase
{
	public UISprite spriteIcon;
	public UILabel labelContent;

	SystemAlarmPopupData _alarmData;

	public override void OnOpenEnter(object data, Action callback)
	{
		_UpdateAlarm(data as SystemAlarmPopupData);

		base.OnOpenEnter(data, callback);
	}

	public override void OnOpenEnd()
	{
		base.OnOpenEnd();

		_StartDuration();
	}

	/// <summary>
	/// A new alarm on the open popup replaces the shown one and restarts its duration.
	/// </summary>
	public override void OnUpdateData(object data)
	{
		_UpdateAlarm(data as SystemAlarmPopupData);

		if (Opened)
			_StartDuration();
	}

	void _UpdateAlarm(SystemAlarmPopupData alarmData)
	{
		_alarmData = alarmData;
		if (_alarmData == null)
			return;

		spriteIcon.spriteName = _alarmData.iconName;
		labelContent.text = _alarmData.content;
	}

	void _StartDuration()
	{
		CancelInvoke("_EndDuration");

		if (_alarmData != null)
			Invoke("_EndDuration", _alarmData.duration);
	}

	void _EndDuration()
	{
		Singleton<SystemAlarmManager>.Instance.ResetAlarmSchedule();
	}
}

public class SystemAlarmPopupData
{
	public string iconName;
	public string content;
	public float duration;

	public SystemAlarmPopupData(string iconName, string content, float duration)
	{
		this.iconName = iconName;
		this.content = content;
		this.duration = duration;
	}
}
