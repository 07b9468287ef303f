/*
 * On state entry, calls the tutorial actions' GameStart with isDelay and sends no event.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("딜레이를 시키고 있던 게임을 진행시켜줍니다.")]
    public class GameStart : FsmStateAction
    {
        public bool isDelay;
        public override void OnEnter()
        {
            TutorialActions.instance.GameStart(isDelay);
        }
    }
}
