/*
 * Stores a close action and runs it from OnClose, doing nothing if none was given.
 */
using UnityEngine;
using System;

public class ContentsGuideHelpUI : MonoBehaviour
{
    Action _CloseCallback;

    public void Init(Action closeCallback)
    {
        _CloseCallback = closeCallback;
    }

    public void OnClose()
    {
        if(_CloseCallback != null)
            _CloseCallback();
    }
}
