/*
 * Describes the FAQ help-desk request: the address is chosen by build type and the query template
 * by device language, with a 5-second timeout value and a retry maximum of 2.
 */
using UnityEngine;
using Singleton;

public class PelvedexFAQService : PelvedexServicePlatform 
{
	protected override string     url         
	{
		get
		{
			if( Singleton<BuildManager>.Instance.MafiaBuildType == BuildManager.BuildType.INTA_QA )
			{
				return "https://helpdesk.game.example/";
			}
			else if( Singleton<BuildManager>.Instance.MafiaBuildType == BuildManager.BuildType.SERVER_QA )
			{
				return "https://helpdesk.game.example/";
			}
			
			return "https://helpdesk.game.example/";
		}
	}
	
	public override string        parameter   
	{ 
		get 
		{
			// Korean locales keep the $GAME_NAME$ placeholder. Other languages carry a fixed
			// game_name value. The remaining $...$ tokens stay in the string as placeholders.
			if(Singleton<NativeManager>.Instance.nativeController.NativeLocale.LanguageCode == "ko")
				return "user_app_id=$GUSN$&game_name=$GAME_NAME$&user_nickname=$USER_NICKNAME$&device_info=$DEVICE_INFO$&game_ver=$VERSION$&os_ver=$OS_VER$&platform=$PLATFORM$";
			else
				return "user_app_id=$GUSN$&game_name=1473220470&user_nickname=$USER_NICKNAME$&device_info=$DEVICE_INFO$&game_ver=$VERSION$&os_ver=$OS_VER$&platform=$PLATFORM$";
		} 
	}
	
	protected override float      timeOutSecond   { get { return 5.0f; } }
	protected override int        retryCountMax   { get { return 2; } }
}

public class PelvedexFAQResult : PelvedexServiceResult
{
}
