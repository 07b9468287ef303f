/*
 * Fills the challenge defeat result panel, showing last-damage details when present and hiding the
 * dice section once three or more losses are counted or the playing challenge's mode_type is
 * "UserData".
 */
using UnityEngine;
using MafiaPacket;
using Singleton;

public class ChallengeDefeatUI : ResultElementBaseUI
{
	public LastDamageInfoUI lastDamageInfo;
	public GameObject dicePivot;

	private GameResultPopupData _curData;
	private MasterData.BattleResult _result;

	public override void UpdateUI(GameResultPopupData data, BattleType type)
	{
		_curData = data;
		_result = _curData.battleResult;

		if (_curData.lastDamageInfo != null)
		{
			lastDamageInfo.Init(_curData.lastDamageInfo);
		}
		var challageInfo = Singleton<LocalUserData>.Instance.GetPlayingChallengeInfo();

		if (_result.challengeLoseCount >= 3 || challageInfo.mode_type == "UserData" )
		{
			dicePivot.SetActive(false);
		}
	}
}
