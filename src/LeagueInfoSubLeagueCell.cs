/*
 * Shows one league in the info list: its fame range, a marker chosen by position, a current-league
 * marker and a locked text colour. Tapping opens the unlock info popup for that league. The data
 * is cleared on disable.
 */
using UnityEngine;
using MasterData;
using Singleton;

public class LeagueInfoSubLeagueCell : GridCellBase
{
	public UILabel labelPromoteFame;
	public GameObject[] objectSubLeague;
	public GameObject objectCurrent;

    public Color lockedColor;
    public Color defaultColor;

    private LeagueInfoSubLeagueCellData subLeagueData;

    private void OnDisable() 
    {
        subLeagueData = null;
    }

	protected override void UpdateCellData(object data)
	{
		subLeagueData = data as LeagueInfoSubLeagueCellData;
        if (subLeagueData == null)
            return;

		// The lower bound comes from the previous ID's threshold and the upper bound is one below
		// this league's own, so thresholds 1000 and 2000 display as 1,000 - 1,999.
		MasterLeagueInfo prevLeague = MasterTable.Instance.GetMasterLeagueInfo(subLeagueData.leagueInfo.ID - 1);
        MasterLeagueInfo nextLeague = MasterTable.Instance.GetMasterLeagueInfo(subLeagueData.leagueInfo.ID);
		
		string minPoint, maxPoint;
		minPoint = (prevLeague == null) ? "0" : prevLeague.PromoteFame.ToString("N0");
        // Thresholds longer than six digits leave the upper bound blank.
        maxPoint = (6 < nextLeague.PromoteFame.ToString().Length) ? "     " : (nextLeague.PromoteFame - 1).ToString("N0");

        labelPromoteFame.text = string.Format("{0} - {1}",minPoint,maxPoint);

		for (int i = 0; i < objectSubLeague.Length; ++i)
		{
			// Only the marker whose slot equals the data index is shown, so index 2 turns on
			// objectSubLeague[2] alone.
			objectSubLeague[i].SetActive(subLeagueData.index == i);
            objectCurrent.SetActive(subLeagueData.leagueInfo.ID == Singleton<LocalUserData>.Instance.league.league_master_id);
            
            if(!Singleton<LocalUserData>.Instance.CheckLeagueUnlock(subLeagueData.leagueInfo.ID))
            {
                labelPromoteFame.color = lockedColor;
            }
            else
            {
                labelPromoteFame.color = defaultColor;
            }
        }
	}

    public void OpenLeagueUnlockInfo()
    {
        // subLeagueData is null after disable or after data that is not a
        // LeagueInfoSubLeagueCellData, so this depends on a filled, enabled cell.
        PopupManager.Open<LeagueUnlockInformationPopup>(new LeagueUnlockInformationPopupData(subLeagueData.leagueInfo.ID));
    }
}
public class LeagueInfoSubLeagueCellData
{
    public int index;
    public MasterLeagueInfo leagueInfo;

    public LeagueInfoSubLeagueCellData(int idx, MasterLeagueInfo info)
    {
        index = idx;
        leagueInfo = info;
    }
}
