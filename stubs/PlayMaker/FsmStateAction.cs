// Stand-in for PlayMaker (HutongGames.PlayMaker): the base of every state action and its lifecycle.
using System;
using System.Collections;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	[Serializable]
	public class FsmStateAction
	{
		public Fsm Fsm { get; private set; }

		public FsmState State { get; private set; }

		public bool Finished { get; internal set; }

		internal bool Entered;

		internal void Init(Fsm fsm, FsmState state)
		{
			Fsm = fsm;
			State = state;
		}

		public virtual void Reset()
		{
		}

		public virtual void Awake()
		{
		}

		public virtual void OnEnter()
		{
		}

		public virtual void OnUpdate()
		{
		}

		public virtual void OnLateUpdate()
		{
		}

		public virtual void OnFixedUpdate()
		{
		}

		public virtual void OnExit()
		{
		}

		// Returning true keeps the event from taking the state's transition.
		public virtual bool Event(FsmEvent fsmEvent)
		{
			return false;
		}

		public void Finish()
		{
			Finished = true;
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Fsm.Owner.StartCoroutine(routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			Fsm.Owner.StopCoroutine(routine);
		}
	}
}
