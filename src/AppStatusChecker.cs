using UnityEngine;

/// <summary>
/// Checks on the app's service after login and after battles: the server status (UDW) and the
/// battle server round trip time, through RTTCheckor.
/// </summary>
public class AppStatusChecker : Singleton.Singleton<AppStatusChecker>
{
	/// <summary>
	/// "host:port" of the battle server for the RTT check, from the login reply.
	/// </summary>
	public string serverAddress4RTT;

	RTTCheckor _rttCheckor;

	RTTCheckor _GetRTTCheckor()
	{
		if (_rttCheckor == null)
		{
			_rttCheckor = GetComponent<RTTCheckor>();
			if (_rttCheckor == null)
			{
				_rttCheckor = gameObject.AddComponent<RTTCheckor>();
			}
		}
		return _rttCheckor;
	}

	public void ComepleteLogin()
	{
		_GetRTTCheckor().CheckRTT(serverAddress4RTT);
	}

	public void RecvRTTCheck()
	{
		_GetRTTCheckor().RecvRTT();
	}

	public void CheckUDW()
	{
		StartCoroutine(Singleton.Singleton<PelvedexRequestManager>.Instance.StartCheckUDWCoroutine(null));
	}
}
