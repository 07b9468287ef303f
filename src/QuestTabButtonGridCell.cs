/*
 * Drives one tab button in the quest popup grid: it shows the tab's localized name and a red dot
 * for claimable rewards, and forwards clicks and selection to QuestPopup. Cell data arrives
 * through UpdateCellData and is kept for later red dot refreshes, which also run on
 * OnQuestRewardUpdated while enabled.
 */
using UnityEngine;

public class QuestTabButtonGridCell : GridCellBase
{
    public QuestPopup questPopup;
    public UIButton buttonTab;
    public UILabel labelQuestName;
    public GameObject objectRedDot;

	private QuestTabButtonGridCellData _cellData;
    
    /// <summary>
    /// Subscribes only while enabled; OnDisable removes the same handler, so an inactive cell
    /// leaves no subscription behind.
    /// </summary>
    private void OnEnable()
    {
        RadioStation.OnQuestRewardUpdated += _UpdateRedDot;
    }

    private void OnDisable()
    {
        RadioStation.OnQuestRewardUpdated -= _UpdateRedDot;
    }

    /// <summary>
    /// Daily and weekly tabs use fixed localization keys, while event tabs look up their name by
    /// questGroupID.
    /// </summary>
    protected override void UpdateCellData(object data)
    {
        _cellData = data as QuestTabButtonGridCellData;

        switch (_cellData.questType)
        {
            case DefsQuest.QuestType.QUEST_DAILY:
                labelQuestName.text = Localization.Get("QUEST_DAILY_Quest_Name");
            break;
            case DefsQuest.QuestType.QUEST_WEEKLY:
                labelQuestName.text = Localization.Get("QUEST_WEEKLY_Quest_Name");
            break;
            case DefsQuest.QuestType.QUEST_EVENT:
                {
                    MasterData.MasterQuestEventSchedule masterQuestEventSchedule = MasterTable.Instance.GetMasterQuestEventSchedule(_cellData.questGroupID);             
                    if (masterQuestEventSchedule == null)
                    {
                        Util.ShowErrorForDesigner(string.Format("QuestLogInfo - Can't Find MasterQuestEventSchedule GroupID : {0}", _cellData.questGroupID));
                        // Returning here also skips the red dot refresh for this cell.
                        return;
                    }
                    labelQuestName.text = Localization.Get(masterQuestEventSchedule.Name);
                }
            break;
            default:
            break;
        }

        _UpdateRedDot();
    }

    /// <summary>
    /// Selecting disables the button so the active tab cannot be clicked again, and passes the data
    /// to the popup; unselecting enables the button again.
    /// </summary>
    public override void ProcessGridCellEvent(GridCellEvent gridEvent)
    {
        switch(gridEvent)
        {
            case GridCellEvent.UnSelect:
                _ButtonEnable(true);
            break;
            case GridCellEvent.Select:
                _ButtonEnable(false);
                questPopup.OnSelectEventButton(_cellData);                
            break;
        }
    }

    private void _UpdateRedDot()
    {
        objectRedDot.SetActive(Singleton.Singleton<MafiaQuestManager>.Instance.HasReceivableQuestReward(_cellData.questType, _cellData.questGroupID));
    }

    public void OnClick()
    {
        questPopup.OnClickTabButton(this);
    }

    private void _ButtonEnable(bool enable)
    {
        buttonTab.isEnabled = enable;
    }
}

public class QuestTabButtonGridCellData
{
    public DefsQuest.QuestType questType;
    public uint questGroupID;

    /// <summary>
    /// questGroupID defaults to 0; it is used for the schedule lookup and the reward check.
    /// </summary>
    public QuestTabButtonGridCellData(DefsQuest.QuestType quest_type, uint quest_group_id = 0)
    {
        questType = quest_type;
        questGroupID = quest_group_id;
    }
}
