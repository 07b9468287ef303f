/*
 * Starts web service requests and checks the startup UDW response. Each Request method builds a
 * fresh service object and runs it in RunService, which waits for the service's download, hides
 * the loading indicator where used, and passes the finished service to the caller's callback.
 * GetPelvedexServiceParam fills $...$ placeholders from user, device and platform data, and
 * GetMD5HashString hashes the filled text. StartCheckUDWCoroutine requests UDW, stores the result
 * in fttresult and the CDN info, then acts on the result code before calling the success callback.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using LitJson;
using System.Text;
using Singleton;
using Debug = MafiaDebug.Debug;

public class PelvedexRequestManager : Singleton<PelvedexRequestManager>
{
	public delegate void PelvedexServiceResult(PelvedexServicePlatform result);

	public static		string		PELVEDEX_SSN_VALUE		= "1022";
	public PelvedexUDWResult fttresult;

	private bool		_EnableNoticeBoard;
	
	/// <summary>
	/// The notice board counts as enabled only when both the flag given to Init and the CEO flag,
	/// which _UDWResultCheck sets from the version status, are true.
	/// </summary>
	public bool			GetNoticeBoardState	{ get { return _EnableNoticeBoard && Singleton<CEO>.Instance.active_noticeBoard; } }

	public void		Init(bool pelvedexNoticeState)
	{
		// Clearing fttresult keeps a UDW result from an earlier run from being reused.
		fttresult = null;
		_EnableNoticeBoard	= pelvedexNoticeState;	
	}

	public void       RequestFAQPopupUrl(PelvedexServiceResult result)
	{
		StartCoroutine(RunService(new PelvedexFAQService(), result));
	}

	public void       RequestExitPopupUrl(PelvedexServiceResult result)
	{
		StartCoroutine(RunService(new PelvedexExitService(), result));
	}

	public void       RequestInfoUrl(PelvedexServiceResult result)
	{
		StartCoroutine(RunService(new PelvedexInfoTERMService(), result));
	}

	public void       RequestPrivacyUrl(PelvedexServiceResult result)
	{
		StartCoroutine(RunService(new PelvedexPrivacyGuideTERMService(), result));
	}

	public void RequestUDW(PelvedexServiceResult result, System.Action connectFail = null)
	{
		StartCoroutine(RunService(new PelvedexUDWService(), result, connectFail));
	}

	public void       RequestGunForumUrl(uint gunCode, PelvedexServiceResult result)
	{
		StartCoroutine(RunService(new PelvedexForumService(gunCode), result));
	}

	/// <summary>
	/// connectFail runs only when the service reports a connection failure, and result runs
	/// afterwards in either case, so on failure both callbacks can fire.
	/// </summary>
	IEnumerator RunService(PelvedexServicePlatform service, PelvedexServiceResult result, System.Action connectFail = null)
	{
		yield return StartCoroutine(service.CreateWWW());

		if (service.UseLoadingIndicator)
		{
			// Called with false once the request has finished, only for services that use the
			// loading indicator.
			Singleton<CEO>.Instance.ShowLoadingIndicator(false);
		}

		if (service.IsConnectFail && connectFail != null)
		{
			connectFail();
		}

		if (result != null)
		{
			result(service);
		}
	}

	//UDW에서 사용.
	public string     GetPelvedexServiceParam(string parameter)
	{
		// Each row pairs a placeholder with its value. $MARKET$ and $PLATFORM$ both take the
		// market code. $GUSN$ is empty when account_idx is 0. $MISSIONID$ is "1" without an
		// account and "2" with one. Only the nickname is URL-escaped.
		string[][] substitutes = 	new string[][] 
		{ 
			new string[]{"$SSN$", PELVEDEX_SSN_VALUE },
			new string[]{"$MARKET$", _GetMarketCode().ToString()},
			new string[]{"$USER_NICKNAME$", WWW.EscapeURL(Singleton<LocalUserData>.Instance.user_nickname)},
			new string[]{"$GAME_NAME$", "1474271887"},			
			new string[]{"$LEVEL$", string.Format("Lv.{0}", Singleton<LocalUserData>.Instance.user_level.ToString())},
			new string[]{"$DEVICE_INFO$", SystemInfo.deviceModel},
			new string[]{"$OS_VER$", SystemInfo.operatingSystem},
			new string[]{"$PLATFORM$", _GetMarketCode().ToString()},
			new string[]{"$VERSION$", Application.version},
			new string[]{"$BUNDLEID$", Application.identifier},
			new string[]{"$GUSN$", Singleton<LocalUserData>.Instance.account_idx == 0 ? string.Empty : Singleton<LocalUserData>.Instance.account_idx.ToString()},
			new string[]{"$LANG$", MAFIA.mfLocaleInfo.GetLanguageStringForUDW(Singleton<CEO>.Instance.language ) },
			new string[]{"$WORLD$", "1"},
			new string[]{"$DEVICEUNIQUEID$", SystemInfo.deviceUniqueIdentifier},		
			new string[]{"$PFUSN$", Singleton<PlatformManager>.Instance.GetNowPlatform == null ? string.Empty : Singleton<PlatformManager>.Instance.GetNowPlatform.platform_id },
			new string[]{"$ZONE$", "1" },
			new string[]{"$PTYPE$", _GetPlatformCode().ToString() },
			new string[]{"$COUNTRY$", Singleton<CEO>.Instance.CountryCode.ToString() },
			new string[]{"$MISSIONID$", Singleton<LocalUserData>.Instance.account_idx == 0 ? "1" : "2"}
		};
		foreach(string[] s in substitutes)
		{
			// Replacements run in array order and replace every occurrence, so
			// "game_ver=$VERSION$" becomes "game_ver=" followed by Application.version.
			// Placeholders without a row are left unchanged.
			parameter 		= parameter.Replace(s[0], s[1]);
		}
		return parameter;
	}

	/// <summary>
	/// Fills the placeholders first, then hashes the UTF-8 bytes with MD5 and writes each of the 16
	/// bytes as two lowercase hex digits, giving a 32-character string.
	/// </summary>
	public string		GetMD5HashString(string data)
	{
		string subStr_data = GetPelvedexServiceParam(data);
		
		MD5 md5 = MD5.Create();
		byte[] hashBytes = md5.ComputeHash(Encoding.UTF8.GetBytes(subStr_data));
		StringBuilder sb = new StringBuilder();
		for( int i = 0; i < hashBytes.Length; i++ )
			sb.AppendFormat("{0:x2}", hashBytes[i]);
		return sb.ToString();
	}

	public System.Collections.IEnumerator StartCheckUDWCoroutine(System.Action successCallBack)
	{
		// When UDW is off, the callback runs at once and no request is made.
		if(Singleton<BuildManager>.Instance.useUDW)
		{
			bool StatusLoadDone		= false;
			fttresult = null;
			
			yield return null;
			
			Singleton<PelvedexRequestManager>.Instance.RequestUDW(new PelvedexServiceResult((PelvedexServicePlatform result)=>{
				
				if( result.IsError )
				{
					Singleton<CEO>.Instance.ShowCannotConnectServer();
				}
				else
				{
					fttresult	= result.Result as PelvedexUDWResult;
					
					// The ext field becomes the CDN address before the result code is checked.
					Singleton<CDNManager>.Instance.udwInfo.cdn_address = fttresult.ext;

					Debug.Log("[Platform]", string.Format("## fttresult / Code : {0}", fttresult.Code ));
					Debug.Log("[Platform]", string.Format("## fttresult / Url : {0}", fttresult.Url ));
					Debug.Log("[Platform]", string.Format("## fttresult / Msg : {0}", fttresult.Msg ));
					
					if(fttresult.data != null)
					{
						Debug.Log("[Platform]", string.Format("## fttresult / data : {0}", fttresult.data.ToString() ));
					}
					
					Debug.Log("[Platform]", string.Format("## fttresult / ext : {0}", fttresult.ext ));
					
					// Only this success branch sets the flag that ends the polling loop below. The
					// error and connect-failure paths show the cannot-connect message instead.
					StatusLoadDone	= true;
				}
				
			}),
			delegate()
			{
				Singleton<CEO>.Instance.ShowCannotConnectServer();
			});
			
			while(!StatusLoadDone)
				yield return new WaitForSeconds(0.5f);
			
			//UDW 결과 처리
			
			bool		IsResultOK	= _UDWResultCheck(fttresult);
			
			// Codes 1 and 2 make the check return false, so the coroutine waits here and never
			// calls successCallBack. The popup's OK button either quits or opens result.Url.
			while(!IsResultOK)
				yield return new WaitForSeconds(0.5f);
			
			if(successCallBack != null)
			{
				successCallBack();
			}
		}
		else
		{
			if(successCallBack != null)
			{
				successCallBack();
			}
		}

	}
	
	private bool _UDWResultCheck(PelvedexUDWResult result)
	{
		// A missing result counts as passing. The parsed code picks the action. For example, code
		// 0 with versionStatus "5" sets serverURL to result.Url and turns off the notice board and
		// plug flags, while any other or empty status turns the notice board on.
		if(result == null)
			return true;
		
		switch(int.Parse(result.Code))
		{
		
		//정상
		case 0:
			
			Singleton<BuildManager>.Instance.serverURL	= result.Url;
			
			if(!string.IsNullOrEmpty(result.versionStatus))
			{
				if(result.versionStatus.Equals("5"))
				{
					Singleton<CEO>.Instance.active_noticeBoard= false;
					Singleton<CEO>.Instance.active_naverPlug  = false;
					
				}
				else
				{
					Singleton<CEO>.Instance.active_noticeBoard= true;
				}
			}
			else
			{
				Singleton<CEO>.Instance.active_noticeBoard= true;
			}
			
			return true;
		//UDW로 게임종료
		case 1:
			
			PopupManager.InfoOK(result.Msg,
			delegate()
			{
				Singleton<CEO>.Instance.QuitGame();
			});
			return false;
			
		//시스템 상태  2.마켓 업데이트
		case 2:		
			
			PopupManager.InfoOK(result.Msg,
			delegate()
			{
				Application.OpenURL(result.Url);
			});
			
			return false;						
			
		//Global state -2.전체 공지
		case -2:
			// Code -2 shows a notice whose OK quits the game but still returns true, so the
			// startup success callback runs while the notice is open.
			PopupManager.Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.OK, result.Msg,
			delegate()
			{
				Singleton<CEO>.Instance.QuitGame();
			}, null));
			
			Debug.Log("[Platform]", string.Format("UDW Error CODE : {0}, MSG : {1}", result.Code, result.Msg));
			return true;
		// Codes not listed pass without any action.
		default:
			return true;
		}
	}
	
	//현재 로그인한 VendorCode를 가져와야 한다.
	private int _GetPlatformCode()
	{
		// With no current platform the code is 0. The six listed platform types are returned as
		// their own enum values, and every other type maps to PLATFORM_ETC.
		if(Singleton<PlatformManager>.Instance.GetNowPlatform == null)
			return 0;
		
		WAS_PLATFORM_TYPE	platfrom			= Singleton<PlatformManager>.Instance.GetNowPlatform.PlatformType;
		WAS_PLATFORM_TYPE	analyticsProvider	= WAS_PLATFORM_TYPE.PLATFORM_ETC;
		
		if(platfrom == WAS_PLATFORM_TYPE.PLATFORM_KAKAO ||
		   platfrom == WAS_PLATFORM_TYPE.PLATFORM_LINE ||
		   platfrom == WAS_PLATFORM_TYPE.PLATFORM_FACEBOOK ||
		   platfrom == WAS_PLATFORM_TYPE.PLATFORM_GUEST ||
		   platfrom == WAS_PLATFORM_TYPE.PLATFORM_GAMECENTER ||
		   platfrom == WAS_PLATFORM_TYPE.PLATFORM_GOOGLE)
		{
			analyticsProvider	= platfrom;
		}
		else
		{
			analyticsProvider	= WAS_PLATFORM_TYPE.PLATFORM_ETC;
		}
		
		return (int)analyticsProvider;
	}
	
	private int _GetMarketCode()
	{
		MAFIA.UDW_MARKET_CODE marketCode = MAFIA.UDW_MARKET_CODE.NONE;

		// The market code is set to GOOGLE_PLAY_STORE on every call and returned as its int value.
		marketCode	= MAFIA.UDW_MARKET_CODE.GOOGLE_PLAY_STORE;
		
		return (int)marketCode;
	}
	
	/// <summary>
	/// Editor context-menu entry that runs the UDW check with no success callback.
	/// </summary>
	[ContextMenu("UDW TEST")]
	public void UDW_TEST()
	{
		StartCoroutine(Singleton<PelvedexRequestManager>.Instance.StartCheckUDWCoroutine(null));
	}
}
