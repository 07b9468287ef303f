// Stand-in for PlayMaker (PlayMakerFSM): the component that runs an Fsm on its GameObject.
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	[SerializeField]
	private Fsm fsm = new Fsm();

	public Fsm Fsm
	{
		get { return fsm; }
	}

	public FsmVariables FsmVariables
	{
		get { return fsm.Variables; }
	}

	public string ActiveStateName
	{
		get { return fsm.ActiveStateName; }
	}

	public void SendEvent(string eventName)
	{
		fsm.Event(eventName);
	}

	public void SetState(string stateName)
	{
		fsm.SetState(stateName);
	}

	// A machine that has started goes back to its start state.
	public void Reset()
	{
		if (fsm.Started)
			fsm.Start();
	}

	private void Awake()
	{
		fsm.Init(this);
	}

	private void OnEnable()
	{
		if (fsm.Started)
			fsm.Start();
	}

	private void Start()
	{
		if (!fsm.Started)
			fsm.Start();
	}

	private void Update()
	{
		fsm.Update();
	}

	private void LateUpdate()
	{
		fsm.LateUpdate();
	}

	private void FixedUpdate()
	{
		fsm.FixedUpdate();
	}

	private void OnDisable()
	{
		fsm.Stop();
	}
}
