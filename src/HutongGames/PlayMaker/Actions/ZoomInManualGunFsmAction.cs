/*
 * Runs its base's zoom-in entry steps without calling Finish, so the action keeps running and
 * updating the gun.
 */
using MafiaDebug;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Gun State")]
	[Tooltip("ManualGun의 State의 값을 변경하고 ZoomIn state action을 정의합니다.")]
	public class ZoomInManualGunFsmAction : ZoomInGunFsmAction
	{
		public override void OnEnter()
		{
			_InitStateData() ;
			
			_SetState() ;
			_ZoomIn() ;
			_SendPacket() ;
		}
	}
}
