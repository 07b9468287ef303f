/*
 * Opens the daily reward popup on entry; it sends no event and does not call Finish.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("출석체크 팝업을 열어줍니다.")]

    public class ShowDailyRewardPopup : FsmStateAction
    {
        public override void OnEnter()
        {
            PopupManager.Open<DailyRewardPopup>();
        }
    }
}
