/*
 * Finishes as soon as its state is entered; its state and obj fields are never read.
 */
namespace HutongGames.PlayMaker.Actions
{
    [ActionCategoryAttribute("Shooter State")]
    [TooltipAttribute("Test 용도로 만든 Action 입니다.")]
    public class TestShooterAction : FsmStateAction
    {
        [UIHint(UIHint.FsmInt)]
        public FsmInt state;
        public FsmGameObject obj;

        public override void OnEnter()
        {
            Finish();
        }
    }
}
