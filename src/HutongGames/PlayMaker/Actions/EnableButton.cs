/*
 * PlayMaker action that, on state entry, enables or disables the UIButton on the button object
 * from the enable value; it does nothing without a UIButton.
 */
using UnityEngine;
using HutongGames.PlayMaker.Actions;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    public class EnableButton : FsmStateAction
    {
        public FsmGameObject button;
        public FsmBool enable;

        public EnableButton()
        {

        }

        public override void OnEnter()
        {
            UIButton btn = button.Value.GetComponent<UIButton>();
            if (null != btn)
            {
                btn.isEnabled = enable.Value;
            }
        }
    }
}
