/*
 * Caches the GunStateData from obj's GunStateCommander on first entry and sets the gun state to
 * DIE; it does nothing else and never finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Gun State")]
	[Tooltip("Gun의 State의 값을 변경하고 Die state action을 정의합니다.")]
	public class DieGunFsmAction : FsmStateAction
	{
		public FsmGameObject obj;
		private GunStateData _data = null;
       
		void _InitStateData()
		{
			if( _data == null ) {
				_data = obj.Value.GetComponent<GunStateCommander>().gunStateData;
			}
		}
		void _SetState() {

			if( _data != null ) {
				_data.state = GUN_STATE_NEW.DIE;
			}
		}

		public override void OnEnter()
		{
			_InitStateData();
			_SetState();
		}

	}
}
