/*
 * On state entry, asks the TimeManager to reset the time scale; no event is sent.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("게임의 속도를 원상복귀 시켜줍니다.")]
    public class GameSpeedRestore : FsmStateAction
    {
        public override void OnEnter()
        {
            Singleton<TimeManager>.Instance.ResetTimeScale();
        }
    }
}
