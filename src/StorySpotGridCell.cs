/*
 * One cell of the story spot grid, built from a master spot row wrapped in play info.
 * UpdateCellIcon hides every state object and then turns on the one matching the spot's status, in
 * a boss or normal variant chosen by whether the spot has a boss icon. It also sets a reward
 * marker and a selection highlight. Setting IsSelected redraws the cell, and the Action methods
 * let StorySpotPanel prepare and restore the cell around a spot action.
 */
using UnityEngine;
using MasterData;
using Singleton;

public class StorySpotGridCell : GridCellBase
{
    [HideInInspector]
    public StoryPlayInfo Data = null;
    StorySpotGrid parentGrid;

	bool _IsSelected = false;

    public GameObject ClearUI;
    public GameObject ClearUIBoss;
    public GameObject LockUI;
    public GameObject LockUIBoss;
    public GameObject SelectedUI;
    public GameObject SelectedUIBoss;
    public GameObject BaseUI;
    public GameObject BossUI;
    public GameObject RewardUI;
    public GameObject NormalLineObject;
    public GameObject ClearLineObject;

    public BoxCollider2D TouchCollider;
    public AnimatedAlpha[] alphaActions;
    public AnimatedWidget ClearLineWidget;

    public uint Spot
    {
        get { return Data.SelectedSpot.Spot; }
    }

    public bool IsSelected
	{ 
		get { return _IsSelected; }
		set
		{
			_IsSelected = value;
			UpdateCellIcon();
		}
	}
    public bool IsLastSpot
    {
        // The spot is last when its offset from the grid's first spot equals the spot count minus
        // one; e.g. with first spot 21 and 10 spots, that is spot 30.
        get { return Spot - parentGrid.StartSpotID == parentGrid.SpotCount - 1; }
    }
    public bool IsFirstSpot
    {
        get { return Spot == parentGrid.StartSpotID; }
    }

	protected override void UpdateCellData (object data)
	{
		Data = new StoryPlayInfo((MasterStorySpotInfo)data);
		parentGrid = grid as StorySpotGrid;

		// Clears the selection; the IsSelected setter redraws the icon as it does so.
		ReleaseSelect();
		UpdateCellIcon();
    }

	void UpdateCellIcon()
	{
		DefsScenario.EpisodeStatus status = Data.GetStatus();
        // isLocked is true when the status is neither lock status. In that case, the touch
        // collider is enabled and the clear, base or boss state is drawn; otherwise the lock state
        // is drawn.
        bool isLocked = !(status == DefsScenario.EpisodeStatus.LOCK_BY_LEVEL || status == DefsScenario.EpisodeStatus.LOCK_BY_EPISODE_STEP);

        TouchCollider.enabled = isLocked;

        ClearUI.SetActive(false);
        ClearUIBoss.SetActive(false);
        LockUI.SetActive(false);
        LockUIBoss.SetActive(false);
        BaseUI.SetActive(false);
        BossUI.SetActive(false);
        SelectedUI.SetActive(false);
        SelectedUIBoss.SetActive(false);

        // A non-empty boss icon selects the boss variants. RewardUI is set from HasReward in the
        // lock and unrewarded states and is left untouched in the rewarded state.
        if (!string.IsNullOrEmpty(Data.SelectedSpot.BossIcon))
        {
            if (!isLocked)
            {
                LockUIBoss.SetActive(true);
                RewardUI.SetActive(HasReward());
            }
            else
            {
                if (status == DefsScenario.EpisodeStatus.REWARDED)
                {
                    ClearUIBoss.SetActive(true);
                }
                else
                {
                    BossUI.SetActive(true);
                    RewardUI.SetActive(HasReward());
                }
            }
            SelectedUIBoss.SetActive(IsSelected);
        }
        else
        {
            if (!isLocked)
            {
                LockUI.SetActive(true);
                RewardUI.SetActive(HasReward());
            }
            else
            {
                if (status == DefsScenario.EpisodeStatus.REWARDED)
                {
                    ClearUI.SetActive(true);
                }
                else
                {
                    BaseUI.SetActive(true);
                    RewardUI.SetActive(HasReward());
                }
            }
            SelectedUI.SetActive(IsSelected);
        }

        // The clear line is 140 wide when isLocked is true and 2 otherwise; the first spot shows
        // neither connecting line.
        if (isLocked)
        {
            ClearLineWidget.width = 140;
        }
        else
        {
            ClearLineWidget.width = 2;
        }
        NormalLineObject.SetActive(!IsFirstSpot);
        ClearLineObject.SetActive(!IsFirstSpot);
    }

	/// <summary>
	/// Checks each job's unlock chapter and spot, looked up at difficulty 1, against this cell's
	/// spot ID. Jobs whose spot has no master row are skipped.
	/// </summary>
	public bool HasReward()
	{
		for(int i = 0, nMax = Singleton<LocalUserData>.Instance.job.Length; i < nMax; ++i)
		{
			MasterStorySpotInfo info = Singleton<ScenarioManager>.Instance.GetMasterSpotInfo(
				1u, 
				Singleton<LocalUserData>.Instance.job[i].job_unlock_chapter,
				Singleton<LocalUserData>.Instance.job[i].job_unlock_spot
			);
			if(info == null) continue;
			if(info.ID == Data.SelectedSpot.ID)
			{
				return true;
			}
		}
		
		return false;
    }
    
	public void OnClick()
	{
        IsSelected = true;
    }
    
    public void ReleaseSelect()
    {
        IsSelected = false;
    }

    /// <summary>
    /// After an action ends, restores every animated alpha to full and redraws the cell from its
    /// current status.
    /// </summary>
    public void ActionDoneSetting()
    {
        for (int i = 0; i < alphaActions.Length; i++)
        {
            alphaActions[i].alpha = 1;
        }
        
        UpdateCellIcon();
    }

    /// <summary>
    /// Used by StorySpotPanel when this spot is the cleared spot of an action: hides the clear icon
    /// and widens the line to 140.
    /// </summary>
    public void ActionClearSpotSetting()
    {
        ClearUI.gameObject.SetActive(false);
        ClearLineWidget.width = 140;
    }

    /// <summary>
    /// Used for the spot after the cleared one: shows the lock icon and narrows the line to 1.
    /// </summary>
    public void ActionNextSpotSetting()
    {
        LockUI.gameObject.SetActive(true);
        ClearLineWidget.width = 1;
    }
}
