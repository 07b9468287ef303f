/*
 * Holds the current and previous state and notifies listeners. Each assignment to state moves the
 * old value into stateOld and fires ChangeStateCallback even when the value is unchanged. So
 * assigning the same state twice makes stateOld equal state. CallForceStateChangeCallBack fires
 * the callback again with the current state.
 */
using System;
using UnityEngine;

[Serializable]
public class StateDataBase
{
    [SerializeField]
    protected STATE_BASE _stateOld;
    [SerializeField]
    protected STATE_BASE _state;

    public Action<STATE_BASE> ChangeStateCallback;

    public void CallForceStateChangeCallBack()
    {
        if (ChangeStateCallback != null)
        {
            ChangeStateCallback(_state);
        }
    }

    public STATE_BASE state
    {
        get
        {
            return _state;
        }
        set
        {
            _stateOld = _state;
            _state = value;
            CallForceStateChangeCallBack();
        }
    }

    public STATE_BASE stateOld
    {
        get
        {
            return _stateOld;
        }
    }
}
