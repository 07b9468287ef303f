/*
 * On state entry, switches the camera manager's blur camera on or off according to the enable
 * flag, which defaults to off.
 */
using UnityEngine;

using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using Singleton;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Game Result UI")]
	public class EnableCameraBlur : FsmStateAction
	{
		public FsmBool enable = false;

		public EnableCameraBlur()
		{
		}

		public override void OnEnter()
		{
			Singleton<GameManager>.Instance.cameraManager.EnableBlurCamera( enable.Value );
		}
	}
}
