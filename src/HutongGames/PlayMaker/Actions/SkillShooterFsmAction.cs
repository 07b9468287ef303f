/*
 * Sets the shooter's state to SKILL when the FSM enters this state. The state data is fetched once
 * from the ShooterStateCommander on obj and cached. Nothing is written while the data or its
 * animator is null.
 */
namespace HutongGames.PlayMaker.Actions
{
    using UnityEngine;

    [ActionCategoryAttribute("Shooter State")]
    [HutongGames.PlayMaker.TooltipAttribute("Shooter의 Sub State의 값을 변경하고 Skill state action을 정의합니다.")]
    public class SkillShooterFsmAction : FsmStateAction
    {
        public FsmGameObject obj;

        ShooterStateData _data;

        private void _InitStateData()
        {
            if (_data == null)
            {
                _data = obj.Value.GetComponent<ShooterStateCommander>().shooterStateData;
            }
        }

        private void _SetState()
        {
            if (_data != null && _data.animator != null)
            {
                _data.state = SHOOTER_STATE.SKILL;
            }
        }

        public override void OnEnter()
        {
            _InitStateData();
            _SetState();
        }
    }
}
