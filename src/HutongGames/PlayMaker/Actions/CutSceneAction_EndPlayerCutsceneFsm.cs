/*
 * PlayMaker action that ends a player cutscene. On entering the state, it reads PlayerCutsceneData
 * from the cutSceneData object, calls its OnEnd, and finishes in the same frame.
 */
using UnityEngine;
using Singleton;
using MAFIA;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("CutScene")]
	[Tooltip("Player CutScene을 종료합니다.")]
	public class CutSceneAction_EndPlayerCutsceneFsm : FsmStateAction 
	{
		public FsmGameObject cutSceneData;

		private PlayerCutsceneData _PlayerCutsceneData;

		public CutSceneAction_EndPlayerCutsceneFsm()
		{
		}

		private void _InitData()
		{
			if (cutSceneData != null)
			{
				// The component is looked up on every entry, so the referenced object can change
				// between runs.
				_PlayerCutsceneData = cutSceneData.Value.GetComponent<PlayerCutsceneData>();
			}
		}

		private void _EndCutscene()
		{
			if (_PlayerCutsceneData != null)
			{
				_PlayerCutsceneData.OnEnd();
			}
		}

		public override void OnEnter()
		{
			_InitData();
			_EndCutscene();
			Finish();
		}
	}
}
