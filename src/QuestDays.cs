/*
 * Builds the day buttons for an event quest group and keeps one of them selected. QuestEventInfo
 * calls UpdateDays and then SelectDay, and each day cell calls SelectDay again when it is clicked.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestDays : MonoBehaviour 
{
	public GridBase daysGrid;

	public void UpdateDays(DefsQuest.QuestType questType, uint questGroupID, uint today)
	{		
		// For any type other than an event quest, the grid is left as it was.
		if(questType != DefsQuest.QuestType.QUEST_EVENT)
		{
			return;
		}
		
		MasterData.MasterQuestEventSchedule masterData = MasterTable.Instance.GetMasterQuestEventSchedule(questGroupID);
		
		if(masterData == null)
		{
			Util.ShowErrorForDesigner( string.Format("이벤트 퀘스트 스케쥴이 잘못됐어요. GroupID : {0}", questGroupID) );
			return;
		}
		
		List<QuestDaysGridCellData> cellData = new List<QuestDaysGridCellData>();
		
		daysGrid.ClearChilds();
		
		// Days are numbered from 1, so a schedule with Days = 3 gives cells for days 1, 2 and 3.
		for(uint i = 0 ; i < masterData.Days ; i++)
		{
			cellData.Add( new QuestDaysGridCellData(questGroupID, i+1, today) );			
		}
		
		daysGrid.AddCells<QuestDaysGridCellData>(cellData);
		daysGrid.ResetPosition();
	}
	
	public void SelectDay( uint day )
	{
		bool find = false;
		QuestDaysGridCell daysCell = null;
		for( int i = 0 ; i < daysGrid.cellList.Count ; i++ )
		{
			daysCell = daysGrid.cellList[i] as QuestDaysGridCell;
			
			if(daysCell.CellData.day == day)
			{
				daysCell.ProcessGridCellEvent(GridCellEvent.Select);
				find = true;
			}
			else
			{
				daysCell.ProcessGridCellEvent(GridCellEvent.UnSelect);
			}
		}
		
		// 미래의 날짜를 선택하면 제일 마지막 날짜를 셀렉시킴
		if(!find)
		{
			// When no cell matched, the last cell in grid order gets Select. For example, with
			// today = 5 and a 3-day schedule, day 3 is selected.
			daysGrid.cellList[daysGrid.cellList.Count-1].ProcessGridCellEvent(GridCellEvent.Select);
		}
	}
}
