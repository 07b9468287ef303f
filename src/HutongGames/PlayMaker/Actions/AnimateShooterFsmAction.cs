/*
 * PlayMaker action that, on entering its state, caches the shooter state data from the
 * ShooterStateCommander on the target object and starts the animation with the set ID.
 */
namespace HutongGames.PlayMaker.Actions
{

	[ActionCategory("Shooter State")]
	[Tooltip("Shooter의 Animation을 재생합니다.")]
	public class AnimateShooterFsmAction : FsmStateAction
	{

		public int animationID;
		public FsmGameObject obj;

		private ShooterStateData _data ;
		
		public override void OnEnter()
		{
			_SetStateData();
			
			if (_data != null && _data.animator != null) 
			{
				_data.animator.StartAnimationByID (animationID);
			}
		}

		private void _SetStateData()
		{
			// The lookup runs only while _data is null, so the first successful find is reused on
			// later entries.
			if (_data == null && obj != null && obj.Value != null) {
				ShooterStateCommander commander = obj.Value.GetComponent<ShooterStateCommander>();
				if (commander != null) {
					_data = commander.shooterStateData;
				}
			}
		}
	}
}
