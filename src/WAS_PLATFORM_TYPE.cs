/// <summary>
/// Sign-in platform of an account, as the web API numbers it. PLATFORM_NONE is 0 because a
/// "lastLoggedinPlatform" pref of 0 means no earlier login.
/// </summary>
public enum WAS_PLATFORM_TYPE
{
	PLATFORM_NONE = 0,
	PLATFORM_GUEST,
	PLATFORM_GOOGLE,
	PLATFORM_GAMECENTER,
	PLATFORM_FACEBOOK,
	PLATFORM_KAKAO,
	PLATFORM_LINE,
	PLATFORM_TEST,
	PLATFORM_ETC,
}
