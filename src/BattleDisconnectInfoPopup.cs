/*
 * Shows a delayed-battle-leave message, choosing the local-player text or the enemy text from the
 * Player found on the GameObject passed as data.
 */
using UnityEngine;
using MAFIA;

public class BattleDisconnectInfoPopup : PopupBase
{
    public MAFIA.Player player;

    public UILabel Label;

    public override void OnOpenEnter(object data, System.Action callback)
    {
        var functionButtonParam = data as GameObject;
        // If data is not a GameObject, the player assigned earlier is used as it stands.
        if (functionButtonParam != null)
        {
            player = functionButtonParam.GetComponent<Player>();
        }

        if (player.playerInfo.playerData.controlledTarget)
        {
            Label.text = Localization.Get("DELAY_LEAVE_BATTLE_ME");
        }
        else
        {
            Label.text = Localization.Get("DELAY_LEAVE_BATTLE_ENEMY");
        }


        Opened = true;
        base.OnOpenEnter(data, callback);
    }
}
