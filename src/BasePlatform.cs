/*
 * Abstract MonoBehaviour that runs the game-server (WAS) login and automatic account creation on
 * top of Unity's Social API; subclasses add platform-specific fields. Login4WAS and
 * CreateAccountAuto each start a coroutine. The coroutine fills a request packet with platform,
 * push-token, market, locale and Adjust ad-id data. It then polls every _waitCheckTime seconds
 * until the push manager reports initialization, attaches result callbacks and sends. Each result
 * reaches callers twice: through the passed delegates and as a PLATFORM_EVENT raised on
 * eventCallbackHandler. Subclasses override the coroutines to set extra fields and then chain to
 * these base versions with the same packet.
 */
using UnityEngine;
using System.Collections;
using MasterData;
using System;
using System.Collections.Generic;
using LitJson;
using MafiaPacket;
using MAFIA_ACHIEVEMENT;
using Singleton;
using Debug = MafiaDebug.Debug;

public abstract class BasePlatform : MonoBehaviour {

	/// <summary>
	/// Polling interval in seconds for every wait loop here and in subclasses; 0.2 means about five
	/// checks per second while waiting.
	/// </summary>
	protected const float _waitCheckTime = 0.2f;
	// FIREBASE를 갔다오든 서버를 갔다오든 완료됐는지 체크
	protected bool _recvWASLoginInfo = false;
	/// <summary>
	/// Subclasses fill this after platform sign-in and copy it into their requests; a platform_id
	/// field in the auto-account response also overwrites it.
	/// </summary>
	public string platform_id;                 // name_id대신 쓸꺼
 
	/// <summary>
	/// Handle of the running login coroutine, kept so a retry can stop the old run before starting
	/// a fresh one.
	/// </summary>
	protected Coroutine _login4WASCoroutine = null;

	/// <summary>
	/// Receives WAS_LOGIN_SUCCESS/FAIL and WAS_CREATE_ACCOUNT_SUCCESS/FAIL, with the response or
	/// error packet as the payload.
	/// </summary>
	public FunctionHandler<MAFIA.PLATFORM_EVENT, object> eventCallbackHandler = new FunctionHandler<MAFIA.PLATFORM_EVENT, object>();

	public abstract void LogoutPlatform();

	/// <summary>
	/// The value is cast to UInt32 and sent as platform_type, so the base class itself sends
	/// PLATFORM_NONE.
	/// </summary>
	public virtual WAS_PLATFORM_TYPE PlatformType
	{
		get{ return WAS_PLATFORM_TYPE.PLATFORM_NONE; }
	}

	public virtual bool IsAlreadyLoginPlatform()
	{
		return UnityEngine.Social.localUser.authenticated;
	}

	/// <summary>
	/// Default sign-in asks Unity's active social platform to authenticate and passes its bool
	/// result straight through.
	/// </summary>
	public virtual void Login4Platform(Action<bool> loginCallback)
	{
		UnityEngine.Social.localUser.Authenticate( loginCallback );
	}

	protected void _Login4Platform(Action<bool, string> loginCallback)
	{
		UnityEngine.Social.localUser.Authenticate( loginCallback );
	}

	public virtual void Login4WAS(Action success, Action<WASObject_Error> failed)
	{
		_login4WASCoroutine = StartCoroutine(_Login4WAS( new WAS_LOGIN(), success, failed));
	}
    
    // 플랫폼 별로 로그인 토큰 검사하기 전용
	protected virtual IEnumerator _Login4WAS(WAS_LOGIN login, Action success, Action<WASObject_Error> failed)
	{
		login.reqData.platform_type = (UInt32)PlatformType;
		login.reqData.push_token_os = (UInt32)Singleton<PlatformManager>.Instance.nativeManager.OS_Type;

        Debug.Log("[Platform]", string.Format("PlatformType :{0} , OSType : {1}", PlatformType, Singleton<PlatformManager>.Instance.nativeManager.OS_Type));

		// Starts the push manager's permission check, and the loop below holds the login until
		// that manager reports InitalizedDone, so the push token is read only after
		// initialization.
		Singleton<PushMessageManager>.Instance.AllowChecked ();
        
		Debug.Log("[Platform]", string.Format("PushMessageManager InitalizedDone2 : {0}", Singleton<PushMessageManager>.Instance.InitalizedDone));
		while (Singleton<PushMessageManager>.Instance.InitalizedDone == false)
		{
			yield return new WaitForSeconds (_waitCheckTime);
		}
		Debug.Log("[Platform]", string.Format("PushMessageManager PushToken2 : {0}", Singleton<PushMessageManager>.Instance.PushRegisterID));
		login.reqData.push_token = Singleton<PushMessageManager>.Instance.PushRegisterID;

		Debug.Log("[Platform]", string.Format("PushMessageManager market : {0}", Singleton<NativeManager>.Instance.GetMarketType()));
		login.reqData.current_market = (UInt32)Singleton<NativeManager>.Instance.GetMarketType();

		Debug.Log("[Platform]", "GetPhoneData : " + Singleton<NativeManager>.Instance.userPhoneData);
		// Login always sends this fixed phone_data; only account creation collects real phone
		// data.
		login.reqData.phone_data = "None";

        Debug.Log("[Platform]", " Send LOGIN");

		// On a transport failure the error is shown with a re-login notice. Pressing OK stops any
		// running login coroutine and restarts the whole flow with a new packet and the original
		// callbacks. failed is not called on this path.
		login.resNetErrorFn = (WASPacketBase _err) =>
		{
			PopupManager.InfoOK( string.Format("{0}\n{1}", _err.responseData.ToString(), Localization.Get("Local_system_reLogin")), ()=>
			{
			    if(_login4WASCoroutine != null)
			    {
						StopCoroutine(_login4WASCoroutine);
			        _login4WASCoroutine = null;
			    }
			    _login4WASCoroutine = StartCoroutine(_Login4WAS(new WAS_LOGIN(), success, failed));
			} );
		};

		// On a server-reported error the event is raised first, then the caller's failed delegate
		// runs.
		login.resWasDataErrorFn = (MasterData.WASObject_Error _err) =>
		{
			eventCallbackHandler.CallEvent(MAFIA.PLATFORM_EVENT.WAS_LOGIN_FAIL, _err);

			if(failed != null)
				failed.Invoke(_err);
		};

		login.resWasDataSuccessFn += (WASPacketBase _packet) =>
		{
			eventCallbackHandler.CallEvent(MAFIA.PLATFORM_EVENT.WAS_LOGIN_SUCCESS, _packet);
			if( success != null )
				success.Invoke();
		};
		
		// Language comes from the game's own setting here, while account creation sends the device
		// locale's language code.
		login.reqData.language = MAFIA.mfLocaleInfo.GetLanguageString(Singleton<CEO>.Instance.language);
		login.reqData.timezone_id = Singleton<NativeManager>.Instance.nativeController.NativeLocale.TimeZoneID;
		login.reqData.timezone_offset = Singleton<NativeManager>.Instance.nativeController.NativeLocale.TimeZoneOffSet;
		login.reqData.adid = com.adjust.sdk.Adjust.getAdid();
		// Send runs only after every field and callback is set.
		login.Send(true);
	}

	/// <summary>
	/// Unlike Login4WAS, the coroutine handle is not stored, so no retry path can stop this run.
	/// </summary>
	public virtual void CreateAccountAuto(Action _onSuccess, Action _onFailed)
	{
		StartCoroutine( _CreateAccountAuto( new WAS_CREATE_ACCOUNT_AUTO(), _onSuccess, _onFailed ) );
	}

	protected virtual IEnumerator _CreateAccountAuto(WAS_CREATE_ACCOUNT_AUTO createAccount, Action _onSuccess, Action _onFailed)
	{
        Debug.Log("[Platform]", " [Editor]_CreateWASAccountAuto");
		createAccount.reqData.platform_type = (UInt32)PlatformType;

		// 초반 단말기 정보 수집
		createAccount.reqData.push_alarm = (UInt32)Singleton<PlatformManager>.Instance.nativeManager.GetPushAlarmSetting();
		createAccount.reqData.sms_alarm = (UInt32)Singleton<PlatformManager>.Instance.nativeManager.GetSMSAlarmSetting();
		createAccount.reqData.push_token_os = (UInt32)Singleton<PlatformManager>.Instance.nativeManager.OS_Type;

		// This is the same push-initialization wait as login, so push_token below is read only
		// once the manager is ready.
		while (Singleton<PushMessageManager>.Instance.InitalizedDone == false)
		{
			yield return new WaitForSeconds(_waitCheckTime);
		}
		
		createAccount.reqData.country = Singleton<NativeManager>.Instance.nativeController.NativeLocale.CountryCode;
		createAccount.reqData.language = Singleton<NativeManager>.Instance.nativeController.NativeLocale.LanguageCode;
		createAccount.reqData.timezone_id = Singleton<NativeManager>.Instance.nativeController.NativeLocale.TimeZoneID;
		createAccount.reqData.timezone_offset = Singleton<NativeManager>.Instance.nativeController.NativeLocale.TimeZoneOffSet;
		createAccount.reqData.adid = com.adjust.sdk.Adjust.getAdid();		
		
		createAccount.reqData.push_token = Singleton<PushMessageManager>.Instance.PushRegisterID;
		Debug.Log("[Platform]", "[Editor] Push_token : " + Singleton<PushMessageManager>.Instance.PushRegisterID);
		createAccount.reqData.current_market = (UInt32)Singleton<PlatformManager>.Instance.nativeManager.GetMarketType();
		
		// Yields until the native GetPhoneData coroutine finishes, so userPhoneData is read after
		// it.
		yield return StartCoroutine(Singleton<PlatformManager>.Instance.nativeManager.GetPhoneData());
		createAccount.reqData.phone_data = Singleton<PlatformManager>.Instance.nativeManager.userPhoneData;
		Debug.Log("[Platform]", "[Editor]" + createAccount.reqData.phone_data);
		
		Debug.Log("[Platform]", " [Editor] Send CREATE_ACCOUNT");

		Singleton<CEO>.Instance.ShowLoadingIndicator(true);

        //로컬에서 데이터 제거.
		GameDataManager.DeleteAllLocalData();
        
		// A platform_id field replaces the in-memory platform_id and is saved under the
		// "platformID" key; every field, recognized or not, reports Success.
		createAccount.resReadWasCustomDataFn += (JsonReader _reader, string _str) =>
		{
			if( _str == "platform_id" )
			{
				string platformID = JsonMapper.ToObject<string>(_reader);
				platform_id = platformID;
				//저장한다.
				MafiaPlayerPrefs.SetString("platformID", platformID);
			}
			return WasDataResult.Success;
		};
		
		createAccount.resWasDataSuccessFn += (WASPacketBase _packet) =>
		{
			eventCallbackHandler.CallEvent(MAFIA.PLATFORM_EVENT.WAS_CREATE_ACCOUNT_SUCCESS, _packet);
			
			if(_onSuccess != null)
				_onSuccess.Invoke();
		};
		
		// On failure the caller's _onFailed runs before the event, the reverse of the order used
		// for login errors.
		createAccount.resWasDataErrorFn += (MasterData.WASObject_Error _packet) =>
		{
			if(_onFailed != null)
				_onFailed.Invoke();
			
			eventCallbackHandler.CallEvent(MAFIA.PLATFORM_EVENT.WAS_CREATE_ACCOUNT_FAIL, _packet);
		};
		
		createAccount.Send(true);
	}

	/// <summary>
	/// Hands this platform to AchievementManager, which calls the optional callback when it has
	/// finished.
	/// </summary>
	public virtual void InitAchievement(Action achievementsEndCallback = null)
	{
		Singleton<AchievementManager>.Instance.InitAchievement( this, achievementsEndCallback );
	}

	/// <summary>
	/// These defaults do nothing; only subclasses that override them act.
	/// </summary>
	public virtual void ShowAchimentUI(){}
	public virtual void ShowLeaderboardUI(){}
	public virtual void ResetAchievement(){}
	public virtual void UpdateAchivementProgress(string ID, float progress, Action<bool> callback){}
	public virtual void UpdateLeaderboardScore(string board, long score, Action<bool> callback){}
	public virtual void LoadAchievement(Action<UnityEngine.SocialPlatforms.IAchievement[]> callback){}
}
