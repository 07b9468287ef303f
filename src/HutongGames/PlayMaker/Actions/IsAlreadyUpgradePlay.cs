/*
 * On entry, sends TRUE if any owned gun's level is above 1 and FALSE otherwise, so a list of only
 * level-1 guns, or an empty list, gives FALSE.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("총기업그레이드를 했으면 TRUE, 안했으면 FALSE이벤트 실행.")]

    public class IsAlreadyUpgradePlay : FsmStateAction
    {
		public FsmEvent TRUE;
		public FsmEvent FALSE;

        public override void OnEnter()
        {
            MasterData.WAS_GunInfo[] gun_list = Singleton<LocalUserData>.Instance.gun;

            for (int i = 0; i < gun_list.Length; ++i)
            {
                if (1 < gun_list[i].gun_level)
                {
                    // An unset event is skipped, but the scan still ends at the first upgraded
                    // gun.
                    if (null != TRUE)
                    {
                        Fsm.Event(TRUE);
                    }
                    return;
                }
            }

            if (null != FALSE)
            {
                Fsm.Event(FALSE);
            }
        }
    }
}
