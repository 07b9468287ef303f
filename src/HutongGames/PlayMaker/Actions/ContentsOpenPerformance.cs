/*
 * PlayMaker action that places an effect object at a target's local position, either at once or by
 * moving it over time along two animation curves, and then fires the finished event. On entry it
 * hides both effect objects. Without UseMove it copies the target's local x and y to EffectObject
 * and finishes within OnEnter. With UseMove a coroutine moves EffectObject from the local origin
 * to the target over PerformanceDuration seconds of unscaled time, then shows EndEffectObject at
 * the target before finishing.
 */
using System.Collections.Generic;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Contents Unlock")]
    [Tooltip("특정지점부터 다른 지점까지 연출을 이동시켜줍니다.")]
	public class ContentsOpenPerformance : FsmStateAction
	{
		public FsmAnimationCurve X_curve;
		public FsmAnimationCurve Y_curve;
		public FsmGameObject TargetObject;
		public FsmGameObject EffectObject;
		public FsmGameObject EndEffectObject;
		public FsmBool UseMove = false;
		public FsmFloat PerformanceDuration = 2f;

		public FsmEvent finished;

		private UnityEngine.Coroutine coroutine;
		private UnityEngine.Camera uicam;

		public override void OnEnter()
		{
			uicam = UnityEngine.GameObject.Find("UICamera").GetComponent<UnityEngine.Camera>();

			if (EndEffectObject.Value != null)
			{
				EndEffectObject.Value.SetActive(false);
			}

			if (EffectObject.Value != null)
			{
				EffectObject.Value.SetActive(false);
			}

			if ( UseMove.Value == true )
			{
				coroutine = StartCoroutine(Play());
			}
			else
			{
				UnityEngine.Vector3 newPos = UnityEngine.Vector3.zero;
 
				newPos = new UnityEngine.Vector3(TargetObject.Value.transform.localPosition.x, TargetObject.Value.transform.localPosition.y, 0);
				EffectObject.Value.transform.localPosition = newPos;

				EffectObject.Value.SetActive(true);

				Fsm.Event(finished);
			}
		}

		public override void OnExit()
		{
			base.OnExit();
		}

		System.Collections.IEnumerator Play()
		{
			if ( TargetObject.Value == null && PerformanceDuration.Value == 0f )
				yield break;

			float startTime = UnityEngine.Time.unscaledTime;

			//  컨텐츠  잠금 해제  팝업  
			float posXRatio = 1f;
			float posYRatio = 1f;

			float originX = 0;
			float originY = 0;
			float X_dist = 0;
			float Y_dist = 0;

			UnityEngine.Vector3 targetScreenPos = UnityEngine.Vector3.zero;
			UnityEngine.Vector3 uiScreenPos = UnityEngine.Vector3.zero;
			
			UnityEngine.Vector3 startPos = UnityEngine.Vector3.zero;
			
			EffectObject.Value.SetActive(true);

			uiScreenPos = new UnityEngine.Vector3(TargetObject.Value.transform.localPosition.x, TargetObject.Value.transform.localPosition.y, 0);

			EndEffectObject.Value.transform.localPosition = new UnityEngine.Vector3(uiScreenPos.x, uiScreenPos.y, 0);

			// startPos is never changed from zero, so the move always begins at the local origin.
			originX		= startPos.x;
			originY		= startPos.y;
			X_dist		= uiScreenPos.x - originX;
			Y_dist		= uiScreenPos.y - originY;

			float time = 0;

			while (true)
			{
				// Normalized progress, 0 at start and 1 at PerformanceDuration. For example, with
				// X_dist 200 a curve value of 0.5 puts x at 100.
				time = (UnityEngine.Time.unscaledTime - startTime) / PerformanceDuration.Value;
				posXRatio = X_curve.curve.Evaluate(time);
				posYRatio = Y_curve.curve.Evaluate(time);

				EffectObject.Value.transform.localPosition = new UnityEngine.Vector3(originX + X_dist * posXRatio, originY + Y_dist * posYRatio, 0);

				// The position for the current frame is set before this check, so the final
				// placement uses a time of 1 or slightly above. Unscaled time keeps the move
				// running even when timeScale is zero.
				if (PerformanceDuration.Value <= UnityEngine.Time.unscaledTime - startTime)
					break;

				yield return null;
			}

			EndEffectObject.Value.SetActive(true);

			Fsm.Event(finished);
		}
	}
}
