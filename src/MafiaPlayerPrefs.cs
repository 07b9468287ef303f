using System;
using UnityEngine;
using MAFIA;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Wraps ObscuredPrefs so every local setting is stored tamper-resistant under these keys.
/// </summary>
public class MafiaPlayerPrefs
{
	public const string userID = "UserID";                        // 유저 아이디
    public const string userAccountID = "UserAcountID";
    public const string AimType = "AimType";                      // 과녁 타입
	public const string BGMVolume = "BGMVolume";                  // 배경음악 볼륨
	public const string SFXVolume = "SFXVolume";                  // 효과음 볼륨
	public const string Sensitivity = "Sensitivity";              // 감도
	public const string ZoomSensitivity = "ZoomSensitivity";       // 줌 감도
	public const string HandleType = "HandleType";                // 조작 타입
	public const string GStarMatchGroup = "GStarMatchGroup";		// 매치 그룹
	public const string ShowFPS = "ShowFPS";						        // FPS를 보여줄지에 대한 값
	public const string EnableVibration = "EnableVibration";	        // 진동 여부
	public const string EnableEmoticon = "EnableEmoticon";	        // 이모티콘 여부
    public const string EnableFriendlyBattle = "EnableFriendlyBattle";// 친선전 신청 가능 여부
    public const string EnableSafeBattery = "EnableSafeBattery";		// 배터리 절약 여부
	public const string ShownPermissionDlg = "ShownPermissionDlg";    // 4.X 권한 대화상자 봤는지 안봤는지 여부
	public const string PvP_Played_Count = "PvP_Played_Count";        // 플레이어 vs 플레이어 플레이 카운트
	public const string General_Notification = "General_Notification";            // 일반 알림
	public const string Night_Notification = "Night_Notification"; 

	public const string Original_Screen_Size = "Original_Screen_Size";

	public const string FirstStart = "FirstStart";

	public const string CheckTerm = "CheckTermCM";						// 약관 체크


    public const string StoryModePlayDifficulty = "StoryModePlayDifficulty";  // 선택한 난이도

    /// <summary>
    /// Format key: fill {0} with the scenario ID to get one record per scenario.
    /// </summary>
    public const string StoryModePlayRecord = "StoryModePlayRecord_{0}";      // 시나리오 ID

    /// <summary>
    /// Format key: fill {0} with the scenario ID and {1} with the difficulty.
    /// </summary>
    public const string StoryModeActionRecord = "StoryModeActionRecord_{0}_{1}";      // 시나리오 ID,난이도

    public const string StoryModeReplayCheck = "StoryModeReplayCheck";                // 스토리모드 다시하기 체크 

    public const string AutoLogin = "autoLogin";
    //로컬 메모리에 저장할 쿠키값. 파일명이랑 오브젝트 이름 때문에 복잡하게 구분하지 않음.
    public const string CookieDefaultString = "cookie_none";

    public const string LastLoggedinPlatform = "lastLoggedinPlatform";

	public const string platformIDFromWAS = "platformID"; /// 계정 아이디에 접근하기 위한 팝업.

	// User Account 마다 각자 저장하기 위해...:
	public const string lastUpdateFamilyShopTime = "FamilyShopLastUpdateTime";

	//--컨텐츠 가이드
	public const string ContentsGuideRecord = "ContentsGuide_{0}";						//0 완료, 1 생략
	/// <summary>
	/// Format key: fill {0} with the guide ID to get one entrance count per guide.
	/// </summary>
	public const string ContentsGuideCount = "ContentsGuideCount_{0}";					//컨텐츠가이드 진입 횟수

    public const string LocalLanguage = "LocalLanguageType";

	public const string ScreenResolution = "ScreenResolution";

	// Google Review Flags
	public const string IsFirstReview = "IsFirstReview";

	public const string NeverAgainReviewFlag = "NeverAgainReviewFlag";
	public const string ReviewWinStreakCountFlag = "ReviewWinStreakCountFlag";
	public const string ReviewPvPWinCountFlag = "ReviewPvPWinCountFlag";
	public const string ReviewPvPLegueFlag = "ReviewPvPLegueFlag";

	public const string CrossPromotionIgnore = "CrossPromotionIgnore";
	// PreRTT echo check time
	public const string PreRTTCheckTime = "PreRTTCheckTime";

	// Touch And Play Main Title.
	public const string TouchCheckMainTitle = "TouchCheckMainTitle";
    
	public const string RecordOption = "RecordOption";

    // push token
    public const string PushToken = "PushToken";

    // 계정 변경 시 닉네임 변경 창 체크
    public const string CheckChangeNickNameIndicator = "CheckChangeNickNameIndicator"; // 닉네임 변경 처리 중간에 튕길 경우 다시 뜰 수 있도록 세팅 해두는 값

	// Ads Notification Push
	public const string AdsPushTime = "AdsPushTime";

	/// <summary>
	/// Clears per-account progress: the PvP count, the family index of the current account, story
	/// and unlock data.
	/// </summary>
	static public void ResetAccountData()
	{
		SetInt(PvP_Played_Count, 0);

		SaveUserFamilyIndex(Singleton.Singleton<LocalUserData>.Instance.account_idx, 0);

        // 스토리 모드 데이터 초기화
        Singleton.Singleton<ScenarioManager>.Instance.DeleteLocalData();

		// 컨텐츠 잠금장치 초기화
		Singleton.Singleton<ContentsUnlockManager>.Instance.DeleteLocalData();
	}

	static public void SetVector2(string key, Vector2 value)
	{
		ObscuredPrefs.SetVector2(key, value); 
	}

	static public Vector2 GetVector2(string key, Vector2 defaultValue)
	{
		return ObscuredPrefs.GetVector2(key, defaultValue);
	}

	static public void SetBool(string key, bool value)
	{
		ObscuredPrefs.SetBool(key, value);
	}

	static public void SetInt(string key, int value)
	{
		ObscuredPrefs.SetInt(key, value);
	}

	static public void SetUInt(string key, uint value)
	{
		ObscuredPrefs.SetUInt(key, value);
	}

	static public void SetLong(string key, long value)
	{
		ObscuredPrefs.SetLong(key, value);
	}

	static public void SetULong(string key, ulong value)
	{
		ObscuredPrefs.SetULong(key, value);
	}

	static public void SetFloat(string key, float value)
	{
		ObscuredPrefs.SetFloat(key, value);
	}

	static public void SetString(string key, string value)
	{
		ObscuredPrefs.SetString(key, value);
	}

	/// <summary>
	/// The overloads without a default fall back to false, 0, 0.0f or an empty string.
	/// </summary>
	static public bool GetBool(string key)
	{
		return GetBool(key, false);
	}

	static public int GetInt(string key)
	{
		return GetInt(key, 0);
	}
	 
	static public uint GetUInt(string key)
	{
		return GetUInt(key, 0);
	}

	static public float GetFloat(string key)
	{
		return GetFloat(key, 0.0f);
	}

	static public string GetString(string key)
	{
		return GetString(key, string.Empty);
	}

	static public bool GetBool(string key, bool defaultValue)
	{
		return ObscuredPrefs.GetBool(key, defaultValue);
	}
	 
	static public int GetInt(string key, int defaultValue)
	{
		return ObscuredPrefs.GetInt(key, defaultValue);
	}
	 
	static public uint GetUInt(string key, uint defaultValue)
	{
		return ObscuredPrefs.GetUInt(key, defaultValue);
	}
	/// <summary>
	/// Takes a uint default, so defaults above uint.MaxValue cannot be passed.
	/// </summary>
	static public ulong GetULong(string key, uint defaultValue)
	{
		return ObscuredPrefs.GetULong(key, defaultValue);
	}

	static public float GetFloat(string key, float defaultValue)
	{
		return ObscuredPrefs.GetFloat(key, defaultValue);
	}
	 
	static public string GetString(string key, string defaultValue)
	{
		return ObscuredPrefs.GetString(key, defaultValue);
	}
	 
	static public bool HasKey(string key)
	{
		return ObscuredPrefs.HasKey(key);
	}

	static public void DeleteAll()
	{
		ObscuredPrefs.DeleteAll();
	}

	static public void DeleteKey(string key)
	{
		ObscuredPrefs.DeleteKey(key);
	}

	/// <summary>
	/// Logs a warning on every save so writes to disk show up in the log.
	/// </summary>
	static public void Save()
	{
		Debug.LogWarning(string.Format("MafiaPlayerPrefs : Save()"));
		ObscuredPrefs.Save();
	}

	/// <summary>
	/// Stored per user index, for example user 42 uses the key FamilyID_42.
	/// </summary>
	static public void SaveUserFamilyIndex(ulong userIndex, ulong familyIndex)
	{
		MafiaPlayerPrefs.SetULong(string.Format("FamilyID_{0}", userIndex.ToString()), familyIndex);
	}
	/// <summary>
	/// True when a family index other than 0 was saved for this user; 0 means no family.
	/// </summary>
	static public bool WasInFamily(ulong userIndex)
	{
		if (MafiaPlayerPrefs.GetULong(string.Format("FamilyID_{0}", userIndex.ToString()), 0) != 0)
		{
			return true;
		}
		return false;
	}
}
