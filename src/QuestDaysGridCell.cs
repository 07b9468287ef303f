/*
 * Draws one day button in the event quest day grid. The button is greyed out for days after today.
 * A click goes to QuestDays.SelectDay, and a Select event tells QuestEventInfo which day's quests
 * to list. The red dot shows whether that day has unclaimed rewards. While the cell is enabled, it
 * refreshes on every quest reward broadcast.
 */
using Singleton;
using UnityEngine;


public class QuestDaysGridCell : GridCellBase 
{	
	public QuestEventInfo questEventInfo;
	
	public QuestDays questDays;
	public UIButton buttonDay;
	public SpriteGradeArray buttonSpriteGrade;
	
	public UILabel labelDay;
	public GameObject objectRedDot;
	
	private QuestDaysGridCellData _cellData = null;
	
	/// <summary>
	/// Becomes ButtonStateDisabled only for days after today. After that, Select and UnSelect leave
	/// the button and sprite alone.
	/// </summary>
	private uint buttonState = 0;
	private const uint ButtonStateDisabled = 2;
	
	// getter
	public QuestDaysGridCellData CellData { get { return _cellData; } }
	

	void OnEnable()
	{
		// The subscription made here is removed in OnDisable, so a disabled cell never refreshes.
		RadioStation.OnQuestRewardUpdated += _UpdateRedDot;
	}		

	void OnDisable()
	{
		RadioStation.OnQuestRewardUpdated -= _UpdateRedDot;
	}

	private void _UpdateRedDot()
	{
		objectRedDot.SetActive(Singleton<MafiaQuestManager>.Instance.HasReceivableEventQuestListReward(_cellData.groupID, _cellData.day));
	}
	
	protected override void UpdateCellData(object data)
	{
		_cellData = data as QuestDaysGridCellData;
		labelDay.text = Localization.Format("CODE_DAY_VALUE", _cellData.day);
		
		// For example, with today = 2 and day = 3, the button is disabled and shows sprite grade
		// 2.
		if(_cellData.today < _cellData.day)
		{
			buttonState = ButtonStateDisabled;
			buttonDay.isEnabled = false;
			buttonSpriteGrade.SetGrade(buttonState);
		}
		
		_UpdateRedDot();
	}
	
	public override void ProcessGridCellEvent(GridCellEvent gridEvent)
	{
		switch (gridEvent)
		{
			// Sprite grades used here: 0 is unselected, 1 is selected and ButtonStateDisabled (2)
			// is a future day.
			case GridCellEvent.UnSelect:
				if(buttonState != ButtonStateDisabled)
				{
					//스프라이트 선택 해제
					buttonDay.isEnabled = true;
					buttonSpriteGrade.SetGrade(0);
				}
				break;

			case GridCellEvent.Select:
				if(buttonState != ButtonStateDisabled)
				{
					//스프라이트 선택 
					buttonDay.isEnabled = false;
					buttonSpriteGrade.SetGrade(1);
					
					// Every Select on an enabled cell reloads the quest list for that day, even if
					// the day is already the one shown.
					questEventInfo.OnSelectDay(_cellData.day);
				}
				break;
		}
	}
	
	public void OnClickDaysCell()
	{
		questDays.SelectDay(_cellData.day);
	}
}

/// <summary>
/// Holds a day cell's event group ID, its 1-based day number and the current event day it is
/// compared against.
/// </summary>
public class QuestDaysGridCellData
{
	public uint groupID;
	public uint day;
	public uint today;
	
	public QuestDaysGridCellData( uint group_id, uint _day, uint _today )
	{
		groupID = group_id;
		day = _day;
		today = _today;
	}
}
