/*
 * Shows a red dot when any league PvP box is past its openable time by server clock but still has
 * status 1. The check runs once each time the object is enabled.
 */
using UnityEngine;
using Singleton;

public class BattleButtonIndicator : MonoBehaviour {
	public GameObject objectRedDot;
	

	
	private void OnEnable()
	{
		objectRedDot.SetActive(false);
		for (int i = 0; i < Singleton<LocalUserData>.Instance.league_pvp_box.Length; i++)
		{
			if (Util.GetTimeDiffFromServer(Singleton<LocalUserData>.Instance.league_pvp_box[i].league_pvp_box_openable_datetime).TotalSeconds <= 0 && Singleton<LocalUserData>.Instance.league_pvp_box[i].league_pvp_box_status == 1)
			{
				//열수있는데.. status 가 변하지않았다..
				objectRedDot.SetActive(true);
				break;
			}			
		}
	}
}
