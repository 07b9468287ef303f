/*
 * Shows the quest popup, with one tab for each loaded quest type and event group. Opening it
 * clears the manager's completion queue and builds the tabs. The first tab is selected once the
 * open finishes. Daily and weekly tabs share defaultQuestInfo. Each event group gets its own
 * QuestInfo prefab, loaded on first use under pivotQuestPrefab and cached by group ID. Only the
 * selected group's panel stays active.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Singleton;

using UnityEngine;

public class QuestPopup : PopupBase
{	
	public GridBase tabButtonGrid;
	
	public QuestInfo	defaultQuestInfo;
	public Transform pivotQuestPrefab;
	/// <summary>
	/// Panels are keyed by event group ID. Once added, they stay for the life of this popup.
	/// </summary>
	Dictionary<uint, QuestInfo> _eventQuestInfo = new Dictionary<uint, QuestInfo> ();
	
	public override void OnOpenEnter(object data, System.Action callback)
	{
		Singleton<MafiaQuestManager>.Instance.ClearQuestCompleteQueue();
		_InitTabButton();
		base.OnOpenEnter(data, callback);
	}

	public override void OnOpenEnd()
	{
		base.OnOpenEnd ();

		if(tabButtonGrid.cellList.Count > 0)
		{
			// Tabs are added daily first, then weekly, then event groups, so the first of these
			// that exists is shown.
			tabButtonGrid.cellList[0].ProcessGridCellEvent(GridCellEvent.Select);
		}
	}
	
	private void _InitTabButton()
	{
		List<QuestTabButtonGridCellData> cellData = new List<QuestTabButtonGridCellData>();		
		
		tabButtonGrid.ClearChilds();
		
		// A tab is created only for a quest collection the manager has loaded. Daily and weekly
		// tabs use group 0.
		if(Singleton<MafiaQuestManager>.Instance.dailyQuest != null)
		{
			cellData.Add( new QuestTabButtonGridCellData( DefsQuest.QuestType.QUEST_DAILY, 0 ) );
		}
		
		if(Singleton<MafiaQuestManager>.Instance.weeklyQuest != null)
		{
			cellData.Add( new QuestTabButtonGridCellData( DefsQuest.QuestType.QUEST_WEEKLY, 0 ) );
		}		
		
		if(Singleton<MafiaQuestManager>.Instance.eventQuest != null)
		{
			cellData.AddRange( Singleton<MafiaQuestManager>.Instance.GetEventQuestTabList() );
		}
		
		if( cellData.Count > 0 )
		{
			tabButtonGrid.AddCells<QuestTabButtonGridCellData>(cellData);
		}
	}
	
	public void OnClickTabButton(QuestTabButtonGridCell selectedCell)
	{
		// Works like radio buttons: the clicked tab gets Select and all others get UnSelect.
		for(int i = 0 ; i < tabButtonGrid.cellList.Count ; i++)
		{
			if(tabButtonGrid.cellList[i] != selectedCell)
			{
				tabButtonGrid.cellList[i].ProcessGridCellEvent(GridCellEvent.UnSelect);
			}
			else
			{				
				tabButtonGrid.cellList[i].ProcessGridCellEvent(GridCellEvent.Select);
			}
		}
	}
	
	public void OnSelectEventButton(QuestTabButtonGridCellData questCellData)
	{
		if( questCellData.questType == DefsQuest.QuestType.QUEST_DAILY || questCellData.questType == DefsQuest.QuestType.QUEST_WEEKLY )
		{
			defaultQuestInfo.gameObject.SetActive(true);
			pivotQuestPrefab.gameObject.SetActive(false);
			
			// Daily and weekly quests pass day 0, since their listings never read the selected
			// day.
			defaultQuestInfo.UpdateQuestInfo(questCellData.questType, questCellData.questGroupID, 0);
		}
		else if( questCellData.questType == DefsQuest.QuestType.QUEST_EVENT )
		{
			defaultQuestInfo.gameObject.SetActive(false);
			pivotQuestPrefab.gameObject.SetActive(true);
			
			// 이벤트 그룹에 따라 로드해야함
			// 만약 있으면 활성화된 프리팹을 꺼준다
			
			//없으면 로드한다
			if(!_eventQuestInfo.ContainsKey(questCellData.questGroupID))
			{
				// On the first visit to a group, its schedule names the asset bundle and prefab to
				// load. This lookup must succeed.
				MasterData.MasterQuestEventSchedule masterData = MasterTable.Instance.GetMasterQuestEventSchedule( questCellData.questGroupID );
				
				GameObject prefab = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>(masterData.PrefabAssetBundle, masterData.Prefab, LoadedAssetType.UIPrefab);
				QuestInfo info = prefab.GetComponent<QuestInfo>();
				
				// The first UIPanel in the new instance, inactive children included, is passed
				// with this popup's panel to SetLayerOver.
				QuestInfo loadedInfo = info.Instantiate(pivotQuestPrefab);				
				UIPanel questInfoPanel = loadedInfo.GetComponentInChildren<UIPanel>(true);
				if( questInfoPanel != null )
				{
					ExtendMethod.SetLayerOver( questInfoPanel, panel );
				}
				
				_eventQuestInfo.Add(questCellData.questGroupID, loadedInfo);	
			}
			
			//딕셔너리를 돌면서 해당 groupid를 제외한건 비활성화
			foreach(KeyValuePair<uint, QuestInfo> pair in _eventQuestInfo)
			{
				// After these toggles, only the panel for the chosen group is active. It is then
				// refreshed with that group's current event day.
				if(pair.Key == questCellData.questGroupID)
				{
					pair.Value.gameObject.SetActive(true);
				}
				else
				{
					pair.Value.gameObject.SetActive(false);
				}
			}
			
			// 해당 그룹을 활성화	
			_eventQuestInfo[questCellData.questGroupID].UpdateQuestInfo(questCellData.questType, questCellData.questGroupID, Singleton<MafiaQuestManager>.Instance.GetEventQuestDay(questCellData.questGroupID));
		}
	}
}
