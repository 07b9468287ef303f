using UnityEngine;

public static class NET_CONST
{
	// Was 에러시 3회 시도 하기로 함
	public const int MAX_WAS_ERROR_TRY = 3;
	/// <summary>
	/// These codes are static fields, not const, so any code can reassign them at runtime.
	/// </summary>
	public static int MATCH_SERVER_MATCH_COMPLETE = 200;
	public static int MATCH_SERVER_REQUEST_AI = 400;
}
