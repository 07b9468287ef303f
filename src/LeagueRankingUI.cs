/*
 * Fills one ranking row's labels from either a league entry or a season top-ranking entry. The
 * league overload also picks a top-ranker decoration, hides the family label and sets the optional
 * league name and insignia. The season overload sets only rank, level, name and fame.
 */
using UnityEngine;

public class LeagueRankingUI : MonoBehaviour
{
    public UILabel labelRank;
    public UILabel labelLevel;
    public UILabel labelName;
    public UILabel labelFame;
    public UILabel labelLeagueName;
    public UILabel labelFamily;
    public UITexture textureFamily;
    public LeagueInsigniaCreator spriteLeagueMark;
    public ObjectSelector selectorTopRanker;


    public void SetRankingInfo(MasterData.WASObjectLeague leagueInfo)
    {
        if (leagueInfo == null)
        {
            return;
        }

        UpdateTopRanker((int)leagueInfo.league_group_rank);

        // N0 formats with group separators and no decimals, e.g. 12345 becomes "12,345" under an
        // English culture.
        labelRank.text = leagueInfo.league_group_rank.ToString("N0");
        labelLevel.text = DefsString.ToLevelString(leagueInfo.user_level);
        labelName.text = leagueInfo.user_nickname;
        labelFame.text = leagueInfo.user_fame.ToString("N0");

        labelFamily.gameObject.SetActive(false);
        if (labelLeagueName != null)
        {
            labelLeagueName.text = leagueInfo.MasterLeague.LocalLeagueName;
        }
        if (spriteLeagueMark != null)
        {
            // A league master id of 0 leaves the insignia untouched.
            if (leagueInfo.league_master_id != 0)
            {
                spriteLeagueMark.Set(leagueInfo.MasterLeague.Icon,  leagueInfo.godfather_win_count, false);
            }
        }
    }

    private void UpdateTopRanker(int rank)
    {
        if (selectorTopRanker != null)
        {
            // Ranks beyond the number of decoration objects disable the selector: with three
            // objects, rank 2 selects index 1 and rank 4 disables it.
            if (selectorTopRanker.Objs.Count < rank)
            {
                selectorTopRanker.Disable();
            }
            else
            {
                selectorTopRanker.Select(rank - 1);
            }
        }
    }

    public void SetRankingInfo(MasterData.WASObjectSeasonTopRanking rankInfo)
    {
        labelRank.text = rankInfo.user_rank.ToString("N0");
        labelLevel.text = DefsString.ToLevelString(rankInfo.user_level);
        labelName.text = rankInfo.user_nickname;
        labelFame.text = rankInfo.user_fame.ToString("N0");
    }
}
