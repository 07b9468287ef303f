/*
 * Sets which in-game UI elements show on state entry: AllUI hands control to SetAllInGameUI and
 * ignores the other flags; otherwise each flag is passed in field order to ShowInGameUI.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("인게임에 출력되는 UI를 조절합니다.")]
    public class ControlToInGameUI : FsmStateAction
    {
        public bool AllUI;
        public bool hp = false;
        public bool fire = false;
        public bool skill = false;
        public bool skillButton1 = false;
        public bool skillButton2 = false;
        public bool skillButton_throw = false;
        public bool charging = false;
        public bool menu = false;
        public bool pve = false;
        public bool gun_swap = false;


        public override void OnEnter()
        {
            if (AllUI == true)
            {
                TutorialActions.instance.SetAllInGameUI();
            }
            else
            {
                // The flags default to false, so any element not ticked is passed as false.
                TutorialActions.instance.ShowInGameUI(hp, fire, skill, skillButton1, skillButton2, skillButton_throw, charging, menu,pve,gun_swap);
            }
		}
	}
}
