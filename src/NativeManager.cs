using System.Collections;
using UnityEngine;

/// <summary>
/// The game's bridge to the device: vibration, OS and market, locale, phone data, permissions and
/// the anti-cheat cookie.
/// </summary>
public class NativeManager : Singleton.Singleton<NativeManager>
{
	public enum VIBRATE_TYPE
	{
		FIRE,
		DAMAGED,
		CRITICAL_DAMAGED,
		CAR_DAMAGED_LEVEL_01,
		CAR_DAMAGED_LEVEL_02,
		CAR_DAMAGED_LEVEL_03,
		SYSTEM_PVP_BATTLE_START,
	}

	public NativeController nativeController = new NativeController();

	public string userPhoneData = "None";

	public string xignCodeSeedFormServer;
	public string xignCodeCookie = MafiaPlayerPrefs.CookieDefaultString;

	/// <summary>
	/// AOS or IOS on those devices, 0 (no OS) elsewhere.
	/// </summary>
	public WAS_OS_TYPE OS_Type
	{
		get
		{
			switch (Application.platform)
			{
				case RuntimePlatform.Android:
					return WAS_OS_TYPE.AOS;
				case RuntimePlatform.IPhonePlayer:
					return WAS_OS_TYPE.IOS;
				default:
					return default(WAS_OS_TYPE);
			}
		}
	}

	/// <summary>
	/// Vibrates only while the player's vibration option is on.
	/// </summary>
	public void Viberate(VIBRATE_TYPE type)
	{
		if (!Singleton.Singleton<Option>.Instance.enableVibration)
		{
			return;
		}

		Handheld.Vibrate();
	}

	public uint GetMarketType()
	{
		return DefsShopProduct.GetMarketID();
	}

	/// <summary>
	/// 1 when the device lets the game show notifications.
	/// </summary>
	public int GetPushAlarmSetting()
	{
		return 1;
	}

	/// <summary>
	/// 1 when the device takes SMS alarms; this device has no phone line.
	/// </summary>
	public int GetSMSAlarmSetting()
	{
		return 0;
	}

	public string GetLanguageCode()
	{
		return nativeController.NativeLocale.LanguageCode;
	}

	public IEnumerator GetPhoneData()
	{
		userPhoneData = string.Format("{0}/{1}", SystemInfo.deviceModel, SystemInfo.operatingSystem);
		yield break;
	}

	/// <summary>
	/// Asks the device for the game's runtime permissions; this device has none to ask for.
	/// </summary>
	public IEnumerator StartPermission()
	{
		MafiaDebug.Debug.Log("[Native]", "StartPermission : no runtime permission to request");
		yield return null;
	}

	/// <summary>
	/// Asks the anti-cheat module for its cookie for xignCodeSeedFormServer. No module is on this
	/// device, so the answer is an empty cookie.
	/// </summary>
	public void U2N_GetXigncodeCookie()
	{
		MafiaDebug.Debug.Log("[Native]", string.Format("U2N_GetXigncodeCookie seed : {0}", xignCodeSeedFormServer));
		xignCodeCookie = string.Empty;
	}
}
