/*
 * Drives a red dot that lights when daily, weekly or any event quest group has a reward to claim.
 * It recomputes when enabled and on every quest reward broadcast while enabled.
 */
using Singleton;
using UnityEngine;

public class QuestRewardChecker : MonoBehaviour 
{
	public GameObject objectRedDot;

	void OnEnable()
	{
		// The dot is computed before subscribing, so it is correct as soon as it is shown.
		_UpdateRedDot();
		RadioStation.OnQuestRewardUpdated += _UpdateRedDot;
	}	
	
	void OnDisable()
	{
		RadioStation.OnQuestRewardUpdated -= _UpdateRedDot;
	}

	private void _UpdateRedDot()
	{
		bool reddotActivated = false;
		
		if(Singleton<MafiaQuestManager>.Instance.dailyQuest != null)
		{
			reddotActivated = Singleton<MafiaQuestManager>.Instance.HasReceivableQuestReward(DefsQuest.QuestType.QUEST_DAILY, 0);
		}
		
		// The checks run in order: weekly only when daily found nothing, and events only when both
		// found nothing.
		if(!reddotActivated)
		{
			if(Singleton<MafiaQuestManager>.Instance.weeklyQuest != null)
			{
				reddotActivated = Singleton<MafiaQuestManager>.Instance.HasReceivableQuestReward(DefsQuest.QuestType.QUEST_WEEKLY, 0);
			}
		}
		
		if(!reddotActivated)
		{
			if(Singleton<MafiaQuestManager>.Instance.eventQuest != null)
			{
				// Each event group is checked by its group ID, stopping at the first group with a
				// reward. Daily and weekly pass group 0.
				uint[] groupList = Singleton<MafiaQuestManager>.Instance.GetEventQuestGroupList();
				
				for(int i = 0 ; i < groupList.Length ; i++)
				{
					reddotActivated = Singleton<MafiaQuestManager>.Instance.HasReceivableQuestReward(DefsQuest.QuestType.QUEST_EVENT, groupList[i]);
					
					if(reddotActivated) break;
				}
			}		
		}
		
		objectRedDot.SetActive(reddotActivated);
	}
}
