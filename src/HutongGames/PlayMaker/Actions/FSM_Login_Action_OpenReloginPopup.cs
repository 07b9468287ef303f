/*
 * Shows a relogin popup whose OK or close finishes the state. Once the number of entries exceeds
 * countForGameClose, it shows an end-game popup instead, whose OK or close quits the game.
 */
using HutongGames.PlayMaker.Actions;
using Singleton;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Login Event")]
    public class FSM_Login_Action_OpenReloginPopup : FsmStateAction
    {
        int _nowCount = 0;

        public int countForGameClose = 3;

        public override void OnEnter()
        {
            _nowCount++;
            MafiaAnswer.Log("Login Flow", "OpenReloginPopup Enter");
            _OpenPopup();
        }

        public override void OnExit()
        {
            MafiaAnswer.Log("Login Flow", "OpenReloginPopup End");
        }

        void _OpenPopup()
        {
            // With the default of 3, entries one to three show the relogin popup and the fourth
            // entry shows the end-game popup, since 3 < 4. _nowCount is never reset.
            if (countForGameClose < _nowCount)
            {
                string _info = Localization.Get("Popup_Info_EndGame_Platform");
                PopupManager.Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.OK, _info, _EndGameOK), null, _EndGameClose);
            }
            else
            {
                string _info = Localization.Get("Popup_Info_Relogin_Platform");
                PopupManager.Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.OK, _info, _ReloginOK), null, _ReloginClose);
            }
        }

        /// <summary>
        /// Close handlers forward to the OK handlers, so dismissing the popup has the same effect
        /// as pressing OK.
        /// </summary>
        void _EndGameClose(PopupBase popup)
        {
            _EndGameOK();
        }

        void _EndGameOK()
        {
            CEO.Instance.QuitGame();
        }

        void _ReloginClose(PopupBase popup)
        {
            _ReloginOK();
        }

        void _ReloginOK()
        {
            Finish();
        }
    }
}
