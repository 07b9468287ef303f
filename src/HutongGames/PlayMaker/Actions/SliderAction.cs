/*
 * PlayMaker action that moves a UISlider's fill from StartValue to EndValue over Duration, with
 * MaxValue as one full gauge. Past MaxValue, each lap fills to its target, empties to zero and
 * lowers the end by MaxValue until the rest fits one gauge. That last lap snaps to the exact end,
 * sends EndEvent and finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("NGUI Extension Action")]
	[Tooltip("특정 값까지 특정 시간동안 슬라이드의 게이지를 채워줍니다.")]
	public class SliderAction : FsmStateAction
	{

		public FsmGameObject SliderObject;
		public FsmFloat MaxValue;
		public FsmFloat StartValue;
		public FsmFloat EndValue;
		public FsmFloat Duration;
		public FsmEvent EndEvent;

		UISlider Slider;
		float ActionTime = 0;
		float curStartValue = 0;
		float curEndValue = 0;

		public override void Reset()
		{
			MaxValue = 0.0f;
			EndValue = 0.0f;
			StartValue = 0.0f;
			ActionTime = 0;
			Slider = null;
			EndEvent = null;
			SliderObject = null;
		}

		public override void OnEnter()
		{
			curStartValue = StartValue.Value;
			curEndValue = EndValue.Value;
			Slider = SliderObject.Value.GetComponent<UISlider>();
			if(Slider != null)
				Slider.value = StartValue.Value / MaxValue.Value;

			if(StartValue.Value > MaxValue.Value)
				MafiaDebug.Debug.LogError("SliderAction 시작 값이 최대 값보다 큽니다. 확인이 필요합니다.");

			// Finds the time per lap: with MaxValue 100, EndValue 250 and Duration 2, the loop
			// runs twice and leaves ActionTime at 1.
			int cycle = 1;
			do
			{
				ActionTime = Duration.Value / cycle;
				cycle++;
			}while(EndValue.Value > MaxValue.Value * cycle);
		}

		public override void OnUpdate()
		{
			if(Slider == null)
				return;

			//시간을 0으로 세팅한 경우
			if(Duration.Value == 0)
			{
				// Zero duration skips the animation by wrapping the end into one gauge: 250 with
				// MaxValue 100 becomes 50, shown as 0.5.
				while(curEndValue > MaxValue.Value)
					curEndValue -= MaxValue.Value;

				Slider.value = curEndValue / MaxValue.Value;

				if(EndEvent != null)
					Fsm.Event(EndEvent);

				Finish();
				return;
			}

			//증감 확인
			bool increase = (MaxValue.Value >= curEndValue) ? true : false;
			// When EndValue is past MaxValue, the target for this lap is what remains beyond one
			// full gauge, at most one full gauge.
			float nowEndValue = (increase) ? curEndValue : Mathf.Min(curEndValue - MaxValue.Value, MaxValue.Value);

			// Fill fraction per second: going from 0 to 100 with MaxValue 100 and ActionTime 1
			// gives 1.0.
			float addValue = (nowEndValue - curStartValue) / MaxValue.Value / ActionTime;

			Slider.value += addValue * Time.deltaTime;
			//증가
			if(Slider.value >= (nowEndValue / MaxValue.Value))
			{
				if(increase)
				{
					Slider.value = curEndValue / MaxValue.Value;
					if(EndEvent != null)
						Fsm.Event(EndEvent);

					Finish();
				}
				else //감소
				{
					Slider.value = 0.0f;
					curStartValue = 0.0f;
					curEndValue -= MaxValue.Value;
				}
			}
		}
	}
}
