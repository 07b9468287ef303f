/*
 * Sends a Toggle event to the assigned PlayMaker state machine when the menu is toggled; with no
 * machine set it does nothing.
 */
using BeaconTool;
using HutongGames.PlayMaker;
using MafiaDebug;
using UnityEngine;

public class MoneyBarMenu : MonoBehaviour
{
    public PlayMakerFSM fsm;

    public void OnToggleMenu()
    {
        if ( fsm != null )
        {
            fsm.SendEvent( "Toggle" );
        }
    }
}
