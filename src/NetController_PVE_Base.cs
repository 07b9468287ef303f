/*
 * Shared PVE controller base holding a battle type that starts as NONE.
 */
using UnityEngine;
using MafiaPacket;
using MAFIA;

public class NetController_PVE_Base : NetControllerBase
{
    public BattleType battleType = BattleType.NONE;

    public NetController_PVE_Base()
    {
    }



}
