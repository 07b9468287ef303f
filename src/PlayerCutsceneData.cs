/*
 * Plays a cutscene through a PlayMaker state machine, gives it the owning player, and when it ends
 * runs the callback and hides itself. Without a state machine, Enable ends the cutscene at once.
 */
using System;
using MAFIA;
using UnityEngine;
using HutongGames.PlayMaker;

[Serializable]
public class PlayerCutsceneData : MonoBehaviour
{
    public PlayMakerFSM fsm;

    public Action endCallback;

    public void Enable()
    {
        this.gameObject.SetActive(true);
        if (fsm == null)
        {
            OnEnd();
            return;
        }
        fsm.gameObject.SetActive(true);
    }

    public void Disable()
    {
        this.gameObject.SetActive(false);
    }

    public void OnEnd()
    {
        if (endCallback != null)
        {
            // The callback runs before Disable, while the object is still active.
            endCallback();
        }

        Disable();
    }

    public void InitData(Player player)
    {
        if (fsm == null)
            return;

        // Stores the player's game object in the state machine's "OwnerPlayer" variable.
        fsm.FsmVariables.GetFsmGameObject("OwnerPlayer").Value = player.gameObject;
    }
}
