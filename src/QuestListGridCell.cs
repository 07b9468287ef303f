/*
 * Shows one quest row. It reads master data and player progress for the cell's quest type and
 * fills the labels, reward, points and progress. It also stores where the row's shortcut leads.
 * Clicking an unfinished quest offers a jump to a game zone. If the quest's content guide step is
 * not yet cleared, it offers a separate lock zone instead. Clicking a cleared quest sends a reward
 * request, and on success hands the cell to QuestInfo and broadcasts updates. The paid
 * force-complete button sends a different request and redraws the row on success.
 */
using Singleton;
using UnityEngine;

public class QuestListGridCell : GridCellBase 
{	
	public QuestInfo questInfo;
	
	public UILabel labelQuestName;
	public UILabel labelQuestDesc;
	public UIProgressBar questProgress;
	public UILabel labelQuestProgress;
	public QuestPointInfoForCell questPoint;
	public RewardInfoForQuestCell rewardInfo;
	public SpriteGradeArray[] questUITypeArray;
	public ObjectSelector questStateSelector;
	public UIButton buttonCellClick;		//액션이 잠시 동안 좀 강제 클릭이 막혀야하는 문제가 있어서..

	public PrefabNewBuyButton forceCompleteButton;
	
	private QuestListGridCellData _cellData = null;
	
	/// <summary>
	/// These shortcut fields are copied from master data in _UpdateQuestCell and read only by
	/// OnClickQuest.
	/// </summary>
	private GAME_ZONE_TYPE _shortcutZone;
	private object _shortcutZoneData;
	private uint _misstionID;
	private uint _contentsUnlockID;
	private GAME_ZONE_TYPE _lockShortcutZone;	
	private object _lockShortcutZoneData;

	private DefsReward.RewardType _forceCompleteRewardType;


	protected override void UpdateCellData(object data)
	{		
		_cellData = data as QuestListGridCellData;
		_UpdateQuestCell();
	}
	
	private void _UpdateQuestCell()
	{
		// QuestInfo disables this button during its reward animation, so each refresh turns it
		// back on.
		buttonCellClick.isEnabled = true;

		switch(_cellData.questType)
		{
		case DefsQuest.QuestType.QUEST_DAILY:
			MasterData.MasterQuestList _masterQuestList = MasterTable.Instance.GetMasterQuestListInfo(_cellData.questMasterID);
			MasterData.WASObject_QuestDaily _dailyQuestData = Singleton<MafiaQuestManager>.Instance.GetDailyQuestInfo(_cellData.questMasterID);

			_UpdateQuestInfo(_masterQuestList.QuestName,_dailyQuestData.GetQeustDesc(),
				_masterQuestList.QuestPoint,_masterQuestList.QuestRewardType1,_masterQuestList.QuestRewardType2,_masterQuestList.QuestRewardAmount);


			// The master data UIType starts at 1, while the grade index starts at 0. For example,
			// UIType 1 selects grade 0.
			_UpdateQuestUIType( _masterQuestList.UIType-1 );
				
			_contentsUnlockID = _masterQuestList.ContentGuideID;
			_shortcutZone = _masterQuestList.ShortcutZoneType;
			_shortcutZoneData = _masterQuestList.ShortcutZoneData;
			_lockShortcutZone = _masterQuestList.LockShortcutZoneType;
			_lockShortcutZoneData = _masterQuestList.LockShortcutZoneData;
			_misstionID = _masterQuestList.MissionID;
				
			// State 1 marks a claimable reward. State 0 shows progress and the force-complete
			// price. OnClickQuest branches on this same index.
			if(_dailyQuestData.IsClear()==true)
			{
				questStateSelector.Select(1);
			}
			else
			{
				questStateSelector.Select(0);
					
				_UpdateQuestProgress(_dailyQuestData.count1,_dailyQuestData.condition1);
				// CompleteType1 decides the currency of the force-complete price. With NONE, the
				// button is not set up.
				_UpdateForceCompleteButton((DefsReward.RewardType)_masterQuestList.CompleteType1, _masterQuestList.CompleteAmount);
			}
				
			break;
			
		case DefsQuest.QuestType.QUEST_WEEKLY:
			MasterData.MasterQuestList _weeklyMasterQuestList = MasterTable.Instance.GetMasterQuestListInfo(_cellData.questMasterID);
			MasterData.WASObject_QuestWeekly _weeklyQuestData = Singleton<MafiaQuestManager>.Instance.GetWeeklyQuestInfo(_cellData.questMasterID);
				
			_UpdateQuestInfo(_weeklyMasterQuestList.QuestName,_weeklyQuestData.GetQeustDesc(),
				_weeklyMasterQuestList.QuestPoint,_weeklyMasterQuestList.QuestRewardType1,_weeklyMasterQuestList.QuestRewardType2,_weeklyMasterQuestList.QuestRewardAmount);
				
			_UpdateQuestUIType( _weeklyMasterQuestList.UIType - 1);
				
			_contentsUnlockID = _weeklyMasterQuestList.ContentGuideID;
			_shortcutZone = _weeklyMasterQuestList.ShortcutZoneType;
			_shortcutZoneData = _weeklyMasterQuestList.ShortcutZoneData;
			_lockShortcutZone = _weeklyMasterQuestList.LockShortcutZoneType;
			_lockShortcutZoneData = _weeklyMasterQuestList.LockShortcutZoneData;
			_misstionID = _weeklyMasterQuestList.MissionID;
				
			if(_weeklyQuestData.IsClear()==true)
			{
				questStateSelector.Select(1);
			}
			else
			{
				questStateSelector.Select(0);
					
				_UpdateQuestProgress(_weeklyQuestData.count1,_weeklyQuestData.condition1);
				_UpdateForceCompleteButton((DefsReward.RewardType)_weeklyMasterQuestList.CompleteType1, _weeklyMasterQuestList.CompleteAmount);
			}
				
			break;
		case DefsQuest.QuestType.QUEST_EVENT:
			{	
				// Event master data and event progress are both looked up by group ID together
				// with master ID.
				MasterData.MasterQuestEventList _eventMasterQuestList = MasterTable.Instance.GetMasterQuestEventListInfo(_cellData.questGroupID, _cellData.questMasterID);
				MasterData.WASObject_QuestEvent _eventQuestData = Singleton<MafiaQuestManager>.Instance.GetEventQuestInfo(_cellData.questGroupID, _cellData.questMasterID);
					
				_UpdateQuestInfo(_eventMasterQuestList.QuestName,_eventQuestData.GetQeustDesc(),
					_eventMasterQuestList.QuestPoint,_eventMasterQuestList.QuestRewardType1,_eventMasterQuestList.QuestRewardType2,_eventMasterQuestList.QuestRewardAmount);
				
				_UpdateQuestUIType( _eventMasterQuestList.UIType - 1);
					
				_contentsUnlockID = _eventMasterQuestList.ContentGuideID;
				_shortcutZone = _eventMasterQuestList.ShortcutZoneType;
				_shortcutZoneData = _eventMasterQuestList.ShortcutZoneData;
				_lockShortcutZone = _eventMasterQuestList.LockShortcutZoneType;
				_lockShortcutZoneData = _eventMasterQuestList.LockShortcutZoneData;
				_misstionID = _eventMasterQuestList.MissionID;
					
				if(_eventQuestData.IsClear()==true)
				{
					questStateSelector.Select(1);
				}
				else
				{
					questStateSelector.Select(0);
						
					_UpdateQuestProgress(_eventQuestData.count1,_eventQuestData.condition1);
					_UpdateForceCompleteButton((DefsReward.RewardType)_eventMasterQuestList.CompleteType1, _eventMasterQuestList.CompleteAmount);
				}
			}				
			break;
		}
	}

	private void _UpdateForceCompleteButton( DefsReward.RewardType completeType, uint completeAmount )
	{
		_forceCompleteRewardType = completeType;
			
		if(_forceCompleteRewardType != DefsReward.RewardType.NONE)
		{
			// The callbacks are assigned rather than added, so repeated refreshes do not stack
			// handlers.
			forceCompleteButton.Instance.callBack = _OnForceComplete;
			// The end callback closes the whole quest popup.
			forceCompleteButton.Instance.callBackEnd = () => {
				PopupManager.Close<QuestPopup>();
			};

			forceCompleteButton.Instance.SetPrice(_forceCompleteRewardType, completeAmount);
		}
	}

	private void _UpdateQuestInfo( string questName, string questDesc, 
		uint point, uint rewardType1, uint rewardType2, uint rewardAmount )
	{
		labelQuestName.text = questName;
		labelQuestDesc.text = questDesc;
		
		// The points row is hidden when the quest gives 0 points, though its label is still
		// written.
		questPoint.gameObject.SetActive(point != 0);
		questPoint.SetQuestPoint(point);
		
		rewardInfo.SetReward(rewardType1, rewardType2, rewardAmount);
	}
	
	private void _UpdateQuestProgress( float currentValue, float maxValue )
	{
		// For example, a count of 3 with a condition of 5 gives a bar value of 0.6 and the text
		// "3/5".
		questProgress.value = currentValue / maxValue;
		labelQuestProgress.text = string.Format("{0}/{1}", currentValue, maxValue );
	}
	
	private void _UpdateQuestUIType( uint uiType )
	{
		// Every sprite in the array gets the same grade.
		for(int i = 0 ; i < questUITypeArray.Length; i++)
		{
			questUITypeArray[i].SetGrade(uiType);
		}
	}
	
	public void OnClickQuest()
	{
		#region QuestMissionGuide
		
		// Index 0 means the quest is still in progress. Any other index is handled as a claimable
		// reward.
		if(questStateSelector.SelectedIndex == 0)
		{
			// A content guide ID of 0 skips the lock check. A nonzero ID that is not cleared
			// offers the lock zone instead, or nothing if that zone is None.
			if( _contentsUnlockID != 0 && 
				Singleton<CSVManager>.Instance.contentsGuideTable.IsClear( _contentsUnlockID ) == false)
			{
				if(_lockShortcutZone != GAME_ZONE_TYPE.None)
				{
					// The message key ends with the mission ID; for example, mission 12 reads
					// "Label_Quest_Mission_Guide_Lock_12". Confirming closes the quest popup and
					// then changes the zone.
					PopupManager.InfoYesOrNo( Localization.Get("Label_Quest_Mission_Guide_Lock_"+_misstionID), ()=>{
						PopupManager.Close<QuestPopup>();

						Singleton<mfSceneManager>.Instance.ChangeGameZone(_lockShortcutZone, null, _lockShortcutZoneData);
					});
				}
			}
			else
			{
				if(_shortcutZone != GAME_ZONE_TYPE.None)
				{				
					PopupManager.InfoYesOrNo( Localization.Get("Label_Quest_Mission_Guide_"+_misstionID), ()=>{
						PopupManager.Close<QuestPopup>();
						
						Singleton<mfSceneManager>.Instance.ChangeGameZone(_shortcutZone, null, _shortcutZoneData);
					});
				}
			}		
			
		}
		else
		{
			// The request identifies the quest by type and by quest index, not by master ID.
			WAS_GET_QUEST_REWARD req = new WAS_GET_QUEST_REWARD ();
			
			req.reqData.type = (uint)_cellData.questType;
			req.reqData.quest_idx = _cellData.questIndex;
			
			// The custom reader reports success without reading anything from the response.
			req.resReadWasCustomDataFn += (LitJson.JsonReader _reader, string _str) =>{
				return WasDataResult.Success;
			};
			
			// On success, QuestInfo starts the removal animation. The quest reward broadcast then
			// refreshes the red dots that subscribe to it, such as day cells and
			// QuestRewardChecker.
			req.resWasDataSuccessFn += (WASPacketBase _packet) =>{
				questInfo.OnGetQuestReward(this);
				RadioStation.QuestRewardUpdated();
				RadioStation.MailUpdate();
				return;
			};
			
			req.Send(true);			
		}

		#endregion
	}


	private void _OnForceComplete()
	{
		// The confirmation text shows the reward name of the force-complete currency and the
		// button's current price.
		string message = Localization.Format ("Label_Quest_Complete_OK", RewardUIManager.GetRewardName (_forceCompleteRewardType, 0), forceCompleteButton.Instance.Price);
		// Yes runs _OnForceCompleteOK. No has no callback.
		PopupManager.Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.YES_NO, message, _OnForceCompleteOK, null));
	}

	private void _OnForceCompleteOK()
	{
		WAS_GET_QUEST_REWARD_BY_MONEY req = new WAS_GET_QUEST_REWARD_BY_MONEY();
		
		req.reqData.type = (uint)_cellData.questType;
		req.reqData.quest_idx = _cellData.questIndex;
		
		req.resReadWasCustomDataFn += (LitJson.JsonReader _reader, string _str) =>{
			return WasDataResult.Success;
		};
		
		req.resWasDataSuccessFn += (WASPacketBase _packet) =>{
			// 리스트 갱신
			_UpdateQuestCell();

			return;
		};

		req.Send(true);	
	}
}

/// <summary>
/// questIndex identifies the quest in reward requests, and questMasterID is used for data lookups.
/// questGroupID matters only for event quests.
/// </summary>
public class QuestListGridCellData
{
	public DefsQuest.QuestType questType;
	public uint			questIndex;
	public uint questGroupID;
	public uint questMasterID;
	
	/// <summary>
	/// Used for daily and weekly quests, so the group is set to 0.
	/// </summary>
	public QuestListGridCellData(DefsQuest.QuestType quest_type, uint questIdx, uint quest_master_id)
	{
		questType = quest_type;
		questIndex = questIdx;
		
		questGroupID = 0;
		questMasterID = quest_master_id;
	}
	
	public QuestListGridCellData( DefsQuest.QuestType quest_type, uint questIdx, uint quest_group_id, uint quest_master_id )
	{
		questType = quest_type;
		questIndex = questIdx;
		
		questGroupID = quest_group_id;
		questMasterID = quest_master_id;
	}
}
