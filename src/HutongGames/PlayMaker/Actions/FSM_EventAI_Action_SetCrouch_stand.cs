/*
 * PlayMaker state action that writes value into crouch_stand of the ShooterAI on shooterAIObj each
 * time its state is entered, with the component looked up once and cached.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("EventAI / ShooterAI의 Crouch_stand 값을 변경하는 Action")]
    public class FSM_EventAI_Action_SetCrouch_stand : FsmStateAction
    {
        public FsmGameObject shooterAIObj;
        public float value = 0f;

        ShooterAI shooterAI;

        public override void OnEnter()
        {
            _Init();

            _SetValue();
        }

        private void _Init()
        {
            if (shooterAI == null && shooterAIObj != null && shooterAIObj.Value != null)
            {
                shooterAI = shooterAIObj.Value.GetComponent<ShooterAI>();
            }
        }

        void _SetValue()
        {
            if (shooterAI == null)
                return;

            // Keeps crouch_stand strictly between 0 and 1: -2 or 0 become 0.001, 1.5 becomes 0.999
            // and 0.4 passes unchanged. The clamped number also replaces the public value field.
            if (value <= 0.0f) value = 0.001f;
            if (value >= 1.0f) value = 0.999f;
            shooterAI.shooterAIData.crouch_stand = value;
        }
    }
}
