/*
 * Fills a season reward row: rank text, optional league name, the player's tier marker, reward
 * icon, name and amount, a name style and an optional title texture. A zero in either rank bound
 * marks a league-based reward rather than a rank-based one.
 */
using UnityEngine;
using System.Linq;

public class LeagueSeasonRewardCell : MonoBehaviour
{
    public ObjectSelector NameSelector;
    public UITexture titleTexture;
    public UILabel rankLabel;
    public UITexture rewardIcon;
    public UILabel rewardLabel;
    public UILabel rewardAmountLabel;
    public UILabel leagueLabel;
    public GameObject myTier;

    public void UpdateCell(MasterData.MasterLeagueSeasonReward seasonReward)
    {
        // rank
        if (seasonReward.RankTo != seasonReward.RankFrom)
        {
            // RankTo is shown first as the lower bound. A RankFrom of 99999999 or more is
            // open-ended, so ranks 11 to 50 read "11 ~ 50" and an open-ended range from 11 reads
            // "11+".
            if (seasonReward.RankFrom < 99999999)
            {
                rankLabel.text = string.Format("{0} ~ {1}", seasonReward.RankTo.ToString(), seasonReward.RankFrom.ToString());
            }
            else
            {
                rankLabel.text = string.Format("{0}+", seasonReward.RankTo);
            }
            
        }
        else
        {
            rankLabel.text = seasonReward.RankTo.ToString();
        }

        // league
        if (leagueLabel != null)
        {
            MasterData.MasterLeagueInfo masterLeagueInfo = MasterTable.Instance.GetMasterLeagueInfo(seasonReward.LeagueID);
            leagueLabel.text = masterLeagueInfo.LocalLeagueName;
        }

        // me
        if (seasonReward.RankTo == 0 || seasonReward.RankFrom == 0)
        {
            // The tier marker shows only for a league-based reward that belongs to the player's
            // current league.
            myTier.SetActive(Singleton.Singleton<LocalUserData>.Instance.league.league_master_id == seasonReward.LeagueID);
        }
        else
        {
            myTier.SetActive(false);
        }

        // reward
        rewardIcon.mainTexture = RewardUIManager.GetRewardIconTexture(seasonReward.RewardType1, seasonReward.RewardType2);
        rewardLabel.text = RewardUIManager.GetRewardName(seasonReward.RewardType1, seasonReward.RewardType2);
        rewardAmountLabel.text = string.Format("x{0}", seasonReward.RewardAmount);

        if (NameSelector != null)
        {
            NameSelector.Select(seasonReward.RankTo == 0 ? 1 : 0);
        }

        // Season reward 테이블의 Title 컬럼은 텍스처 매니저에 설정된 텍스처 이름임. 이런식으로 하려면 범용적으로 바껴야 함.
        if(seasonReward.RankTitle != string.Empty)
        {
             // The texture is loaded by name from the ui__texture__league bundle; an empty title
             // hides the texture object instead.
             titleTexture.mainTexture = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<Texture>("ui__texture__league", seasonReward.RankTitle);
        }
        else
        {
            titleTexture.gameObject.SetActive(false);
        }
    }
}
