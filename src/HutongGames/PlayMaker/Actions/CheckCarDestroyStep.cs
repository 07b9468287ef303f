/*
 * Fires Currect when the tutorial actions report the chosen car damage step; OnEnter registers
 * Check for the mapped event type and OnExit unregisters the same pair.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("차량파괴단계를 체크합니다.")]
    public class CheckCarDestroyStep :FsmStateAction
    {
        [RangeAttribute(1, 3)]
        public int Step;
        public FsmEvent Currect;

        /// <summary>
        /// Kept in a field so OnExit unregisters the very delegate instance that OnEnter
        /// registered.
        /// </summary>
        System.Action<object> callback;
        BATTLE_EVENT_TYPE type = BATTLE_EVENT_TYPE.SHOOTER_STAND;


        public override void OnEnter()
        {
            callback = new System.Action<object>(Check);
            // Step 1 maps to SHOOTER_STAND and steps 2 and 3 to the car damage states; any other
            // value keeps the previous type.
            switch (Step)
            {
                case 1: type = BATTLE_EVENT_TYPE.SHOOTER_STAND; break;
                case 2: type = BATTLE_EVENT_TYPE.CAR_DAMAGE_STATE02; break;
                case 3: type = BATTLE_EVENT_TYPE.CAR_DAMAGE_STATE03; break;
            }
            TutorialActions.instance.RegistCarDamagedLevelCallback(type, callback);
        }

        public override void OnExit()
        {
            TutorialActions.instance.UnregistCarDamagedLevelCallback(type, callback);
        }

        void Check(object state)
        {
            if (Currect != null)
            {
                Fsm.Event(Currect);
            }
        }
    }
}
