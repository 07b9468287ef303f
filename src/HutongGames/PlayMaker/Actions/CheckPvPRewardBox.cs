/*
 * Fires HaveRewardBoxEvent when the local user's league PvP box array is non-null and non-empty,
 * and EmptyRewardBoxEvent when it is null or empty.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("PVP 보상 박스가 있는지 체크합니다.")]
    public class CheckPvPRewardBox : FsmStateAction
    {
        public FsmEvent HaveRewardBoxEvent;
        public FsmEvent EmptyRewardBoxEvent;

        public override void OnEnter()
        {
            if (LocalUserData.Instance.league_pvp_box != null && LocalUserData.Instance.league_pvp_box.Length > 0)
            {
                Fsm.Event(HaveRewardBoxEvent);
            }
            else
            {
                Fsm.Event(EmptyRewardBoxEvent);
            }
        }
    }
}
