/*
 * On entry, turns the in-game UI camera on or off according to enable.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    public class EnableUICamera : FsmStateAction
    {
        public bool enable;

        public override void OnEnter()
        {
            GameManager.Instance.inGameUI.EnableUICamera(enable);
        }
    }
}
