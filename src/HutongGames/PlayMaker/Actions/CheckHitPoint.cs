/*
 * Counts hit callbacks from the tutorial actions and shows progress as current/target on a
 * UILabel, firing finished once the count reaches CheckAmount. OnEnter resets the count, draws the
 * first text and registers UpdateUI; OnExit, or reaching the goal, unregisters it.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("엔진과 해드샷을 카운드합니다.")]
    public class CheckHitPoint : FsmStateAction
    {
        public FsmInt CheckAmount;
        public FsmGameObject labelObject;
        public FsmString localizationKey;

        public FsmEvent finished;

        int currentAmount = 0;

        System.Action<object> callback;

        UILabel label;

        public override void OnEnter()
        {
            currentAmount = 0;
            label = labelObject.Value.GetComponent<UILabel>();

            // With a localization key, the key's format receives the count and the target; without
            // one, a fixed text shows them, e.g. 0/5 at entry.
            if (!string.IsNullOrEmpty(localizationKey.Value))
                label.text = Localization.Format(localizationKey.Value, currentAmount, CheckAmount.Value);
            else
                label.text = string.Format("약점어태크\n{0}/{1}", currentAmount, CheckAmount.Value);

            callback = new System.Action<object>(UpdateUI);
            TutorialActions.instance.RegistHitPointCallback(callback);
        }

        public override void OnExit()
        {
            TutorialActions.instance.UnregistHitPointCallback(callback);
        }

        public void UpdateUI(object unitID)
        {
            // Each callback adds one, whatever unit ID it carries.
            currentAmount++;

            if (!string.IsNullOrEmpty(localizationKey.Value))
                label.text = Localization.Format(localizationKey.Value, currentAmount, CheckAmount.Value);
            else
                label.text = string.Format("약점어태크\n{0}/{1}", currentAmount, CheckAmount.Value);

            // With CheckAmount 3 the third hit meets the goal; unregistering first stops further
            // counting before the state changes.
            if (finished != null && currentAmount >= CheckAmount.Value)
            {
                TutorialActions.instance.UnregistHitPointCallback(callback);
                Fsm.Event(finished);
            }
        }
    }
}
