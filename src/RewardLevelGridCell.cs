/*
 * Grid cell for one season reward row. A zero in either rank bound selects the league layout, with
 * the league icon, name and the player's tier marker. Otherwise the rank layout shows either a
 * single top rank or a rank range. Both layouts show the reward icon and amount.
 */
using UnityEngine;

public class RewardLevelGridCell : GridCellBase
{
    /// <summary>
    /// The values are used as selector indices, so their order must match the selector's child
    /// objects.
    /// </summary>
    private enum LevelType
    {
        Rank,
        League,
    }

    private enum RankType
    {
        TopRank,
        NormalRank,
    }

    public ObjectSelector levelTypeSelector;
    public UITexture textureReward;
    public UILabel labelRewardAmount;
    
    // league
    public UISprite spriteLeagueIcon;
    public UILabel labelLeagueName;
    public ObjectSelector rankTypeSelector;

    // top
    public SpriteGrade topRankGrade;
    public UILabel labelTopRank;

    // normal
    public UILabel labelNormalRank;

    public GameObject objectMyTier;

    protected override void UpdateCellData(object data)
    {
        MasterData.MasterLeagueSeasonReward info = data as MasterData.MasterLeagueSeasonReward;
        if (info == null)
        {
            // Data that is null or not a season reward hides the cell.
            gameObject.SetActive(false);
            return;
        }

        // ranktype으로 리워드 타입을 체크할 수 있음.
        if (info.RankTo == 0 || info.RankFrom == 0)
        {
            levelTypeSelector.Select((int)LevelType.League);

            // league
            MasterData.MasterLeagueInfo masterLeagueInfo = MasterTable.Instance.GetMasterLeagueInfo(info.LeagueID);
            if (masterLeagueInfo == null)
            {
                spriteLeagueIcon.spriteName = string.Empty;
                // The id is kept in the text so that a missing league entry can be identified.
                labelLeagueName.text = string.Format("Invalid League {0}", info.LeagueID);
            }
            else
            {
                spriteLeagueIcon.spriteName = masterLeagueInfo.Icon;
                labelLeagueName.text = masterLeagueInfo.LocalLeagueName;
            }

            objectMyTier.SetActive(Singleton.Singleton<LocalUserData>.Instance.league.league_master_id == info.LeagueID);
        }
        else
        {
            levelTypeSelector.Select((int)LevelType.Rank);
            
            if (info.RankTo == info.RankFrom)
            {
                rankTypeSelector.Select((int)RankType.TopRank);

                // The grade is capped at 4: rank 2 shows grade 2 and rank 7 shows grade 4.
                topRankGrade.SetGrade(info.RankTo > 4 ? 4 : info.RankTo);
                labelTopRank.text = info.RankTo.ToString();
            }
            else
            {
                rankTypeSelector.Select((int)RankType.NormalRank);

                // A RankFrom of 99999999 or more is open-ended: ranks 11 to 50 read "11 - 50", and
                // an open-ended range from 11 reads "11+".
                if( info.RankFrom < 99999999 )
                {
                    labelNormalRank.text = string.Format("{0} - {1}", info.RankTo, info.RankFrom);
                }
                else
                {
                    labelNormalRank.text = string.Format("{0}+", info.RankTo);
                }
                
            }

            objectMyTier.SetActive(false);
        }

        // reward
        textureReward.mainTexture = RewardUIManager.GetRewardIconTexture(info.RewardType1, info.RewardType2);
        labelRewardAmount.text = string.Format("x{0}", info.RewardAmount);
    }
}
