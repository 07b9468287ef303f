// Stand-in for PlayMaker (HutongGames.PlayMaker): the state machine that a PlayMakerFSM runs.
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	[Serializable]
	public class Fsm
	{
		const string FinishedEventName = "FINISHED";

		[field: SerializeField]
		public FsmState[] States { get; set; } = new FsmState[0];

		[field: SerializeField]
		public string StartState { get; set; }

		[field: SerializeField]
		public FsmTransition[] GlobalTransitions { get; set; } = new FsmTransition[0];

		[field: SerializeField]
		public FsmVariables Variables { get; set; } = new FsmVariables();

		public FsmState ActiveState { get; private set; }

		public string ActiveStateName
		{
			get { return ActiveState != null ? ActiveState.Name : string.Empty; }
		}

		internal MonoBehaviour Owner { get; private set; }

		internal bool Started { get; private set; }

		internal void Init(MonoBehaviour owner)
		{
			Owner = owner;
		}

		// Enters the start state; a running machine leaves its active state first.
		internal void Start()
		{
			Started = true;
			foreach (FsmState state in States)
			{
				foreach (FsmStateAction action in state.Actions)
				{
					if (action.Fsm == null)
					{
						action.Init(this, state);
						action.Awake();
					}
				}
			}
			SwitchState(GetState(StartState));
		}

		internal void Stop()
		{
			if (ActiveState != null)
				ExitState(ActiveState);
		}

		internal void Update()
		{
			RunActions(a => a.OnUpdate());
		}

		/// <summary>
		/// This stub runs OnLateUpdate, like OnFixedUpdate below, on every entered, unfinished
		/// action each frame, while PlayMaker calls them only for actions that set
		/// Fsm.HandleLateUpdate or Fsm.HandleFixedUpdate.
		/// </summary>
		internal void LateUpdate()
		{
			RunActions(a => a.OnLateUpdate());
		}

		internal void FixedUpdate()
		{
			RunActions(a => a.OnFixedUpdate());
		}

		internal void SetState(string stateName)
		{
			SwitchState(GetState(stateName));
		}

		public void Event(string fsmEventName)
		{
			if (!string.IsNullOrEmpty(fsmEventName))
				Event(new FsmEvent(fsmEventName));
		}

		public void Event(FsmEvent fsmEvent)
		{
			FsmState state = ActiveState;
			if (fsmEvent == null || string.IsNullOrEmpty(fsmEvent.Name) || state == null)
				return;

			foreach (FsmStateAction action in state.Actions)
			{
				if (action.Entered && action.Event(fsmEvent))
					return;
			}

			FsmTransition transition = FindTransition(state.Transitions, fsmEvent.Name) ?? FindTransition(GlobalTransitions, fsmEvent.Name);
			if (transition != null)
				SwitchState(GetState(transition.ToState));
		}

		public FsmString GetFsmString(string varName)
		{
			return Variables.GetFsmString(varName);
		}

		public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
		{
			if (ownerDefault == null)
				return null;
			if (ownerDefault.OwnerOption == OwnerDefaultOption.UseOwner)
				return Owner != null ? Owner.gameObject : null;
			return ownerDefault.GameObject != null ? ownerDefault.GameObject.Value : null;
		}

		FsmState GetState(string stateName)
		{
			foreach (FsmState state in States)
			{
				if (state.Name == stateName)
					return state;
			}
			return null;
		}

		static FsmTransition FindTransition(FsmTransition[] transitions, string eventName)
		{
			foreach (FsmTransition transition in transitions)
			{
				if (transition.FsmEvent != null && transition.FsmEvent.Name == eventName)
					return transition;
			}
			return null;
		}

		void SwitchState(FsmState next)
		{
			if (ActiveState != null)
				ExitState(ActiveState);

			ActiveState = next;
			if (next == null)
				return;

			foreach (FsmStateAction action in next.Actions)
				action.Finished = false;

			foreach (FsmStateAction action in next.Actions)
			{
				action.Entered = true;
				action.OnEnter();
				if (ActiveState != next)
					return;
			}
			CheckFinished(next);
		}

		void ExitState(FsmState state)
		{
			ActiveState = null;
			foreach (FsmStateAction action in state.Actions)
			{
				if (action.Entered)
				{
					action.Entered = false;
					action.OnExit();
				}
			}
		}

		void RunActions(Action<FsmStateAction> step)
		{
			FsmState state = ActiveState;
			if (state == null)
				return;

			foreach (FsmStateAction action in state.Actions)
			{
				if (!action.Entered || action.Finished)
					continue;
				step(action);
				if (ActiveState != state)
					return;
			}
			CheckFinished(state);
		}

		// A state whose actions have all finished sends FINISHED.
		void CheckFinished(FsmState state)
		{
			foreach (FsmStateAction action in state.Actions)
			{
				if (!action.Finished)
					return;
			}
			Event(FinishedEventName);
		}
	}
}
