/*
 * Carries a battle result, optional last-damage info and optional battle histories into
 * GameResultPopup, which reads the histories for its battle detail button.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameResultPopupData
{
    public MasterData.BattleResult battleResult;
    public MafiaPacket.LastDamageInfo lastDamageInfo;
    public List<MafiaPacket.BattleHistory> battleHistories;

    public GameResultPopupData(MasterData.BattleResult result, MafiaPacket.LastDamageInfo info = null,
        List<MafiaPacket.BattleHistory> histories = null)
    {
        battleResult = result;
        lastDamageInfo = info;
        battleHistories = histories;
    }
}
