/*
 * Extends QuestInfo with a day selector for event quests. The quest list is filled through the day
 * cell's Select callback, not directly.
 */
using UnityEngine;


public class QuestEventInfo : QuestInfo
{

	public QuestDays	questDays;
	
	private uint _today = 0;
	
	public override void UpdateQuestInfo( DefsQuest.QuestType questType, uint questGroupID, uint today )
	{			
		_questType = questType;
		_questGroupID = questGroupID;
		
		_selectedDay = today;
		_today = today;
		
		questLogInfo.UpdateQuest( questType, questGroupID );
		questCompleteReward.UpdateQuestCompleteRewardInfo( questType, questGroupID );
		
		questDays.UpdateDays( questType, questGroupID, _today );
		// SelectDay makes the matching day cell call OnSelectDay, which fills the quest list for
		// today.
		questDays.SelectDay(_today);
	}
	
	public void OnSelectDay( uint selectedDay )
	{
		_selectedDay = selectedDay;		
		_UpdateQuestList();
	}
}
