/*
 * Draws the quest-point gauge with one reward marker per progress step for a quest type and group.
 * UpdateQuestCompleteRewardInfo rebuilds the markers from the master table and sets the gauge at
 * once, while the coroutine UpdateQuestPointProgress animates the gauge and lets each marker react
 * as it is passed. Markers are placed along the gauge's foreground widget using end points
 * measured once, on the first rebuild.
 */
using System.Collections;
using System.Collections.Generic;
using DefsQuest;
using Singleton;
using UnityEngine;

public class QuestCompleteRewardInfo : MonoBehaviour
{
	public UILabel labelCurrentLeague;

	public UIProgressBar progressQuestComplete;

	public UILabel labelQuestProgress;

	public QuestCompleteRewardStep prefabQuestCompleteRewardStep;

	/// <summary>
	/// Spawned markers, destroyed and rebuilt on every UpdateQuestCompleteRewardInfo call.
	/// </summary>
	List<QuestCompleteRewardStep> _stepList = new List<QuestCompleteRewardStep>();

	/// <summary>
	/// World-space midpoints of the foreground widget's left and right edges, the 0 and 1 ends of
	/// the gauge.
	/// </summary>
	Vector3 _progressStart;

	Vector3 _progressEnd;

	/// <summary>
	/// Set after the first measurement, so later rebuilds reuse the same gauge ends even if the
	/// widget has moved.
	/// </summary>
	bool _started = false;

	/// <summary>
	/// Hides the template so only instantiated copies show.
	/// </summary>
	void Start()
	{
		prefabQuestCompleteRewardStep.gameObject.SetActive(false);
	}

	public void UpdateQuestCompleteRewardInfo(QuestType questType, uint questGroupID)
	{
		if (null != labelCurrentLeague)
		{
			labelCurrentLeague.text = LocalUserData.Instance.league.MasterLeague.LocalLeagueNameNoColor;
		}

		_InitRewardStepInstance(questType, questGroupID);
		_UpdateQuestPointProgress(questType, questGroupID);
	}

	void _InitProgressPosition()
	{
		if (_started)
		{
			return;
		}

		// Corners are turned into world space one by one; corners 0 and 1 give the left edge
		// midpoint and corners 2 and 3 the right one.
		var corners = progressQuestComplete.foregroundWidget.localCorners;
		Transform transform = progressQuestComplete.foregroundWidget.cachedTransform;

		for (int i = 0; i < 4; ++i)
		{
			corners[i] = transform.TransformPoint(corners[i]);
		}

		_progressStart = Vector3.Lerp(corners[0], corners[1], 0.5f);
		_progressEnd = Vector3.Lerp(corners[2], corners[3], 0.5f);

		_started = true;
	}

	void _ClearStepList()
	{
		for (int i = 0; i < _stepList.Count; ++i)
		{
			DestroyImmediate(_stepList[i].gameObject);
		}
		_stepList.Clear();
	}

	/// <summary>
	/// The marker sits at gaugeValue along the gauge ends, converted into this transform's local
	/// space with x and y rounded to whole units and z zeroed. Example: gaugeValue 0.25 places it a
	/// quarter of the way along.
	/// </summary>
	void _CreateRewardStepInstance(QuestType questType, uint groupID, uint step, float gaugeValue, uint rewardType1, uint rewardType2, uint rewardAmount)
	{
		QuestCompleteRewardStep obj = PluginUtil.Instantiate(prefabQuestCompleteRewardStep, base.transform);

		Vector3 newPosition = Vector3.Lerp(_progressStart, _progressEnd, gaugeValue);
		newPosition = base.transform.InverseTransformPoint(newPosition);
		newPosition.x = Mathf.Round(newPosition.x);
		newPosition.y = Mathf.Round(newPosition.y);
		newPosition.z = 0.0f;

		obj.transform.localPosition = newPosition;

		obj.gameObject.SetActive(true);

		obj.InitStep(questType, groupID, step, gaugeValue, rewardType1, rewardType2, rewardAmount);

		_stepList.Add(obj);
	}

	void _InitRewardStepInstance(QuestType questType, uint questGroupID)
	{
		_InitProgressPosition();
		// Old markers are destroyed before new ones are made, so the list never mixes two
		// rebuilds.
		_ClearStepList();

		switch (questType)
		{
			case QuestType.QUEST_DAILY:
			case QuestType.QUEST_WEEKLY:
				MasterData.MasterQuestProgress[] masterQuestProgress = MasterTable.Instance.GetMasterQuestProgress((uint)questType, LocalUserData.Instance.league.league_master_id);
				for (int i = 0; i < masterQuestProgress.Length; ++i)
				{
					_CreateRewardStepInstance(questType, questGroupID, masterQuestProgress[i].Step, masterQuestProgress[i].QuestPerventRatio, masterQuestProgress[i].QuestRewardType1, masterQuestProgress[i].QuestRewardType2, masterQuestProgress[i].QuestRewardAmount);
				}
				break;
			case QuestType.QUEST_EVENT:
				MasterData.MasterQuestEventProgress[] masterQuestEventProgress = MasterTable.Instance.GetMasterQuestEventProgress(questGroupID);
				for (int i = 0; i < masterQuestEventProgress.Length; ++i)
				{
					_CreateRewardStepInstance(questType, questGroupID, masterQuestEventProgress[i].Step, masterQuestEventProgress[i].QuestPerventRatio, masterQuestEventProgress[i].QuestRewardType1, masterQuestEventProgress[i].QuestRewardType2, masterQuestEventProgress[i].QuestRewardAmount);
				}
				break;
		}
	}

	/// <summary>
	/// Sets the gauge straight to current/total and lets every marker refresh its reached and
	/// reward state; the label reads, for example, (40/100).
	/// </summary>
	void _UpdateQuestPointProgress(QuestType questType, uint questGroupID)
	{
		uint totalQuestPoint = Singleton<MafiaQuestManager>.Instance.GetTotalQuestPoint(questType, questGroupID);
		uint currentQuestPoint = Singleton<MafiaQuestManager>.Instance.GetCurrentQuestPoint(questType, questGroupID);
		progressQuestComplete.value = (float)currentQuestPoint / (float)totalQuestPoint;

		for (int i = 0; i < _stepList.Count; ++i)
		{
			_stepList[i].UpdateStepValue(progressQuestComplete.value);
		}

		labelQuestProgress.text = string.Format("({0}/{1})", currentQuestPoint, totalQuestPoint);
	}

	/// <summary>
	/// Keeps the old gauge value before animating for one second, and passes it to each marker so
	/// only steps crossed during this animation refresh their reward state.
	/// </summary>
	public IEnumerator UpdateQuestPointProgress(QuestType questType, uint questGroupID)
	{
		uint totalQuestPoint = Singleton<MafiaQuestManager>.Instance.GetTotalQuestPoint(questType, questGroupID);
		uint currentQuestPoint = Singleton<MafiaQuestManager>.Instance.GetCurrentQuestPoint(questType, questGroupID);
		float newProgressQuestCompleteValue = (float)currentQuestPoint / (float)totalQuestPoint;
		float lastProgressQuestCompleteValue = progressQuestComplete.value;

		yield return null;

		var timeE = PluginUtil.NewTimeEnumerator(1.0f);
		while (timeE.MoveNext())
		{
			float t = (float)timeE.Current;
			progressQuestComplete.value = Mathf.Lerp(lastProgressQuestCompleteValue, newProgressQuestCompleteValue, t);
			for (int i = 0; i < _stepList.Count; ++i)
			{
				_stepList[i].UpdateRewardStepValue(progressQuestComplete.value, lastProgressQuestCompleteValue);
			}
			yield return null;
		}
		labelQuestProgress.text = string.Format("({0}/{1})", currentQuestPoint, totalQuestPoint);
	}
}
