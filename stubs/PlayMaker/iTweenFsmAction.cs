// Stand-in for PlayMaker (HutongGames.PlayMaker): iTweenFsmAction, the base of tween actions.
namespace HutongGames.PlayMaker
{
	// The tweens here are run by the actions themselves; no iTween tween is started, so there is
	// no tween to hook on entry or to stop on exit.
	public abstract class iTweenFsmAction : FsmStateAction
	{
		protected void OnEnteriTween(FsmOwnerDefault anOwner)
		{
		}

		protected void OnExitiTween(FsmOwnerDefault anOwner)
		{
		}
	}
}
