/*
 * A PlayMaker action that closes the popup named by popupName through PopupManager, then finishes
 * at once.
 */
using UnityEngine;
using MAFIA;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("CutScene")]
    [Tooltip("Popup을 닫는다.")]
    public class CutSceneAction_ClosePopup : FsmStateAction
    {
        public string popupName;

        void _Close()
        {
            PopupManager.Close(popupName);
        }

        public override void OnEnter()
        {
            _Close();
            Finish();
        }
    }
}
