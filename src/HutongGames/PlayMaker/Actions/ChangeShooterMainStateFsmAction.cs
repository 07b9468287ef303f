/*
 * On entering, sets the shooter's state to the FSM's integer cast to SHOOTER_STATE. The state data
 * is fetched once from the ShooterStateCommander on obj and cached.
 */
namespace HutongGames.PlayMaker.Actions
{
    [ActionCategoryAttribute("Shooter State")]
    [TooltipAttribute("Shooter의 Main State의 값을 변경합니다.")]
    public class ChangeShooterMainStateFsmAction : FsmStateAction
    {
        [UIHint(UIHint.FsmInt)]
        public FsmInt state;
        public FsmGameObject obj;

        private ShooterStateData _data;

        public override void OnEnter()
        {
            _SetStateData();

            // Nothing is written while the data or its animator is null.
            if (_data != null && _data.animator != null)
            {
                _data.state = (SHOOTER_STATE)state.Value;
            }
        }

        private void _SetStateData()
        {
            if (_data == null)
            {
                _data = obj.Value.GetComponent<ShooterStateCommander>().shooterStateData;
            }
        }
    }
}
