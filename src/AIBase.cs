using UnityEngine;
using RAIN.Core;
using MAFIA;

/// <summary>
/// Base of every unit AI: holds the RAIN rig that runs the behaviour tree and the event FSM that
/// reacts to skill events of the battle.
/// </summary>
public abstract class AIBase : MonoBehaviour
{
	public AIRig AIObj;

	protected EventAIManager eventManager;

	System.Action<object> _aiEventCallback;

	protected virtual void Awake()
	{
		eventManager = GetComponentInChildren<EventAIManager>();
	}

	public virtual void Init()
	{
	}

	public virtual void Ready()
	{
	}

	protected virtual void Update()
	{
	}

	public virtual void UpdataBTreeBinder()
	{
	}

	protected virtual void _RunAIEvent(object e)
	{
	}

	public virtual void BroadcastEvent(AI_EVENT_TYPE type, float value)
	{
		ReceiveEvent(type, value);
	}

	public virtual void ReceiveEvent(AI_EVENT_TYPE type, float value)
	{
		_RunAIEvent(type);
	}

	/// <summary>
	/// Skill events of the battle reach _RunAIEvent only while this is on.
	/// </summary>
	protected void _EnableEventAIManager(bool enable)
	{
		if (eventManager == null) {
			return;
		}

		if (_aiEventCallback == null) {
			_aiEventCallback = _RunAIEvent;
		}

		eventManager.EraseCallback(BATTLE_EVENT.SKILL_EVENT, _aiEventCallback);
		if (enable) {
			eventManager.AddCallback(BATTLE_EVENT.SKILL_EVENT, _aiEventCallback);
		}
	}

	/// <summary>
	/// Starts or stops the behaviour tree together with this AI's own update.
	/// </summary>
	public void Enable(bool enable)
	{
		enabled = enable;
		if (AIObj != null) {
			AIObj.enabled = enable;
		}
	}

}
