using System;
using Singleton;

/// <summary>
/// Hosts one dialog per NotificationPopupType and shows the one matching the notification; the
/// popup closes when that dialog closes.
/// </summary>
public class NotificationPopup : PopupBase
{
	public NotificationBaseDialog[] dialogs;

	NotificationData _currentData;

	public override void OnOpenEnter(object data, Action callback)
	{
		_ShowDialog(data as NotificationData);

		base.OnOpenEnter(data, callback);
	}

	public override void OnOpenEnd()
	{
		base.OnOpenEnd();

		// The manager shows the loading indicator before asking for this popup.
		Singleton<CEO>.Instance.ShowLoadingIndicator(false);
	}

	public override void OnUpdateData(object data)
	{
		_ShowDialog(data as NotificationData);

		Singleton<CEO>.Instance.ShowLoadingIndicator(false);
	}

	void _ShowDialog(NotificationData data)
	{
		_currentData = data;

		NotificationBaseDialog shown = null;
		for (int i = 0; i < dialogs.Length; ++i)
		{
			bool match = data != null && shown == null && dialogs[i].notificationType == data.notificationType;
			dialogs[i].gameObject.SetActive(match);

			if (match)
				shown = dialogs[i];
		}

		if (shown == null)
		{
			MafiaDebug.Debug.LogErrorFormat("NotificationPopup : no dialog for {0}", data == null ? "null" : data.notificationType.ToString());
			_OnDialogClose();
			return;
		}

		shown.callBackClose = _OnDialogClose;
		shown.UpdateDialog(data);
	}

	void _OnDialogClose()
	{
		NotificationData closedData = _currentData;
		_currentData = null;

		Close();

		if (closedData != null && closedData.callbackNotificationDialogClose != null)
			closedData.callbackNotificationDialogClose();
	}
}
