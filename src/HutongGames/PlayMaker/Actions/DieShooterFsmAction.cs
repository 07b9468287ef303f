/*
 * Sets the shooter's state to DIE when the FSM enters this state. The state data is taken from the
 * ShooterStateCommander on obj on the first entry and cached. Nothing changes while the data or
 * its animator is null.
 */
namespace HutongGames.PlayMaker.Actions
{
    using UnityEngine;

    [ActionCategoryAttribute("Shooter State")]
    [HutongGames.PlayMaker.TooltipAttribute("Shooter의 main State의 값을 변경하고 Die state action을 정의합니다.")]
    public class DieShooterFsmAction : FsmStateAction
    {
        public FsmGameObject obj;

        private ShooterStateData _data;

        public override void OnEnter()
        {
            _InitStateData();
            _SetState();
        }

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
                _data.state = SHOOTER_STATE.DIE;
            }
        }
    }
}
