/*
 * On start, logs the login flow only when arriving from the login zone, then tells the radio
 * station that loading has finished.
 */
using UnityEngine;

/// <summary>
/// [2017-01-11] 
/// 로비 씬의 값 초기화
/// </summary>
public class LobbySceneController : MonoBehaviour
{
	void Start()
	{
		if (mfSceneManager.Instance.prevZone == GAME_ZONE_TYPE.Login)
		{
			MafiaAnswer.Log("Login Flow", "LobbyScene");
		}

		MafiaDebug.Debug.Log("[Platform]", " LobbySceneController Loaded");
		RadioStation.LoadCompleteInTitleZone();
	}
}
