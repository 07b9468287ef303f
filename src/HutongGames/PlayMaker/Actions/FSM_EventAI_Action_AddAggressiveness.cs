/*
 * PlayMaker state action that adds addValue to the aggressiveness of the ShooterAI on shooterAIObj
 * each time its state is entered. The component is looked up once and cached, and without the
 * object or component the action does nothing.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("EventAI / ShooterAI의 Aggressive 값을 변경하는 Action")]
    public class FSM_EventAI_Action_AddAggressiveness : FsmStateAction
    {
        public FsmGameObject shooterAIObj;
        public float addValue = 0f;

        ShooterAI shooterAI;

        public override void OnEnter()
        {
            _Init();

            _AddValue();
        }

        private void _Init()
        {
            if (shooterAI == null && shooterAIObj != null && shooterAIObj.Value != null)
            {
                shooterAI = shooterAIObj.Value.GetComponent<ShooterAI>();
            }
        }

        void _AddValue()
        {
            if (shooterAI == null)
                return;

            // Additive and unclamped: two entries with addValue 0.1 take 0.5 to 0.7, and a
            // negative addValue lowers it.
            shooterAI.shooterAIPersonalData.aggressiveness += addValue;
        }
    }
}
