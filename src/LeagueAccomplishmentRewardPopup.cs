/*
 * Shows a league's name and its reward card for the league id passed as open data.
 */
using MafiaDebug;
using MAFIA;

public class LeagueAccomplishmentRewardPopup : PopupBase
{
    public PrefabRewardCard prefabRewardCard;
    public UILabel labelLeagueName;

    public override void OnOpenEnter(object data, System.Action callback)
    {
        base.OnOpenEnter(data, callback);

        // data must be a boxed uint, or this cast throws. An unknown id logs an error and leaves
        // the labels unchanged.
        uint leagueID = (uint)data;

        var rewardLeague = MasterTable.Instance.GetMasterLeagueInfo(leagueID);
        if (rewardLeague == null)
        {
            Debug.LogErrorFormat("LeagueAccomplishmentRewardPopup Invalid League ID : {0}", leagueID);
            return;
        }

        labelLeagueName.text = rewardLeague.LocalLeagueNameNoColor;
        prefabRewardCard.Instance.SetReward(rewardLeague.LeagueRewardType1, rewardLeague.LeagueRewardType2, rewardLeague.LeagueRewardAmount);
    }
}
