/*
 * Maps event keys to multicast delegates so that several callbacks can share one key and all run
 * on CallEvent. One class takes no-argument callbacks and the other takes one-argument callbacks.
 * Adding under an existing key combines delegates. Erasing removes one callback and drops the key
 * once nothing is left.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Manage event and call event
/// </summary>

/// <summary>
/// Function pointer has no parameter
/// </summary>

public class FunctionHandler<T1>
{
    public Dictionary<T1, Action> callbacks = new Dictionary<T1, Action>();
    public FunctionHandler()
    {
    }


    public void AddEvent(T1 eventType, Action callback)
    {
        if (callbacks.ContainsKey(eventType) == false)
            callbacks.Add(eventType, callback);
        else
        {
            // Delegate combining keeps duplicates, so adding the same callback twice makes it run
            // twice per call.
            callbacks[eventType] = callbacks[eventType] + callback;
        }
    }

    public void EraseAll()
    {
        if (callbacks != null)
        {
            callbacks.Clear();
        }
    }

    public void EraseEvent(T1 eventType, Action callback)
    {
        if (callbacks.ContainsKey(eventType) == false)
            return;

        if (callbacks[eventType] != null)
        {
            // Subtraction removes the last matching occurrence of callback. If callback was never
            // added, the value stays the same.
            callbacks[eventType] = callbacks[eventType] - callback;

            // Dropping the emptied key keeps ContainsKey true only for keys that still have
            // handlers.
            if (callbacks[eventType] == null)
                callbacks.Remove(eventType);
        }
    }

    public void CallEvent(T1 eventType)
    {
        if (callbacks.ContainsKey(eventType) == false)
            return;

        Action callback = callbacks[eventType];
        // Callbacks run in the order they were added. An exception in one of them stops the
        // callbacks after it.
        callback?.Invoke();
    }
}

/// <summary>
/// Function pointer has 1 parameter
/// </summary>

public class FunctionHandler<T1, T2>
{
    public Dictionary<T1, Action<T2>> callbacks = new Dictionary<T1, Action<T2>>();
    public FunctionHandler()
    {
    }



    /// <summary>
    /// With onlyOne, an existing callback is erased once and added again at the end. A has count
    /// kept and order changed: [A,B] plus A gives [B,A], and a callback not yet present is simply
    /// added.
    /// </summary>
    public void AddEvent(T1 eventType, Action<T2> callback, bool onlyOne)
    {

        if (callbacks.ContainsKey(eventType) == false)
            callbacks.Add(eventType, callback);
        else if (onlyOne == false)
        {
            callbacks[eventType] = callbacks[eventType] + callback;
        }
        else if (onlyOne == true)
        {
            EraseEvent(eventType, callback);
            // This resolves to the two-argument overload, which also recreates the key if the
            // erase emptied it.
            AddEvent(eventType, callback);
        }


    }

    public void AddEvent(T1 eventType, Action<T2> callback)
    {

        if (callbacks.ContainsKey(eventType) == false)
            callbacks.Add(eventType, callback);
        else
        {
            callbacks[eventType] = callbacks[eventType] + callback;
        }


    }

    public void EraseAll()
    {
        if (callbacks != null)
        {
            callbacks.Clear();
        }
    }


    public void EraseEvent(T1 eventType, Action<T2> callback)
    {
        if (callbacks.ContainsKey(eventType) == false)
            return;

        if (callbacks[eventType] != null)
        {
            callbacks[eventType] = callbacks[eventType] - callback;

            if (callbacks[eventType] == null)
                callbacks.Remove(eventType);
        }
    }

    public void CallEvent(T1 eventType, T2 value)
    {

        if (callbacks.ContainsKey(eventType) == false)
            return;

        Action<T2> callback = callbacks[eventType];
        if (callback != null)
            callback(value);

    }
}
