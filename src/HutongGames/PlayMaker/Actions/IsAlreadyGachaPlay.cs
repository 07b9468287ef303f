/*
 * Sends TRUE on entry if any of the user's guns reports EnoughCards, otherwise FALSE; an empty gun
 * list gives FALSE.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("가챠를 플레이 했는지 확인합니다.")]

    public class IsAlreadyGachaPlay : FsmStateAction
    {
		public FsmEvent TRUE;
		public FsmEvent FALSE;

        public override void OnEnter()
        {
			MasterData.WAS_GunInfo[] gun_list = Singleton<LocalUserData>.Instance.gun;

			// The scan stops at the first match.
			for (int i = 0; i < gun_list.Length; ++i)
			{
				if (gun_list[i].EnoughCards())
				{
					Fsm.Event(TRUE);
					return;
				}
			}
			
			Fsm.Event(FALSE);
		}
    }
}
