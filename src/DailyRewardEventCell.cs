/*
 * Grid cell for one login reward schedule in the DailyRewardPopup list. It shows the schedule's
 * localized name, its button texture, and an indicator while that schedule has a reward to
 * receive. While enabled it listens to RadioStation.OnDailyRewardUpdated so the indicator follows
 * claims made elsewhere. Selecting a cell highlights it, tells the popup which schedule was
 * chosen, and sends UnSelect to every other cell in the grid.
 */
using UnityEngine;
using Singleton;

public class DailyRewardEventCell : GridCellBase
{
    public DailyRewardPopup dailyRewardPopup = null;
    public UILabel labelName = null;
    public UITexture textureEvent = null;
    public GameObject objectSelect = null;
    public GameObject objectRewardIndicator = null;

    uint _scheduleID = 0;
    public uint ScheduleID { get { return _scheduleID; } }

    void OnEnable()
    {
        // Subscribed only while enabled and removed in OnDisable, so hidden cells get no
        // broadcasts.
        RadioStation.OnDailyRewardUpdated += _UpdateRewardIndicator;
    }
    void OnDisable()
    {
        RadioStation.OnDailyRewardUpdated -= _UpdateRewardIndicator;
    }

    void _UpdateRewardIndicator(uint schedule)
    {
        // Broadcasts for other schedules are ignored, since every cell hears each one.
        if (schedule != _scheduleID)
        {
            return;
        }

        var loginReward = Singleton<LocalUserData>.Instance.GetLoginReward(schedule);
        if (loginReward == null)
        {
            return;
        }

        // The indicator mirrors IsReceivable; when no user data exists for the schedule the
        // indicator keeps its previous state.
        objectRewardIndicator.SetActive(loginReward.IsReceivable);
    }
    
    protected override void UpdateCellData(object data)
    {
        // The grid must pass a boxed uint; unboxing any other type throws InvalidCastException.
        _scheduleID = (uint)data;
        // Runs before the master lookup, so the indicator is set even when the schedule has no
        // master entry.
        _UpdateRewardIndicator(_scheduleID);

        var masterLoginRewardSchedule = MasterTable.Instance.GetMasterLoginRewardSchedule(ScheduleID);
        if (masterLoginRewardSchedule == null)
        {
            return;
        }

        labelName.text = Localization.Get(masterLoginRewardSchedule.Name);

        // With an empty texture name the previous texture stays, which matters when a cell is
        // reused for another schedule.
        if (!string.IsNullOrEmpty(masterLoginRewardSchedule.ButtonTexture_Name))
        {
            textureEvent.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(masterLoginRewardSchedule.ButtonTexture_AssetBundle, masterLoginRewardSchedule.ButtonTexture_Name, LoadedAssetType.Local);
        }
    }

    public override void ProcessGridCellEvent(GridCellEvent gridEvent)
    {
        switch (gridEvent)
        {
            case GridCellEvent.Select:
                OnButtonClick();
                break;
            case GridCellEvent.UnSelect:
                UnSelect();
                break;
        }
    }
    
    public void OnButtonClick()
    {
        objectSelect.SetActive(true);
        dailyRewardPopup.OnSelectEvent(ScheduleID);

        // Leaves this cell out so its own highlight stays on while the rest switch theirs off.
        for (int i = 0; i < grid.cellList.Count; ++i)
        {
            if (grid.cellList[i] == this)
            {
                continue;
            }

            grid.cellList[i].ProcessGridCellEvent(GridCellEvent.UnSelect);
        }
    }

    private void UnSelect()
    {
        objectSelect.SetActive(false);
    }
}
