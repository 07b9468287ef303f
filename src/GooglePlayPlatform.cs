/*
 * Google Play Games version of the platform: it activates the Play Games client, signs the player
 * in, and adds the fields the Android server login needs. Login4Platform stores the signed-in user
 * id in platform_id and reports success only after achievements have loaded. The login coroutine
 * first requests a xigncode seed from the server; the seed response triggers the native cookie
 * request. It then polls until the cookie differs from "cookie_none", gets a server auth code, and
 * finally hands the packet to the base login. While signed out, achievement and leaderboard calls
 * do nothing, except the two UI calls, which sign in first.
 */
using UnityEngine;
using System.Collections;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using LitJson;
using MasterData;
using MafiaPacket;
using Singleton;
using Debug = MafiaDebug.Debug;

public class GooglePlayPlatform : BasePlatform {

	/// <summary>
	/// Filled by RequestAuthCode and copied into login.reqData.auth_code; exposed through
	/// GetAuthCode.
	/// </summary>
	private string _authCode;			// get auth code for firebase
	/// <summary>
	/// Reset to empty on each seed request and filled from the xigncode_seed field of the server's
	/// response.
	/// </summary>
	private string _xignCodeSeed;		// get xigncode seed

	/// <summary>
	/// One shared configuration used every time Login4Platform initializes the Play Games instance;
	/// RequestServerAuthCode(false) is the only option set.
	/// </summary>
	private static readonly PlayGamesClientConfiguration ClientConfiguration = new PlayGamesClientConfiguration.Builder()
		.RequestServerAuthCode(false) 
			.Build();

	public override WAS_PLATFORM_TYPE PlatformType { get { return WAS_PLATFORM_TYPE.PLATFORM_GOOGLE; } }

	public string GetAuthCode
	{
		get { return _authCode; }
	}

	void _AutoLogout()
	{
		if (IsAlreadyLoginPlatform()) {
			Debug.Log ("[Platform]", "#### GooglePlayPlatform AutoLogout!!!!");
			LogoutPlatform ();
		}
	}

	public override bool IsAlreadyLoginPlatform()
	{
		return Social.localUser.authenticated;
	}

	public override void LogoutPlatform ()
	{
		if (Social.localUser.authenticated == true) {
			((PlayGamesPlatform)Social.Active).SignOut ();
			Debug.Log ("[Platform]", " [GPGS]Logout by AOS");
		}
	}

	public override void Login4Platform(Action<bool> loginCallback)
	{
		Debug.Log ("[Platform]", " GooglePlayPlatform Activated!!!!");

		// Initialization and activation run on every call, before Authenticate, so Social.Active
		// is the Play Games platform when the callback fires.
		PlayGamesPlatform.InitializeInstance (ClientConfiguration);
		PlayGamesPlatform.Activate ();

		Social.localUser.Authenticate( (bool success) =>
			{
				if (success)
				{
					// Captured here so the later server login and account creation send this user
					// id.
					platform_id = Social.localUser.id;

					Debug.Log ("[Platform]", " [GPGS]Successfully Login");
					Debug.Log ("[Platform]", " [GPGS]Name : " + ((PlayGamesPlatform)Social.Active).GetUserDisplayName () );
					Debug.Log ("[Platform]", " [GPGS]ID : " + ((PlayGamesPlatform)Social.Active).GetUserId () );

					// Success is reported only after achievements finish initializing; failure is
					// reported at once.
					InitAchievement( ()=>
						{
							if(loginCallback != null)
								loginCallback.Invoke(true);
						});
				}
				else
				{
					Debug.Log ("[Platform]", " [GPGS]Failed to login!!");
					if(loginCallback != null)
						loginCallback.Invoke(false);
				}
			} );

	}

	/// <summary>
	/// Asks Play Games for a server auth code and calls exactly one delegate. A null or empty code
	/// counts as failure and leaves _authCode unchanged.
	/// </summary>
	public void RequestAuthCode(Action success, Action fail)
	{
		string result = GooglePlayGames.PlayGamesPlatform.Instance.GetServerAuthCode();

		//Auth Token을 받았습니다. 성공!!
		if (!String.IsNullOrEmpty(result))
		{
			_authCode = result;
			Debug.Log ("[Platform]", " Success to get authcode by AOS");
			if (success != null)
				success.Invoke ();
		}
		else
		{
			Debug.Log ("[Platform]", " Failed to get authcode by AOS");
			if (fail != null)
				fail.Invoke ();
		}
	}

	void _GetXignCodeSeed()
	{
		Debug.Log ("[Platform]", "[GPGS] _XignCodeSeed!!");
		_xignCodeSeed = String.Empty;
		WAS_GET_XIGNCODE_SEED wasAck = new WAS_GET_XIGNCODE_SEED ();

		// The cookie request is made from inside this reader, so it happens only if a
		// xigncode_seed field arrives.
		wasAck.resReadWasCustomDataFn += (JsonReader _reader, string _str) =>
		{
			if( _str == "xigncode_seed" )
			{
				_xignCodeSeed = JsonMapper.ToObject<string>(_reader);
				Debug.Log ("[Platform]", "[GPGS]_XignCodeSeed Seed :" + _xignCodeSeed);
				_GetXignCookie();
			}
			return WasDataResult.Success;
		};

		wasAck.Send (true);
	}

	/// <summary>
	/// Passes the seed to the native manager and asks it for a cookie; the login coroutine then
	/// waits on NativeManager.xignCodeCookie.
	/// </summary>
	void _GetXignCookie()
	{
		Singleton<NativeManager>.Instance.xignCodeSeedFormServer = _xignCodeSeed;
		Singleton<NativeManager>.Instance.U2N_GetXigncodeCookie();
	}


	protected override IEnumerator _Login4WAS(WAS_LOGIN login, Action success, Action<MasterData.WASObject_Error> failed)
	{
		Debug.Log ("[Platform]", " [GPGS]_Login4WAS");

		// Request XignCode seed code
		_GetXignCodeSeed();
		// Loops until the native side replaces the "cookie_none" value, checking every
		// _waitCheckTime seconds.
		while (Singleton<NativeManager>.Instance.xignCodeCookie == "cookie_none")
		{
			yield return new WaitForSeconds(_waitCheckTime);
		}

		login.reqData.xigncode_cookie = Singleton<NativeManager>.Instance.xignCodeCookie;
		login.reqData.platform_id = platform_id;

		Debug.Log ("[Platform]", "[GPGS]GetPhoneData : " + Singleton<PlatformManager>.Instance.nativeManager.userPhoneData);

		// RequestAuthCode calls back before returning, so both flags are already set when the loop
		// below first checks.
		bool waitingForResponse = true;
		bool authCodeFailed = false;

		// Both callbacks clear the wait. On failure this login stops here without sending,
		// and the message's button starts a fresh login.
		RequestAuthCode(
			()=> {waitingForResponse = false; login.reqData.auth_code = _authCode;},
			()=> 
				{
					authCodeFailed = true;
					waitingForResponse = false;
					Singleton<CEO>.Instance.ShowCommonMessage("Info_Msg_FailedToGetAuthCode", ()=>
						{
							if(_login4WASCoroutine != null)
							{
								StopCoroutine(_login4WASCoroutine);
								_login4WASCoroutine = null;
							}
							_login4WASCoroutine = StartCoroutine(_Login4WAS(new WAS_LOGIN(), success, failed));
						} );
				} );

		while (waitingForResponse)
		{
			yield return new WaitForSeconds (_waitCheckTime);
		}

		if (authCodeFailed)
			yield break;

		// Chains to the base coroutine with the same packet, so the fields set above are kept; the
		// base adds push and locale data and the callbacks before sending.
		yield return StartCoroutine(base._Login4WAS(login, success, failed));
	}

	public override void CreateAccountAuto(Action _onSuccess, Action _onFailed)
	{
		Debug.Log ("[Platform]", " [GPGS]_Login4WAS");
		StartCoroutine( _CreateAccountAuto( new WAS_CREATE_ACCOUNT_AUTO(), _onSuccess, _onFailed ) );
	}

	// 계정 생성 요청( 단말기 고유키)
	protected override IEnumerator _CreateAccountAuto(WAS_CREATE_ACCOUNT_AUTO createAccount, Action _onSuccess, Action _onFailed)
	{
		// Must be set before the base coroutine runs, because the base sends the packet at its
		// end.
		createAccount.reqData.platform_id = platform_id;

		yield return StartCoroutine(base._CreateAccountAuto(createAccount, _onSuccess, _onFailed));
	}


	/// <summary>
	/// When signed out, it signs in first and opens the UI only if that sign-in succeeds; a failed
	/// sign-in shows nothing. ShowLeaderboardUI follows the same pattern.
	/// </summary>
	public override void ShowAchimentUI()
	{
		if (IsAlreadyLoginPlatform() == false) 
		{
			Login4Platform( (bool success)=>
				{
					if(success)
					{
						PlayGamesPlatform.Instance.ShowAchievementsUI();
					}
				} );
		}
		else
		{
			Debug.Log("[Platform]", "GooglePlayPlatform.ShowAchimentUI()");
			PlayGamesPlatform.Instance.ShowAchievementsUI();
		}
	}

	public override void ShowLeaderboardUI()
	{
		Debug.Log ("[Platform]", string.Format ("ShowLeaderboardUI login({0})", Social.localUser.authenticated));

		if (IsAlreadyLoginPlatform() == false)
		{
			Login4Platform( (bool success)=>
				{
					if(success)
					{
						PlayGamesPlatform.Instance.ShowLeaderboardUI();
					}
				} );
		}
		else
		{
			Debug.Log("[Platform]", "GooglePlayPlatform.ShowLeaderboardUI()");
			PlayGamesPlatform.Instance.ShowLeaderboardUI();
		}
	}

	/// <summary>
	/// While signed out this returns early without invoking the callback, as do the score, load and
	/// reset methods below.
	/// </summary>
	public override void UpdateAchivementProgress (string ID, float progress, Action<bool> callback)
	{
		if (IsAlreadyLoginPlatform () == false)
			return;

		PlayGamesPlatform.Instance.ReportProgress(ID, progress, callback);
	}

	public override void UpdateLeaderboardScore (string board, long score, Action<bool> callback)
	{
		if (IsAlreadyLoginPlatform () == false)
			return;

		 Social.ReportScore(score, board, callback);
	}

	public override void LoadAchievement (Action<IAchievement[]> callback)
	{
		if (IsAlreadyLoginPlatform () == false)
			return;

		 PlayGamesPlatform.Instance.LoadAchievements(callback);
	}

	public override void ResetAchievement ()
	{
		if (IsAlreadyLoginPlatform () == false)
			return;

		// Only logs; no reset is requested from Play Games.
		Debug.Log ("[Platform]", "GooglePlayPlatform.ResetAchievement()");
	}
}
