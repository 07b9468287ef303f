/*
 * Carries the battle type that RequestFriendlyBattlePopup reads to choose between its family and
 * single-user flows.
 */
using MAFIA;
using UnityEngine;

#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0414 // private field assigned but not used.

public class RequestFriendlyBattlePopupData
{
    public MAFIA.FRIENDLY_BATTLE_TYPE battleType;
    public RequestFriendlyBattlePopupData(FRIENDLY_BATTLE_TYPE battle_type)
    {
        battleType = battle_type;
    }
}
