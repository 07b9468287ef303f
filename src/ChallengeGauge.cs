/*
 * Shows a challenge's win progress as one grid cell per possible win, filled up to the current win
 * count, and places a bonus-reward marker beside each cell whose reward row has a bonus. Init must
 * set the challenge index first. UpdateUI then reloads the challenge info from LocalUserData and
 * redraws both the gauge and the markers. UpdateGauge and UpdateRewardPoints read the cached
 * _curInfo, so they depend on UpdateUI having run at least once. Markers are created once per win
 * count, cached, and only restyled on later calls. A tapped marker toggles the shared detail
 * popup, while ForceOpenAdditionalRewardPopup opens it with a collect callback that refreshes the
 * gauge.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChallengeGauge : MonoBehaviour
{
	public GridBase grid;
	public ChallengeAdditionalRewardUI additionalDetailUI;
	public GameObject prefabChallengeRewardPoint;

	/// <summary>
	/// Set only by Init; used to look up the challenge info and passed on to the detail popup.
	/// </summary>
	private uint _challengeIndex;
	private MasterData.WASObject_ChellengeInfo _curInfo;

	/// <summary>
	/// Marker whose popup is currently open; tapping the same marker again closes the popup.
	/// </summary>
	private ChallengeAdditionalRewardPoint _lastSelected;
	/// <summary>
	/// Keyed by 1-based win count, matching the gauge cells; each win count gets at most one
	/// marker, which later calls reuse.
	/// </summary>
	private Dictionary<uint, ChallengeAdditionalRewardPoint> _rewardPointList
        = new Dictionary<uint, ChallengeAdditionalRewardPoint>();

	private void Awake()
	{
		// The detail popup stays hidden until a marker is tapped or the popup is forced open.
		additionalDetailUI.gameObject.SetActive(false);
	}

    public void Init( uint index )
    {
        _challengeIndex = index;
    }
    
    public void UpdateUI( uint winCount )
    {
        // Re-reads the info so MaxWinCount and reward_id reflect the latest local data before both
        // redraws.
        _curInfo = Singleton.Singleton<LocalUserData>.Instance.GetChallengeInfo( _challengeIndex );

        UpdateGauge(winCount);
		UpdateRewardPoints(winCount);
    }

    public void UpdateGauge( uint winCount )
    {
        // One flag per win slot, 1-based: with MaxWinCount 5 and winCount 2 the list is true,
        // true, false, false, false; with MaxWinCount 0 it is empty.
        List<bool> inputData = new List< bool >();
        for( uint iCount = 1; iCount <= _curInfo.MaxWinCount; ++iCount )
        {
            inputData.Add( iCount <= winCount );
        }
        
        grid.UpdateCells( inputData );
        grid.ResetPosition();
    }

	public void UpdateRewardPoints( uint winCount)
	{
		// 추가 보상 포인트 표시.
		MasterData.MasterChallengeReward reward = null;
		// Walks the same 1-based range as the gauge, so marker n lines up with cell n-1.
		for( uint iCount = 1; iCount <= _curInfo.MaxWinCount; ++iCount )
		{
			reward =  MasterTable.Instance.GetMasterChallengeReward(_curInfo.reward_id, iCount);
			// Only win counts with a reward row and a positive BonusRewardCount get a marker;
			// existing markers for other counts are left as they are.
			if( null != reward && 0 < reward.BonusRewardCount)
			{
				// 보상 포인트 아직 수령 안함.
				if( false == ChallengeRewardUI.IsCollectedReward(_curInfo, iCount))
				{
					// An uncollected bonus at exactly the current win count is marked
					// CurrentReward; uncollected bonuses at any other count, above or below, are
					// plain Reward.
					if(iCount == winCount)
					{
						_CreateRewardPoint(iCount, ChallengeAdditionalRewardPoint.RewardStatus.CurrentReward);
						
					}
					else
					{
						_CreateRewardPoint(iCount, ChallengeAdditionalRewardPoint.RewardStatus.Reward);
					}
				}
				else
				{
					_CreateRewardPoint(iCount, ChallengeAdditionalRewardPoint.RewardStatus.CollectedReward);
				}
			}
		}
	}

	/// <summary>
	/// Restyles the cached marker for this win count or instantiates a new one under this object. A
	/// new marker is positioned and registered only when a gauge cell exists at index win - 1.
	/// </summary>
	private void _CreateRewardPoint(uint win, ChallengeAdditionalRewardPoint.RewardStatus status)
	{		
		if(_rewardPointList.ContainsKey(win))
		{
			_rewardPointList[win].UpdateUI(win, status, _OpenAdditionalRewardPopup);
		}
		else
		{
			// 생성.
			GameObject rewardPoint = Instantiate(prefabChallengeRewardPoint) as GameObject;
			rewardPoint.transform.parent = this.transform;
			PluginUtil.InitLocalTransform(rewardPoint.transform);
			
			// Win counts are 1-based and the cell list is 0-based, so win 1 maps to cell 0.
			GridCellBase cell = GetCellGridChild((int)win - 1); // 0 index 기준.
			if(null != cell)
			{
				ChallengeAdditionalRewardPoint point = rewardPoint.GetComponent<ChallengeAdditionalRewardPoint>();

				// Shifts the marker half a cell width along x from its cell; with CellWidth 80 it
				// sits 40 units to the right.
				rewardPoint.transform.localPosition = cell.transform.localPosition 
													+ new Vector3(grid.CellWidth * 0.5f, 0, 0);// 옆에 생성되도록함.

				point.UpdateUI(win, status, _OpenAdditionalRewardPopup);
				_rewardPointList.Add(win, point);

			}

		}
	}
	
	private GridCellBase GetCellGridChild(int childIndex)
	{
		// Returns null for negative or past-the-end indexes instead of letting the list throw.
		if(0 > childIndex || grid.cellList.Count <= childIndex)
			return null;
		
		return grid.cellList[childIndex];

	}
	
    /// <summary>
    /// Does nothing unless a marker exists for winCount. Unlike a tap, it passes true and a
    /// completion callback to the popup and leaves _lastSelected unchanged.
    /// </summary>
    public void ForceOpenAdditionalRewardPopup(uint winCount, System.Action collectCallback = null)
    {
		if(_rewardPointList.ContainsKey(winCount))
		{
			ChallengeAdditionalRewardPoint selectedCell = _rewardPointList[winCount];

			additionalDetailUI.gameObject.SetActive(true);

			// Aligns the popup horizontally with the marker in world space while keeping its own
			// height, with z fixed at 1.
			float x = selectedCell.transform.position.x;
			float y = additionalDetailUI.transform.position.y;
			
			additionalDetailUI.transform.position = new Vector3(x, y, 1.0f);
			
			MasterData.MasterChallengeReward reward =  MasterTable.Instance.GetMasterChallengeReward(_curInfo.reward_id, winCount);
            if( null != reward )
            {
                additionalDetailUI.UpdateUI( _challengeIndex, 
                                            winCount, 
                                            reward.BonusRewardPopupType1, 
                                            reward.BonusRewardPopupType2, 
                                            reward.BonusRewardCount,
                                            true,
                                            () => 
                                            {
                                                // After collection, reloads the info and redraws
                                                // with the stored win count, so the marker can
                                                // switch to CollectedReward before the caller's
                                                // callback runs.
                                                _curInfo = Singleton.Singleton<LocalUserData>.Instance.GetChallengeInfo(_challengeIndex);

                                                UpdateGauge( _curInfo.win );
		                                        UpdateRewardPoints( _curInfo.win );

                                                if( null != collectCallback )
                                                    collectCallback();
                                            });
            }
		}

    }

	void _OpenAdditionalRewardPopup( ChallengeAdditionalRewardPoint selectedCell)
	{		
		// A second tap on the same marker hides the popup and clears the selection.
		if(_lastSelected == selectedCell)
		{
			additionalDetailUI.gameObject.SetActive(false);
			_lastSelected = null;

		}
		else
		{
			_lastSelected = selectedCell;
			
			// Turning the popup off and on again restarts its enable cycle even when it is already
			// showing for another marker.
			additionalDetailUI.gameObject.SetActive(false);
			additionalDetailUI.gameObject.SetActive(true);
			
			float x = selectedCell.transform.position.x;
			float y = additionalDetailUI.transform.position.y;
			
			additionalDetailUI.transform.position = new Vector3(x, y, 1.0f);
			
			// Looks up the reward by the tapped marker's own win condition, not by the current win
			// count.
			MasterData.MasterChallengeReward reward =  MasterTable.Instance.GetMasterChallengeReward(_curInfo.reward_id, selectedCell.WinCondition);
			if(null != reward)
			{
				additionalDetailUI.UpdateUI( _challengeIndex, 
				                            selectedCell.WinCondition, 
				                            reward.BonusRewardPopupType1, 
				                            reward.BonusRewardPopupType2, 
				                            reward.BonusRewardCount,
				                            false,
				                            null);
			}
		}
		
	}
}
