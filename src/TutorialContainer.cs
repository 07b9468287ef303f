using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Root of a tutorial prefab: runs its steps one after another, only the current one active.
/// </summary>
public class TutorialContainer : MonoBehaviour
{
	/// <summary>
	/// Steps in play order.
	/// </summary>
	public List<TutorialBase> tutorials = new List<TutorialBase>();

	int _currentIndex = -1;

	public TutorialBase CurrentTutorial
	{
		get
		{
			if (_currentIndex < 0 || _currentIndex >= tutorials.Count)
				return null;

			return tutorials[_currentIndex];
		}
	}

	void Awake()
	{
		// Steps wait inactive until their turn.
		for (int i = 0; i < tutorials.Count; ++i)
		{
			if (tutorials[i] != null)
				tutorials[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Moves to the next step; false when there is none, which ends the tutorial.
	/// </summary>
	public bool Next()
	{
		TutorialBase current = CurrentTutorial;
		if (current != null)
			current.gameObject.SetActive(false);

		do
		{
			++_currentIndex;
		}
		while (_currentIndex < tutorials.Count && tutorials[_currentIndex] == null);

		TutorialBase next = CurrentTutorial;
		if (next == null)
			return false;

		next.gameObject.SetActive(true);
		return true;
	}

	/// <summary>
	/// Sends a flow event to the graphs of the current step.
	/// </summary>
	public void SendEvent(string eventName)
	{
		TutorialBase current = CurrentTutorial;
		if (current == null)
			return;

		PlayMakerFSM[] fsms = current.GetComponents<PlayMakerFSM>();
		for (int i = 0; i < fsms.Length; ++i)
		{
			fsms[i].SendEvent(eventName);
		}
	}

	public void DestoryTutorial()
	{
		for (int i = 0; i < tutorials.Count; ++i)
		{
			if (tutorials[i] != null)
				Destroy(tutorials[i].gameObject);
		}

		tutorials.Clear();
		_currentIndex = -1;
	}
}
