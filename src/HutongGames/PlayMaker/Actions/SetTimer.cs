/*
 * Applies time settings through the time manager on entry and finishes at once.
 */
using UnityEngine;
namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory(ActionCategory.RenderSettings)]
	public class SetTimer : FsmStateAction
	{
        [RequiredField]
        [Tooltip("TimeManager Fixed Timestep var")]
		public FsmFloat fixedTimestep = -1.0f;
        public FsmFloat maxiumAllowedTimestep = -1.0f;
        public FsmFloat timeScale = -1.0f;
        public FsmFloat maxiumParticleTimestep = -1.0f;
		public FsmBool allResetTimer = false;

		public override void OnEnter()
		{
			_SetTimer();
            Finish();
        }

		private void _SetTimer()
		{
			// allResetTimer takes precedence: when set, the four values below are ignored and the
			// manager resets instead.
			if(allResetTimer.Value)
			{
				Singleton<TimeManager>.Instance.ResetTime();
			}
			else
			{
				// Each value is applied only when it is zero or more, so the default -1 leaves
				// that setting unchanged; for example, timeScale 0.5 with the others at -1 changes
				// only the time scale.
				if(fixedTimestep.Value >= 0.0f)
				{
					Singleton<TimeManager>.Instance.SetFixedTimeStep(fixedTimestep.Value);
				}
				
				if(maxiumAllowedTimestep.Value >= 0.0f)
				{
					Singleton<TimeManager>.Instance.SetMaxiumAllowedTimestep(maxiumAllowedTimestep.Value);
				}
				
				if(timeScale.Value >= 0.0f)
				{
					Singleton<TimeManager>.Instance.SetTimeScale(timeScale.Value);
				}
				
				if(maxiumParticleTimestep.Value >= 0.0f)
				{
					Singleton<TimeManager>.Instance.SetMaximumParticleDeltaTime(maxiumParticleTimestep.Value);
				}
			}
		}
	}
}
