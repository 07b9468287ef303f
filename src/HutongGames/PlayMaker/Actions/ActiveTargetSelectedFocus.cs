/*
 * PlayMaker state action that shows or hides a battle unit's "selectedFocus" child object. An
 * object already held in target is toggled directly; otherwise it takes any player on the given
 * team, gets that player's unit of the given type, finds the child, and stores it in target so
 * later entries skip the search.
 */
using UnityEngine;

using HutongGames.PlayMaker;

using MAFIA;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("특정 상대에게 있는 포커싱 오브젝트를 제어합니다. 타겟에 값이 있다면 즉시적용하지만 없다면 찾은 후 적용하며 타겟에 저장합니다.")]
    public class ActiveTargetSelectedFocus : FsmStateAction
    {
        public FsmGameObject target;

        public BATTLE_TEAM team;

        public MAFIA.CharType type;

        public FsmBool active;
        /// <summary>
        /// 끝나는 것 처럼 보임! 원래는 끝났다는 프로세스이나, 다음 버튼으로 처리함.
        /// </summary>
        public FsmEvent Finished;
        public override void OnEnter()
        {
            if (target.Value != null)
            {
                target.Value.SetActive(active.Value);
            }
            else
            {
                MAFIA.Player player = Singleton.Singleton<BattlePlayerManager>.Instance.GetAnyPlayer(team);
                if (player != null)
                {
                    Unit unit = player.GetUnit(type);
                    // Returning here also skips Finished, so with no unit of this type the state
                    // raises no event; a missing player or child still reaches Finished.
                    if (unit == null) return;

                    Transform result = unit.transform.Find("selectedFocus");
                    if (result != null)
                    {
                        // Stored in the FSM variable so the next entry toggles it without
                        // searching.
                        target.Value = result.gameObject;
                        target.Value.SetActive(active.Value);
                    }
                }
            }
            if (Finished != null)
                Fsm.Event(Finished);
        }
    }
}
