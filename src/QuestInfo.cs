/*
 * Shows one quest tab: the header through QuestLogInfo, point progress through
 * QuestCompleteRewardInfo, and a grid with a cell for each quest not yet complete. A claimed
 * reward comes back through OnGetQuestReward. After the player confirms, a coroutine fades the
 * claimed cell out, slides later cells up, refreshes point progress and re-enables clicks.
 * _questType, _questGroupID and _selectedDay are set in UpdateQuestInfo or OnSelectDay and read by
 * every list rebuild and by the reward animation.
 */
using System.Collections;
using System.Collections.Generic;
using Singleton;
using UnityEngine;

public class QuestInfo : MonoBehaviour
{
	public QuestLogInfo questLogInfo;
	public QuestCompleteRewardInfo questCompleteReward;
	public GridBase questListGrid;
	
	public ObjectSelector questCompleteSelector;	// 퀘스트를 다 끝냈으면 어느 이미지를 띄울지?
	/// <summary>
	/// The three timings below serve both as tween durations and as WaitForSeconds delays, so they
	/// are in seconds.
	/// </summary>
	public float timeCellDisappear;		//퀘스트를 보상받을 때 보상받는 셀이 사라지는 속도
	public float timeCellMove;		//셀이 사라지고 셀이 위로 올라가는 속도
	public float timeCellMoveTerm;	//한 셀에서 다른 셀이 올라가는 텀
	
	protected DefsQuest.QuestType _questType;
	protected uint _questGroupID;
	/// <summary>
	/// Only the event quest listing reads this. Daily and weekly listings ignore it.
	/// </summary>
	protected uint _selectedDay;
	
	public virtual void UpdateQuestInfo( DefsQuest.QuestType questType, uint questGroupID, uint today )
	{			
		_questType = questType;
		_questGroupID = questGroupID;
		// QuestPopup passes 0 here for daily and weekly tabs.
		_selectedDay = today;
		
		questLogInfo.UpdateQuest( questType, questGroupID );
		questCompleteReward.UpdateQuestCompleteRewardInfo( questType, questGroupID );
		
		_UpdateQuestList();		
	}
	
	protected void _UpdateQuestList()
	{
		// Old cells are cleared first, so each rebuild starts from an empty grid.
		questListGrid.ClearChilds();

		List<QuestListGridCellData> cellDataList = new List<QuestListGridCellData> ();

		switch(_questType)
		{
			case DefsQuest.QuestType.QUEST_DAILY:
				
				//퀘스트를 미리 셀렉가능한지 체크해서 리스트를 만들어두자			
				List<MasterData.WASObject_QuestDaily> sortedDailyQeustList = Singleton<MafiaQuestManager>.Instance.GetSortedDailyQuest();
				for( int i = 0 ; i < sortedDailyQeustList.Count ; i++ )
				{
					// A quest gets a cell only while IsComplete is false. The cell itself later
					// picks its state from IsClear.
					if( sortedDailyQeustList[i].IsComplete() == false )
					{
						cellDataList.Add( new QuestListGridCellData(_questType, sortedDailyQeustList[i].quest_idx, sortedDailyQeustList[i].quest_master_id) );
					}
				}
				break;
			case DefsQuest.QuestType.QUEST_WEEKLY:
				
				List<MasterData.WASObject_QuestWeekly> sortedWeekyQuestList = Singleton<MafiaQuestManager>.Instance.GetSortedWeeklyQuest();
				for( int i = 0 ; i < sortedWeekyQuestList.Count ; i++ )
				{
					if( sortedWeekyQuestList[i].IsComplete() == false )
					{
						cellDataList.Add( new QuestListGridCellData(_questType, sortedWeekyQuestList[i].quest_idx, sortedWeekyQuestList[i].quest_master_id ) );
					}
				}
				break;	
			case DefsQuest.QuestType.QUEST_EVENT:
				List<MasterData.WASObject_QuestEvent> sortedEventQuestList = Singleton<MafiaQuestManager>.Instance.GetSortedEventQuest(_questGroupID, _selectedDay);
				
				for( int i = 0 ; i < sortedEventQuestList.Count ; i++ )
				{
					if( sortedEventQuestList[i].IsComplete() == false )
					{
						// Event cells carry the group ID because event master data and progress
						// are looked up by group and master ID. Daily and weekly cells get group
						// 0.
						cellDataList.Add( new QuestListGridCellData(_questType,
							sortedEventQuestList[i].quest_idx,
							_questGroupID,
							sortedEventQuestList[i].quest_master_id) );
					}
				}
				break;
		}

		// An empty list, including for a quest type none of the cases handle, shows the
		// all-complete image and leaves the grid empty.
		if( cellDataList.Count > 0 )
		{
			questCompleteSelector.Select(0);	//0 진행중 1 모든퀘스트완료			
			
			questListGrid.AddCells<QuestListGridCellData>(cellDataList);
			questListGrid.ResetPosition();
		}
		else
		{
			questCompleteSelector.Select(1);
		}
	}


	#region QuestComplete


	public void OnGetQuestReward(QuestListGridCell questCell)
	{	
		// The animation starts only from the popup callback. StopAllCoroutines ends any earlier
		// reward animation on this component before the new one starts.
		PopupManager.InfoOK_Text( Localization.Get("Label_Quest_Reward_Done"), ()=>{
			base.StopAllCoroutines();
			base.StartCoroutine(_PlayQuestReward(questCell));
		});
	}

	IEnumerator _PlayQuestReward(QuestListGridCell questCell)
	{
		// Every cell button is disabled during the animation. The loop at the end re-enables only
		// the cells still active.
		for(int i = 0 ; i <  questListGrid.cellList.Count ; i++)
		{
			QuestListGridCell cell = questListGrid.cellList[i] as QuestListGridCell;
			
			if(null == cell)
			{
				continue;
			}
			
			cell.buttonCellClick.isEnabled = false;
		}

		UIWidget originCellWidget = questCell.GetComponent<UIWidget>();
		
		//셀을 없어지 게 한다			
		TweenAlpha tweenAlpha = TweenAlpha.Begin(questCell. gameObject, timeCellDisappear,0);
		tweenAlpha.animationCurve = AnimationCurve.EaseInOut(0, 0, 1f, 1);
		
		// While fading to alpha 0, the cell slides 100 units to the right of its current local
		// position. Both tweens use the same duration and ease curve.
		TweenPosition tweenPosition = TweenPosition.Begin(questCell.gameObject,
			timeCellDisappear, 
			new Vector3(originCellWidget.cachedTransform.localPosition.x+100, 
				originCellWidget.cachedTransform.localPosition.y,
				originCellWidget.cachedTransform.localPosition.z));
		tweenPosition.animationCurve = AnimationCurve.EaseInOut(0, 0, 1.0f, 1);
																
		// Waiting the full fade time lets the cell finish vanishing before it is deactivated.
		yield return new WaitForSeconds(timeCellDisappear);
		
		//셀 없애기		
		questCell.gameObject.SetActive(false);

		//퀘스트 리스트를 갱신하자
		// 진행할 퀘스트가 없으면 다 한 표시를 만들어두자
		bool isNextCells = false;
		// Set when any other cell, before or after the claimed one, is still active. If none is,
		// the all-complete image is shown.
		bool haveRemainCell = false;
		for(int i = 0 ; i <  questListGrid.cellList.Count ; i++)
		{
			// Cells before the claimed one stay in place. Each active cell after it moves up by
			// the claimed cell's widget height.
			if(questListGrid.cellList[i] == questCell)
			{
				isNextCells = true;
			}
			else
			{
				if(isNextCells == false)
				{
					//전에 것들은 셀이 하나이상 활성화되어있으면 됨
					if(questListGrid.cellList[i].gameObject.activeSelf == true)
					{						
						haveRemainCell = true;
					}
				}
				else
				{
					//다음 걸로 넘어갔을 때
					if(questListGrid.cellList[i].gameObject.activeSelf == true)
					{
						//다음 셀이면 움직임
						haveRemainCell = true;
						
						// For example, with a height of 120, a cell at y = -240 moves to y = -120.
						// Its x and z are set to 0.
						tweenPosition = TweenPosition.Begin(questListGrid.cellList[i].gameObject, timeCellMove,
							new Vector3( 0, questListGrid.cellList[i].transform.localPosition.y + originCellWidget.height, 0 ));
						tweenPosition.animationCurve =  AnimationCurve.EaseInOut(0, 0, 1.0f, 1);
						
						// This pause staggers the moves. With three later cells and a term of 0.1,
						// the loop finishes about 0.3 seconds after the first move starts.
						yield return new WaitForSeconds(timeCellMoveTerm);
						//셀 움직이는 시간을 줌
					}					
				}
			}			
		}
		
		if(haveRemainCell == false )
		{
			questCompleteSelector.Select(1);
		}
		
		yield return null;

		// Buttons come back only after the point progress coroutine has finished.
		yield return StartCoroutine( questCompleteReward.UpdateQuestPointProgress(_questType, _questGroupID) );

		yield return null;
				
		// Cells hidden by a claim are skipped, so they stay disabled.
		for(int i = 0 ; i <  questListGrid.cellList.Count ; i++)
		{
			if(questListGrid.cellList[i].gameObject.activeSelf == false)
			{
				continue;
			}
			
			QuestListGridCell cell = questListGrid.cellList[i] as QuestListGridCell;
			
			if(null == cell)
			{
				continue;
			}
			
			cell.buttonCellClick.isEnabled = true;
		}
	}

	#endregion
}
