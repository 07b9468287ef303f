/*
 * Shows the challenge win count on the victory panel and, when the element ends, reports a victory
 * to the chat server if that count equals the playing challenge's MaxWinCount.
 */
using UnityEngine;
using MafiaPacket;
using Singleton;

public class ChallengeVictoryUI : ResultElementBaseUI
{
	public UILabel winCountLabel;

	private BattleType _type;
	
	private GameResultPopupData _curData;
	private MasterData.BattleResult _result;

	public override void UpdateUI(GameResultPopupData data, BattleType type)
	{
		_curData = data;
		_result = data.battleResult;

		// "N0" groups digits without decimals, e.g. 1234 as 1,234.
		winCountLabel.text = _result.challengeWinCount.ToString("N0");

		_type = type;
	}

	public override void EndElement()
	{
		base.EndElement();

		MasterData.WASObject_ChellengeInfo info = null;
		info = Singleton<LocalUserData>.Instance.GetPlayingChallengeInfo();

		if (info == null)
			return;

		if(_result.challengeWinCount == info.MaxWinCount)
		{
			Singleton<ChatServerClient>.Instance.SendChallengeVictory();
		}
	}
}
