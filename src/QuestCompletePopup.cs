/*
 * Shows one newly cleared quest: OnOpenEnter fills the name and a prevCount/maxCount bar from
 * QuestCompletePopupData, and PlayQuestComplete later animates the bar from that ratio to full
 * over timeComplete seconds, then swaps the label to the completion text and shows the effect.
 */
using System.Collections;
using UnityEngine;

public class QuestCompletePopup : PopupBase
{
	public UILabel labelQuestName;

	public UILabel labelQuestProgress;

	public UIProgressBar questProgress;

	public GameObject objectCompleteEffect;

	public float timeComplete;

	uint _prevCount;

	uint _maxCount;

	public override void OnOpenEnter(object data, System.Action callback)
	{
		QuestCompletePopupData cdata = data as QuestCompletePopupData;

		labelQuestName.text = cdata.questName;
		_prevCount = cdata.prevCount;
		_maxCount = cdata.maxCount;

		labelQuestProgress.text = string.Format("{0}/{1}", _prevCount, _maxCount);
		questProgress.value = (float)_prevCount / (float)_maxCount;

		objectCompleteEffect.SetActive(false);

		base.OnOpenEnter(data, callback);
	}

	public void PlayQuestComplete()
	{
		StartCoroutine(_PlayQuestComplete());

	}

	IEnumerator _PlayQuestComplete()
	{
		// Starts from the bar's current value, so it relies on OnOpenEnter having set it.
		float lastProgressQuestCompleteValue = questProgress.value;

		yield return null;

		var timeE = PluginUtil.NewTimeEnumerator(timeComplete);
		while (timeE.MoveNext())
		{
			float t = (float)timeE.Current;
			questProgress.value = Mathf.Lerp(lastProgressQuestCompleteValue, 1.0f, t);
			yield return null;
		}
		labelQuestProgress.text = Localization.Get("Label_Complete");
		objectCompleteEffect.SetActive(true);
	}

}

/// <summary>
/// Popup data queued by MafiaQuestManager; maxCount holds the quest's count1 at the check where it
/// turned clear.
/// </summary>
public class QuestCompletePopupData
{
	public string questName;

	public uint prevCount;

	public uint maxCount;

	public QuestCompletePopupData(
		string quest_name,
		uint prev_count,
		uint max_count)
	{
		questName = quest_name;
		prevCount = prev_count;
		maxCount = max_count;
	}
}
