/*
 * Passes the FX object, target team, character type and position type to the tutorial actions to
 * attach the effect, then fires Finished if it is set.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("FX오브젝트를 특정 위치에 붙입니다..")]
    public class CreateFX : FsmStateAction
    {
        [RequiredField]
        public FsmGameObject FXobject;
        public MAFIA.BATTLE_TEAM target;
        public MAFIA.CharType type;
        public BATTLE_EFFECT_POSITION_TYPE positionType;
        public FsmEvent Finished;

        public override void OnEnter()
        {
            TutorialActions.instance.CreateFX(target, type, positionType, FXobject.Value);

            if (Finished != null)
            {
                Fsm.Event(Finished);
            }
        }
    }
}
