/*
 * Stores one multicast delegate per event name in a static table, and each closed T gets its own
 * table because generic statics are separate per type argument. Adding a listener combines it onto
 * the stored delegate. Removing a listener strips it and drops the name once none remain. A
 * broadcast calls the stored delegate only if it has the signature that broadcast expects;
 * otherwise nothing runs.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Named events carrying one argument of type T. Listeners are either Action&lt;T&gt;, or
/// Func&lt;T, TResult&gt; whose results are handed to the broadcaster's return call.
/// </summary>
public static class EventMessenger<T>
{
	static Dictionary<string, Delegate> _eventTable = new Dictionary<string, Delegate>();

	static void _Add(string eventType, Delegate handler)
	{
		Delegate current;
		_eventTable.TryGetValue(eventType, out current);
		// Combining with a null current gives the handler itself. Putting an Action and a Func, or
		// Funcs with different TResult, under one name makes Combine throw, because it needs equal
		// delegate types.
		_eventTable[eventType] = Delegate.Combine(current, handler);
	}

	static void _Remove(string eventType, Delegate handler)
	{
		Delegate current;
		if (!_eventTable.TryGetValue(eventType, out current))
		{
			return;
		}

		current = Delegate.Remove(current, handler);
		if (current == null)
		{
			_eventTable.Remove(eventType);
		}
		else
		{
			_eventTable[eventType] = current;
		}
	}

	public static void AddListener(string eventType, Action<T> handler)
	{
		_Add(eventType, handler);
	}

	public static void AddListener<TResult>(string eventType, Func<T, TResult> handler)
	{
		_Add(eventType, handler);
	}

	public static void RemoveListener(string eventType, Action<T> handler)
	{
		_Remove(eventType, handler);
	}

	public static void RemoveListener<TResult>(string eventType, Func<T, TResult> handler)
	{
		_Remove(eventType, handler);
	}

	public static void Broadcast(string eventType, T arg)
	{
		Delegate current;
		if (!_eventTable.TryGetValue(eventType, out current))
		{
			return;
		}

		Action<T> handler = current as Action<T>;
		if (handler != null)
		{
			handler(arg);
		}
	}

	/// <summary>
	/// Calls each listener and hands every result to returnCall.
	/// </summary>
	public static void Broadcast<TResult>(string eventType, T arg, Action<TResult> returnCall)
	{
		Delegate current;
		if (!_eventTable.TryGetValue(eventType, out current))
		{
			return;
		}

		Func<T, TResult> handler = current as Func<T, TResult>;
		if (handler == null)
		{
			return;
		}

		// Each listener is called on its own, because invoking the multicast Func would return
		// only the last result.
		foreach (Func<T, TResult> listener in handler.GetInvocationList())
		{
			TResult result = listener(arg);
			if (returnCall != null)
			{
				returnCall(result);
			}
		}
	}
}
