/*
 * Fills a quest tab's header with a name, a description and a countdown for the given quest type.
 * Daily and weekly use fixed localization keys. Event quests read their keys and end time from the
 * event schedule. Each of the three widgets is optional and skipped when null.
 */
using System;
using Singleton;
using UnityEngine;


public class QuestLogInfo : MonoBehaviour 
{
	public UILabel labelQuestName;
	public UILabel labelQuestDesc;
	public Cooltimer cooltimer;        	
	
	public void UpdateQuest( DefsQuest.QuestType questType, uint questGroupID )
	{
		switch(questType)
		{
				case DefsQuest.QuestType.QUEST_DAILY:
					if(null != labelQuestName)
					{
						labelQuestName.text = Localization.Get("QUEST_DAILY_Quest_Name");	
					}
					if(null != labelQuestDesc)
					{
						labelQuestDesc.text = Localization.Get("QUEST_DAILY_Quest_Desc");
					}
					if( null != cooltimer )
					{
						// The daily countdown runs to the server's contents reset time.
						cooltimer.StartCoolTime( Util.GetServerContentsResetTime(1), null );
					}
					break;
				case DefsQuest.QuestType.QUEST_WEEKLY:
					if(null != labelQuestName)
					{
						labelQuestName.text = Localization.Get("QUEST_WEEKLY_Quest_Name");	
					}
					if(null != labelQuestDesc)
					{
						labelQuestDesc.text = Localization.Get("QUEST_WEEKLY_Quest_Desc");
					}
					if( null != cooltimer )
					{
						//가장 최근 날짜에서 다음주 목요일의 날짜 구하기
						DateTime nextThursday = Util.GetNextDayOfWeekDay(Singleton<MafiaQuestManager>.Instance.weeklyQuest[0].insert_datetime, DayOfWeek.Thursday);						
						// Only the date of that next Thursday is kept, and the time is fixed at
						// 00:00:05.
						cooltimer.StartCoolTime(new DateTime(nextThursday.Year, nextThursday.Month, nextThursday.Day, 0,0,5), null);	//매주 목요일 0시 0분 5초
					}
					break;
				case DefsQuest.QuestType.QUEST_EVENT:
				MasterData.MasterQuestEventSchedule schedule = MasterTable.Instance.GetMasterQuestEventSchedule( questGroupID );
				
				// When the schedule is missing, a designer error is shown and the labels keep
				// their previous text.
				if(schedule == null)
				{
					Util.ShowErrorForDesigner( string.Format("QuestLogInfo - Can't Find MasterQuestEventSchedule GroupID : {0}", questGroupID) );
					return;
				}
				
				if(null != labelQuestName)
				{
					// The schedule's Name and Desc are localization keys, not display text.
					labelQuestName.text = Localization.Get(schedule.Name);
				}
				if(null != labelQuestDesc)
				{
					labelQuestDesc.text = Localization.Get(schedule.Desc);
				}
				if( null != cooltimer )
				{
					cooltimer.StartCoolTime(schedule.EndDatetime, null);
				}
					break;
		}
	}
}
