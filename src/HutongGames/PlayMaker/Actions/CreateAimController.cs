/*
 * Resets the counter variable countFsm to 0, asks the tutorial actions to build the aim control
 * UI, and finishes the action at once.
 */
using HutongGames.PlayMaker;


namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Tutorial Extension")]
    [Tooltip("ControlArrow이름을 갖는 UI를 보여줍니다.")]
    public class CreateAimController : FsmStateAction
    {
        [RequiredField]
        public FsmInt countFsm;

        public override void OnEnter()
        {
            countFsm.Value = 0;
            TutorialActions.instance.CreateAimControlUI();
            Finish();
        }
    }
}
