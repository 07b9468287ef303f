using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays a cutscene made of snippets: at each snippet's time (seconds from the start) its actor
/// (objClip) acts on its target. A snippet with a condition key plays only when the condition
/// data holds that key.
/// </summary>
public class CutSceneManager : MonoBehaviour
{
	[System.Serializable]
	public class Snippet
	{
		public float time;
		public GameObject target;
		public CutSceneActor objClip;
		public string conditionKey;
	}

	public List<Snippet> snippets = new List<Snippet>();
	public CutSceneActorConditionData conditionData;

	public void PlayCutscene()
	{
		StopAllCoroutines();
		StartCoroutine(_PlayCutscene());
	}

	IEnumerator _PlayCutscene()
	{
		List<Snippet> ordered = snippets.OrderBy(s => s.time).ToList();
		float passed = 0f;

		for (int i = 0; i < ordered.Count; i++)
		{
			Snippet snippet = ordered[i];
			if (snippet.time > passed)
			{
				yield return new WaitForSeconds(snippet.time - passed);
				passed = snippet.time;
			}

			if (snippet.objClip != null && _IsConditionMet(snippet.conditionKey))
			{
				snippet.objClip.Play(snippet.target);
			}
		}
	}

	bool _IsConditionMet(string key)
	{
		if (string.IsNullOrEmpty(key))
			return true;
		return conditionData != null && conditionData.conditionKey == key;
	}
}
