/*
 * Keeps the player's daily, weekly and event quest lists and their received progress-step records,
 * and answers point, reward and sorting queries over them for the quest UI. Event quests are
 * bucketed by group_id in ClassifyEventQuest, and every event-group query reads that dictionary,
 * so it has to run again whenever eventQuest is replaced or those queries see stale lists. The
 * CheckXQuestComplete methods compare the current list against a cloned snapshot from the previous
 * check, queue popup data for each quest that newly turned clear, then refresh the snapshot. A
 * coroutine drains that queue one QuestCompletePopup at a time while no blocking popup is open.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DefsQuest;
using Singleton;
using UnityEngine;

public class MafiaQuestManager : Singleton<MafiaQuestManager>
{
	/// <summary>
	/// Current daily quest states; the daily branches below read it without a null check, so it has
	/// to be assigned before they run.
	/// </summary>
	public MasterData.WASObject_QuestDaily[] dailyQuest;

	public MasterData.WASObject_QuestWeekly[] weeklyQuest;

	public MasterData.WASObject_QuestEvent[] eventQuest;

	/// <summary>
	/// Records of progress-step rewards already received; IsAlreadyReceivedQuestProgressStep
	/// matches them on type, group_id and step.
	/// </summary>
	public MasterData.WASObject_QuestProgress[] dailyQuestProgress;

	public MasterData.WASObject_QuestProgress[] weeklyQuestProgress;

	public MasterData.WASObject_QuestProgress[] eventQuestProgress;

	/// <summary>
	/// Snapshot of dailyQuest from the previous completion check; it stays null until the first
	/// check, which only takes the snapshot.
	/// </summary>
	MasterData.WASObject_QuestDaily[] _lastDailyQuest;

	MasterData.WASObject_QuestWeekly[] _lastWeeklyQuest;

	MasterData.WASObject_QuestEvent[] _lastEventQuest;

	/// <summary>
	/// Event quests grouped by group_id and filled by ClassifyEventQuest; each list keeps
	/// eventQuest order, so its first entry is the earliest in the array, which GetEventQuestDay
	/// uses as the event start.
	/// </summary>
	Dictionary<uint, List<MasterData.WASObject_QuestEvent>> clssifiedEventQuest = new Dictionary<uint, List<MasterData.WASObject_QuestEvent>>();

	/// <summary>
	/// Rebuilds the grouping from scratch; when eventQuest is null the old grouping is kept.
	/// Example: group_ids 5, 7, 5 give {5: [q0, q2], 7: [q1]}.
	/// </summary>
	public void ClassifyEventQuest()
	{
		if (eventQuest != null)
		{
			clssifiedEventQuest.Clear();

			for (int i = 0; i < eventQuest.Length; i++)
			{
				if (!clssifiedEventQuest.ContainsKey(eventQuest[i].group_id))
				{
					clssifiedEventQuest.Add(eventQuest[i].group_id, new List<MasterData.WASObject_QuestEvent>());
				}

				clssifiedEventQuest[eventQuest[i].group_id].Add(eventQuest[i]);
			}
		}
	}

	/// <summary>
	/// Replaces the snapshot with a new array holding each entry's Clone() result, cast back to the
	/// daily type; CheckDailyQuestComplete compares against it on its next call.
	/// </summary>
	void _CloneDailyQuest()
	{
		_lastDailyQuest = new MasterData.WASObject_QuestDaily[dailyQuest.Length];

		for (int i = 0; i < dailyQuest.Length; i++)
		{
			_lastDailyQuest[i] = dailyQuest[i].Clone() as MasterData.WASObject_QuestDaily;
		}
	}

	/// <summary>
	/// Same as _CloneDailyQuest for the weekly list.
	/// </summary>
	void _CloneWeeklyQuest()
	{
		_lastWeeklyQuest = new MasterData.WASObject_QuestWeekly[weeklyQuest.Length];
		for (int i = 0; i < weeklyQuest.Length; i++)
		{
			_lastWeeklyQuest[i] = weeklyQuest[i].Clone() as MasterData.WASObject_QuestWeekly;
		}
	}

	/// <summary>
	/// Same as _CloneDailyQuest for the event list.
	/// </summary>
	void _CloneEventQuest()
	{
		_lastEventQuest = new MasterData.WASObject_QuestEvent[eventQuest.Length];
		for (int i = 0; i < eventQuest.Length; i++)
		{
			_lastEventQuest[i] = eventQuest[i].Clone() as MasterData.WASObject_QuestEvent;
		}
	}

	/// <summary>
	/// Only restarts when entries are waiting; UpdateQuestComplete ends once the queue is empty, so
	/// an empty queue needs no running coroutine.
	/// </summary>
	void StartQuestCompleteQueue()
	{
		if (_questCompleteQueue.Count != 0)
		{
			// To keep queue dequeuing, stop existing coroutine and start new one
			StopAllCoroutines();
			StartCoroutine(UpdateQuestComplete());
		}
	}

	/// <summary>
	/// 퀘스트 진행 상황을 확인해 조건을 만족한 퀘스트가 있으면 퀘스트 포인트 획득 UI를 표시합니다.
	/// </summary>
	public void CheckDailyQuestComplete()
	{
		// The first call only records a baseline, so quests that are already clear at that point
		// never produce a popup.
		if (_lastDailyQuest == null)
		{
			_CloneDailyQuest();
			return;
		}

		// A quest is queued when it is clear but not complete now, exists in the snapshot by
		// quest_idx, and was not clear there, so it crossed into clear since the last check.
		// Example: count1 went from 3 to 5 as it became clear, so the popup gets prevCount 3 and
		// maxCount 5.
		for (int i = 0; i < dailyQuest.Length; i++)
		{
			if (dailyQuest[i].IsComplete() == true) continue;
			if (dailyQuest[i].IsClear() == false) continue;

			MasterData.WASObject_QuestDaily prevQuest = System.Array.Find(_lastDailyQuest, x => x.quest_idx == dailyQuest[i].quest_idx);
			if (prevQuest == null) continue;
			if (prevQuest.IsClear() == true) continue;

			_questCompleteQueue.Enqueue(new QuestCompletePopupData(
				dailyQuest[i].GetQuestName(),
				prevQuest.count1,
				dailyQuest[i].count1));
		}

		// The snapshot is refreshed after the scan so the next call compares against this state
		// and the same transition is not queued twice.
		_CloneDailyQuest();
		StartQuestCompleteQueue();
	}

	/// <summary>
	/// 퀘스트 진행 상황을 확인해 조건을 만족한 퀘스트가 있으면 퀘스트 포인트 획득 UI를 표시합니다.
	/// </summary>
	public void CheckWeeklyQuestComplete()
	{
		// Same flow as CheckDailyQuestComplete for weekly quests.
		if (_lastWeeklyQuest == null)
		{
			_CloneWeeklyQuest();
			return;
		}

		for (int i = 0; i < weeklyQuest.Length; i++)
		{
			if (weeklyQuest[i].IsComplete() == true) continue;
			if (weeklyQuest[i].IsClear() == false) continue;

			MasterData.WASObject_QuestWeekly prevQuest = System.Array.Find(_lastWeeklyQuest, x => x.quest_idx == weeklyQuest[i].quest_idx);
			if (prevQuest == null) continue;
			if (prevQuest.IsClear() == true) continue;

			_questCompleteQueue.Enqueue(new QuestCompletePopupData(
				weeklyQuest[i].GetQuestName(),
				prevQuest.count1,
				weeklyQuest[i].count1));
		}

		_CloneWeeklyQuest();
		StartQuestCompleteQueue();
	}

	/// <summary>
	/// 퀘스트 진행 상황을 확인해 조건을 만족한 퀘스트가 있으면 퀘스트 포인트 획득 UI를 표시합니다.
	/// </summary>
	public void CheckEventQuestComplete()
	{
		// Same flow as CheckDailyQuestComplete, with the extra IsOpened filter.
		if (_lastEventQuest == null)
		{
			_CloneEventQuest();
			return;
		}

		for (int i = 0; i < eventQuest.Length; i++)
		{
			// Like the point and reward checks below, event quests that are not opened are
			// skipped here.
			if (eventQuest[i].IsOpened() == false) continue;
			if (eventQuest[i].IsComplete() == true) continue;
			if (eventQuest[i].IsClear() == false) continue;

			MasterData.WASObject_QuestEvent prevQuest = System.Array.Find(_lastEventQuest, x => x.quest_idx == eventQuest[i].quest_idx);
			if (prevQuest == null) continue;
			if (prevQuest.IsClear() == true) continue;

			_questCompleteQueue.Enqueue(new QuestCompletePopupData(
				eventQuest[i].GetQuestName(),
				prevQuest.count1,
				eventQuest[i].count1));
		}

		_CloneEventQuest();
		StartQuestCompleteQueue();
	}

	/// <summary>
	/// One tab per event group, in dictionary key order.
	/// </summary>
	public List<QuestTabButtonGridCellData> GetEventQuestTabList()
	{
		List<QuestTabButtonGridCellData> eventQuestGroupList = new List<QuestTabButtonGridCellData>();

		foreach (uint groupID in clssifiedEventQuest.Keys)
		{
			eventQuestGroupList.Add(new QuestTabButtonGridCellData(QuestType.QUEST_EVENT, groupID));
		}

		return eventQuestGroupList;
	}

	public uint[] GetEventQuestGroupList()
	{
		return clssifiedEventQuest.Keys.ToArray();
	}

	/// <summary>
	/// Sums quest_point over every quest of the type, clear or not; questGroupID is read only for
	/// event quests, and an unknown group reports an error and gives 0. Unlike
	/// GetCurrentQuestPoint, unopened event quests count here too, so current/total can stay below
	/// 1 while some are unopened.
	/// </summary>
	public uint GetTotalQuestPoint(QuestType questType, uint questGroupID)
	{
		uint result = 0;

		switch (questType)
		{
			case QuestType.QUEST_DAILY:
				{
					for (int i = 0; i < dailyQuest.Length; i++)
					{
						result += dailyQuest[i].quest_point;
					}
				}
				break;
			case QuestType.QUEST_WEEKLY:
				{
					for (int i = 0; i < weeklyQuest.Length; i++)
					{
						result += weeklyQuest[i].quest_point;
					}
				}
				break;
			case QuestType.QUEST_EVENT:
				{
					if (!clssifiedEventQuest.ContainsKey(questGroupID))
					{
						Util.ShowErrorForDesigner(string.Format("Invalid Event Quest GroupID : {0}", questGroupID));
					}
					else
					{
						for (int i = 0; i < clssifiedEventQuest[questGroupID].Count; i++)
						{
							result += clssifiedEventQuest[questGroupID][i].quest_point;
						}
					}
				}
				break;
		}

		return result;
	}

	/// <summary>
	/// Sums quest_point only for quests whose IsComplete is true, and event quests must also be
	/// opened. Example: points 10, 20, 30 with the first and last complete give 40.
	/// </summary>
	public uint GetCurrentQuestPoint(QuestType questType, uint questGroupID)
	{
		uint result = 0;

		switch (questType)
		{
			case QuestType.QUEST_DAILY:
				{
					for (int i = 0; i < dailyQuest.Length; i++)
					{
						if (dailyQuest[i].IsComplete())
						{
							result += dailyQuest[i].quest_point;
						}
					}
				}
				break;
			case QuestType.QUEST_WEEKLY:
				{
					for (int i = 0; i < weeklyQuest.Length; i++)
					{
						if (weeklyQuest[i].IsComplete())
						{
							result += weeklyQuest[i].quest_point;
						}
					}
				}
				break;
			case QuestType.QUEST_EVENT:
				{
					if (!clssifiedEventQuest.ContainsKey(questGroupID))
					{
						Util.ShowErrorForDesigner(string.Format("Invalid Event Quest GroupID : {0}", questGroupID));
					}
					else
					{
						for (int i = 0; i < clssifiedEventQuest[questGroupID].Count; i++)
						{
							if (!clssifiedEventQuest[questGroupID][i].IsOpened())
							{
								continue;
							}

							if (clssifiedEventQuest[questGroupID][i].IsComplete())
							{
								result += clssifiedEventQuest[questGroupID][i].quest_point;
							}
						}
					}
				}
				break;
		}

		return result;
	}

	/// <summary>
	/// Returns a new list of the group's quests whose day equals the argument, or null after
	/// reporting an unknown group.
	/// </summary>
	public List<MasterData.WASObject_QuestEvent> GetEventQuestList(uint questGroupID, uint day)
	{
		if (!clssifiedEventQuest.ContainsKey(questGroupID))
		{
			Util.ShowErrorForDesigner(string.Format("Invalid Event Quest GroupID : {0}", questGroupID));
			return null;
		}

		return clssifiedEventQuest[questGroupID].FindAll(x => x.day == day);
	}

	/// <summary>
	/// Linear search by quest_master_id; null when nothing matches.
	/// </summary>
	public MasterData.WASObject_QuestDaily GetDailyQuestInfo(uint quest_master_id)
	{
		return System.Array.Find(dailyQuest, x => x.quest_master_id == quest_master_id);
	}

	public MasterData.WASObject_QuestWeekly GetWeeklyQuestInfo(uint quest_master_id)
	{
		return System.Array.Find(weeklyQuest, x => x.quest_master_id == quest_master_id);
	}

	public MasterData.WASObject_QuestEvent GetEventQuestInfo(uint questGroupID, uint quest_master_id)
	{
		if (!clssifiedEventQuest.ContainsKey(questGroupID))
		{
			Util.ShowErrorForDesigner(string.Format("Invalid Event Quest GroupID : {0}", questGroupID));
			return null;
		}

		return clssifiedEventQuest[questGroupID].Find(x => x.quest_master_id == quest_master_id);
	}

	/// <summary>
	/// One-based day of the event: both dates are cut to midnight, so the time of day is ignored.
	/// Example: a start insert_datetime on the 10th at 18:00 and a server time on the 12th at 01:00
	/// differ by 2 days, giving day 3.
	/// </summary>
	public uint GetEventQuestDay(uint questGroupID)
	{
		if (!clssifiedEventQuest.ContainsKey(questGroupID))
		{
			Util.ShowErrorForDesigner(string.Format("Invalid Event Quest GroupID : {0}", questGroupID));
			return 0;
		}

		System.DateTime ServerTime = Util.GetServerTime();
		ServerTime = new System.DateTime(ServerTime.Year, ServerTime.Month, ServerTime.Day);
		System.DateTime eventStartDay = new System.DateTime(
			clssifiedEventQuest[questGroupID][0].insert_datetime.Year,
			clssifiedEventQuest[questGroupID][0].insert_datetime.Month,
			clssifiedEventQuest[questGroupID][0].insert_datetime.Day);

		return (uint)(ServerTime - eventStartDay).Days + 1;
	}

	/// <summary>
	/// Cleared quests come first, and each block is ordered by quest_idx ascending; the list is a
	/// new copy, so dailyQuest itself keeps its order. Example: idx 1 not clear, 2 and 3 clear give
	/// 2, 3, 1.
	/// </summary>
	public List<MasterData.WASObject_QuestDaily> GetSortedDailyQuest()
	{
		List<MasterData.WASObject_QuestDaily> result = new List<MasterData.WASObject_QuestDaily>(dailyQuest);
		result.Sort((MasterData.WASObject_QuestDaily left, MasterData.WASObject_QuestDaily right) =>
		{
			if (left.IsClear() && right.IsClear())
			{
				return left.quest_idx.CompareTo(right.quest_idx);
			}

			if (left.IsClear())
			{
				return -1;
			}
			else if (right.IsClear())
			{
				return 1;
			}
			else
			{
				return left.quest_idx.CompareTo(right.quest_idx);
			}
		});

		return result;
	}

	/// <summary>
	/// Same ordering as GetSortedDailyQuest for the weekly list.
	/// </summary>
	public List<MasterData.WASObject_QuestWeekly> GetSortedWeeklyQuest()
	{
		List<MasterData.WASObject_QuestWeekly> result = new List<MasterData.WASObject_QuestWeekly>(weeklyQuest);
		result.Sort((MasterData.WASObject_QuestWeekly left, MasterData.WASObject_QuestWeekly right) =>
		{
			if (left.IsClear() && right.IsClear())
			{
				return left.quest_idx.CompareTo(right.quest_idx);
			}

			if (left.IsClear())
			{
				return -1;
			}
			else if (right.IsClear())
			{
				return 1;
			}
			else
			{
				return left.quest_idx.CompareTo(right.quest_idx);
			}
		});

		return result;
	}

	/// <summary>
	/// Sorts the fresh list from GetEventQuestList in place, clear quests first, then by quest_idx.
	/// </summary>
	public List<MasterData.WASObject_QuestEvent> GetSortedEventQuest(uint questGroupID, uint day)
	{
		List<MasterData.WASObject_QuestEvent> result = GetEventQuestList(questGroupID, day);
		result.Sort((MasterData.WASObject_QuestEvent left, MasterData.WASObject_QuestEvent right) =>
		{
			if (left.IsClear() && right.IsClear())
			{
				return left.quest_idx.CompareTo(right.quest_idx);
			}

			if (left.IsClear())
			{
				return -1;
			}
			else if (right.IsClear())
			{
				return 1;
			}
			else
			{
				return left.quest_idx.CompareTo(right.quest_idx);
			}
		});
		return result;
	}

	/// <summary>
	/// Drops pending popups; UpdateQuestComplete also calls this while the quest popup is open.
	/// </summary>
	public void ClearQuestCompleteQueue()
	{
		_questCompleteQueue.Clear();
	}

	/// <summary>
	/// Pending popup data, filled by the Check methods and drained one entry per pass by
	/// UpdateQuestComplete.
	/// </summary>
	Queue<QuestCompletePopupData> _questCompleteQueue = new Queue<QuestCompletePopupData>();

	/// <summary>
	/// Each pass waits 10 seconds first when in the Battle zone, discards every pending entry while
	/// a QuestPopup is open, and otherwise shows at most one entry, only when neither a
	/// QuestCompletePopup nor a GachaPopup is open. It ends once the queue is empty and otherwise
	/// polls again after 1 second.
	/// </summary>
	IEnumerator UpdateQuestComplete()
	{
		for (; ; )
		{
			var mafiaSceneManager = Singleton<mfSceneManager>.Instance;
			if (mafiaSceneManager.NowZone == GAME_ZONE_TYPE.Battle)
			{
				yield return new WaitForSeconds(10.0f);
			}

			if (PopupManager.IsOpendPopup<QuestPopup>())
			{
				ClearQuestCompleteQueue();
			}

			if (!PopupManager.IsOpendPopup<QuestCompletePopup>()
			&& !PopupManager.IsOpendPopup<GachaPopup>()
			&& _questCompleteQueue.Count > 0)
			{
				PopupManager.Open<QuestCompletePopup>(_questCompleteQueue.Dequeue(), null, null, true);
			}

			if (_questCompleteQueue.Count == 0)
			{
				break;
			}

			yield return new WaitForSeconds(1.0f);
		}

		yield break;
	}

	/// <summary>
	/// True when the type's progress array holds a record with the same type, group_id and step;
	/// any other quest type gives false.
	/// </summary>
	public bool IsAlreadyReceivedQuestProgressStep(QuestType questType, uint groupID, uint step)
	{
		switch (questType)
		{
			case QuestType.QUEST_DAILY:
				{
					return System.Array.Exists(dailyQuestProgress, x => x.type == (uint)questType && x.group_id == groupID && x.step == step);
				}
			case QuestType.QUEST_WEEKLY:
				{
					return System.Array.Exists(weeklyQuestProgress, x => x.type == (uint)questType && x.group_id == groupID && x.step == step);
				}
			case QuestType.QUEST_EVENT:
				{
					return System.Array.Exists(eventQuestProgress, x => x.type == (uint)questType && x.group_id == groupID && x.step == step);
				}
		}
		return false;
	}

	/// <summary>
	/// List rewards are checked first; the step check only runs when none is found.
	/// </summary>
	public bool HasReceivableQuestReward(QuestType questType, uint groupID)
	{
		bool result = HasReceivableQuestListReward(questType, groupID);
		if (!result)
		{
			result = HasReceivableQuestStepReward(questType, groupID);
		}

		return result;
	}

	/// <summary>
	/// Any clear quest counts as a receivable list reward, and event quests must also be opened. An
	/// unknown event group is reported with a stack trace and gives false.
	/// </summary>
	public bool HasReceivableQuestListReward(QuestType questType, uint groupID)
	{
		switch (questType)
		{
			case QuestType.QUEST_DAILY:
				{
					for (int i = 0; i < dailyQuest.Length; ++i)
					{
						if (dailyQuest[i].IsClear())
						{
							return true;
						}
					}
				}
				break;
			case QuestType.QUEST_WEEKLY:
				{
					for (int i = 0; i < weeklyQuest.Length; ++i)
					{
						if (weeklyQuest[i].IsClear())
						{
							return true;
						}
					}
				}
				break;
			case QuestType.QUEST_EVENT:
				{
					if (!clssifiedEventQuest.ContainsKey(groupID))
					{
						Util.ShowErrorForDesigner(string.Format("Invalid Event Quest GroupID : {0}\n{1}", groupID, System.Environment.StackTrace));
					}
					else
					{
						for (int i = 0; i < clssifiedEventQuest[groupID].Count; ++i)
						{
							if (!clssifiedEventQuest[groupID][i].IsOpened())
							{
								continue;
							}

							if (clssifiedEventQuest[groupID][i].IsClear())
							{
								return true;
							}
						}
					}
				}
				break;
		}

		return false;
	}

	/// <summary>
	/// Compares the ratio current/total against each master step's QuestPerventRatio; a step counts
	/// once the ratio reaches it and no received record exists. Daily and weekly steps come from
	/// the master table by type and the player's league, event steps by group. Example: 40/100 =
	/// 0.4 with steps at 0.3 and 0.6 and step 0.3 not yet received gives true.
	/// </summary>
	public bool HasReceivableQuestStepReward(QuestType questType, uint groupID)
	{
		uint totalQuestPoint = Instance.GetTotalQuestPoint(questType, groupID);
		uint currentQuestPoint = Instance.GetCurrentQuestPoint(questType, groupID);
		float progressQuestCompleteValue = (float)currentQuestPoint / (float)totalQuestPoint;

		switch (questType)
		{
			case QuestType.QUEST_DAILY:
			case QuestType.QUEST_WEEKLY:
				MasterData.MasterQuestProgress[] masterQuestProgress = MasterTable.Instance.GetMasterQuestProgress((uint)questType, LocalUserData.Instance.league.league_master_id);
				for (int i = 0; i < masterQuestProgress.Length; ++i)
				{
					if (progressQuestCompleteValue >= masterQuestProgress[i].QuestPerventRatio && !Instance.IsAlreadyReceivedQuestProgressStep(questType, groupID, masterQuestProgress[i].Step))
					{
						return true;
					}
				}
				break;
			case QuestType.QUEST_EVENT:
				MasterData.MasterQuestEventProgress[] masterQuestEventProgress = MasterTable.Instance.GetMasterQuestEventProgress(groupID);
				for (int i = 0; i < masterQuestEventProgress.Length; ++i)
				{
					// Steps are not tied to quests by position, so only skip when no quest of the
					// group is opened.
					if (!clssifiedEventQuest[groupID].Exists(x => x.IsOpened()))
					{
						continue;
					}

					if (progressQuestCompleteValue >= masterQuestEventProgress[i].QuestPerventRatio && !Instance.IsAlreadyReceivedQuestProgressStep(questType, groupID, masterQuestEventProgress[i].Step))
					{
						return true;
					}
				}
				break;
		}

		return false;
	}

	/// <summary>
	/// True only when an opened, clear quest of the group has the given day; an unknown group is
	/// reported and gives false.
	/// </summary>
	public bool HasReceivableEventQuestListReward(uint groupID, uint day)
	{
		if (!clssifiedEventQuest.ContainsKey(groupID))
		{
			Util.ShowErrorForDesigner(string.Format("Invalid Event Quest GroupID : {0}\n{1}", groupID, System.Environment.StackTrace));
		}
		else
		{
			for (int i = 0; i < clssifiedEventQuest[groupID].Count; ++i)
			{
				if (!clssifiedEventQuest[groupID][i].IsOpened())
				{
					continue;
				}

				if (clssifiedEventQuest[groupID][i].IsClear())
				{
					if (clssifiedEventQuest[groupID][i].day == day)
						return true;
				}
			}
			return false;
		}

		return false;
	}
}
