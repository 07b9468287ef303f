using System;

/// <summary>
/// Push registration (its token goes with login and account creation) and local pushes from the
/// local push message table.
/// </summary>
public class PushMessageManager : Singleton.Singleton<PushMessageManager>
{
	bool _initalizedDone = false;
	string _pushRegisterID = string.Empty;

	public bool InitalizedDone
	{
		get { return _initalizedDone; }
	}

	public string PushRegisterID
	{
		get { return _pushRegisterID; }
	}

	/// <summary>
	/// Registers for push once the player has been asked. There is no push service on this device,
	/// so the token is the one saved before, if any.
	/// </summary>
	public void AllowChecked()
	{
		if (_initalizedDone)
		{
			return;
		}

		_pushRegisterID = MafiaPlayerPrefs.GetString(MafiaPlayerPrefs.PushToken, string.Empty);
		_initalizedDone = true;
		MafiaDebug.Debug.Log("[Push]", string.Format("Push registered, token : {0}", _pushRegisterID));
	}

	/// <summary>
	/// Schedules the push of that kind delaySeconds from now. There is no notification service on
	/// this device, so the push is only written to the log.
	/// </summary>
	public void CreateLocalPush(NOTIFICATIONS_ID id, int delaySeconds)
	{
		LocalPushTable table = Singleton.Singleton<CSVManager>.Instance.localPushTable;
		MasterData.MasterLocalPushMessage message = table != null ? table.GetLocalPushData((uint)id) : null;
		if (message == null || !message.IsCurrectDevice)
		{
			MafiaDebug.Debug.Log("[Push]", string.Format("No local push message for {0}", id));
			return;
		}

		MafiaDebug.Debug.Log("[Push]", string.Format("Local push {0} at {1} : {2} / {3}", id, DateTime.Now.AddSeconds(delaySeconds), message.Title, message.Desc));
	}
}
