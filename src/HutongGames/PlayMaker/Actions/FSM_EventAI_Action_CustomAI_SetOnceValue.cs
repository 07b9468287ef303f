/*
 * PlayMaker state action that sets OnceValue on the CustomAIDataSet found on customAIObj each time
 * its state is entered, caching the component after the first successful lookup.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("EventAI / Custom AI의 OnceValue값을 변경하는 Action")]
    public class FSM_EventAI_Action_CustomAI_SetOnceValue : FsmStateAction
    {
        public FsmGameObject customAIObj;
        public float value = 0f;

        CustomAIDataSet customAI;

        public override void OnEnter()
        {
            _Init();

            _AddValue();
        }

        private void _Init()
        {
            if (customAI == null && customAIObj != null && customAIObj.Value != null)
            {
                customAI = customAIObj.Value.GetComponent<CustomAIDataSet>();
            }
        }

        void _AddValue()
        {
            if (customAI == null)
                return;

            // Plain assignment, not an addition: repeated entries leave OnceValue equal to value.
            customAI.OnceValue = value;
        }
    }
}
