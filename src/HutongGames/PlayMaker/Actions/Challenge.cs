/*
 * Holds PlayMaker state actions that each act once, on state entry. Each one looks up a component
 * on its configured GameObject and forwards a single call to it. The calls set a challenge UI
 * element's state, show localized label text, play a gacha box animation trigger, or run gauge and
 * reward updates. When the component is absent, the call is skipped. CheckChallengeUpdate also
 * turns the game result into one of three FSM events.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Challenge UI")]
	public class ChallengeChangeStep : FsmStateAction
	{
		public FsmGameObject challengeModeUI;
		public FsmString step;
		
		public override void OnEnter()
		{
			ChallengeModeUIElement modeUI = challengeModeUI.Value.GetComponent<ChallengeModeUIElement>();
			if (null != modeUI)
			{
				// The step string is passed through unchanged, so it must match a state name the
				// challenge mode element accepts.
				modeUI.SetState(step.Value);
			}
		}
	}

	public class SetLocalLabel : FsmStateAction
	{
		public FsmGameObject labelObject;
		public FsmString localKey;

		public override void OnEnter()
		{
			UILabel label = labelObject.Value.GetComponent<UILabel>();
			if (null != label)
			{
				// The FSM string is treated as a localization key, not as display text.
				label.text = Localization.Get(localKey.Value);
			}
		}
	}

	public class PlayBoxAnimation : FsmStateAction
	{
		public FsmGameObject gachaBoxObject;
		public FsmString trigger;
		
		public override void OnEnter()
		{
			PrefabGachaBoxMaker prefabGachaBoxMaker = gachaBoxObject.Value.GetComponent<PrefabGachaBoxMaker>();
			// The animation plays only when the box maker component exists, its Instance already
			// has a loaded box, and the trigger name is non-empty; otherwise nothing happens.
			if (null != prefabGachaBoxMaker &&
				null != prefabGachaBoxMaker.Instance.LoadedBox &&
				false == string.IsNullOrEmpty(trigger.Value))
			{
				prefabGachaBoxMaker.Instance.LoadedBox.PlayAnimation(trigger.Value);
			}
		}
	}

	public class ChallengeUIElementEnter : FsmStateAction
	{
		public FsmGameObject elementUI;
		
		public override void OnEnter()
		{
			ChallengeModeUIElement lobbyUI = elementUI.Value.GetComponent<ChallengeModeUIElement>();
			if (null != lobbyUI)
			{
				// Enter and leave are split into two actions so an FSM can call the element's
				// OnEnter and OnLeave from separate states.
				lobbyUI.OnEnter();
			}
		}
	}

	public class ChallengeUIElementLeave : FsmStateAction
	{
		public FsmGameObject elementUI;
		
		public override void OnEnter()
		{
			ChallengeModeUIElement lobbyUI = elementUI.Value.GetComponent<ChallengeModeUIElement>();
			if (null != lobbyUI)
			{
				lobbyUI.OnLeave();
			}
		}
	}

	public class CheckChallengeUpdate : FsmStateAction
	{
		public FsmGameObject elementUI;
		public FsmEvent win;
		public FsmEvent lose;
		public FsmEvent noResult;
		
		public override void OnEnter()
		{
			ReadyForChallengeUIElement readyUI = elementUI.Value.GetComponent<ReadyForChallengeUIElement>();
			if (null != readyUI)
			{
				// CAR_A_WIN sends win and CAR_B_WIN sends lose; any other end state sends
				// noResult. If the ready element is missing, no event is sent at all.
				switch(readyUI.CheckGameResult())
				{
				case PvpRule.GameEndState.CAR_A_WIN:
					base.Fsm.Event(win);
					break;
				case PvpRule.GameEndState.CAR_B_WIN:
					base.Fsm.Event(lose);
					break;
				default:
					base.Fsm.Event(noResult);
					break;
				}
			}
		}
	}

	public class UpdateWinGauge : FsmStateAction
	{
		public FsmGameObject elementUI;
		
		public override void OnEnter()
		{
			ReadyForChallengeUIElement readyUI = elementUI.Value.GetComponent<ReadyForChallengeUIElement>();
			if (null != readyUI)
			{
				readyUI.UpdateWinGauge();
			}
		}
	}

	public class UpdateLoseGauge : FsmStateAction
	{
		public FsmGameObject elementUI;
		
		public override void OnEnter()
		{
			ReadyForChallengeUIElement readyUI = elementUI.Value.GetComponent<ReadyForChallengeUIElement>();
			if (null != readyUI)
			{
				readyUI.UpdateLoseGauge();
			}
		}
	}

	public class CheckBoxReward : FsmStateAction
	{
		public FsmGameObject elementUI;
		
		public override void OnEnter()
		{
			ReadyForChallengeUIElement readyUI = elementUI.Value.GetComponent<ReadyForChallengeUIElement>();
			if (null != readyUI)
			{
				// Reward checks are split into box and additional actions, so the FSM decides
				// their order by how it chains these states.
				readyUI.CheckBoxReward();
			}
		}
	}

	public class CheckAdditionalReward : FsmStateAction
	{
		public FsmGameObject elementUI;
		
		public override void OnEnter()
		{
			ReadyForChallengeUIElement readyUI = elementUI.Value.GetComponent<ReadyForChallengeUIElement>();
			if (null != readyUI)
			{
				readyUI.CheckAdditionalRewardEvent();
			}
		}
	}
}
