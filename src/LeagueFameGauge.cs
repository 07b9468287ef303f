/*
 * Fills a fame slider for a league using the range from the previous league's promote threshold to
 * this league's threshold, and tints the bar with the league colour.
 */
using UnityEngine;
using MasterData;

public class LeagueFameGauge : MonoBehaviour
{
    public UISlider fameGauge;
	public UILabel labelMaxFame;
	public UILabel labelMinFame;

    public void SetLeague(WASObjectLeague league)
    {
        if (league == null)
        {
            MafiaDebug.Debug.LogError("LeagueFameGauge : league is null");
            return;
        }
        
		float minFame = 0f;

		MasterLeagueInfo prevLeague = MasterTable.Instance.GetMasterLeagueInfo(league.league_master_id - 1);
		if (prevLeague != null)
			minFame = prevLeague.PromoteFame;

        // Example: a previous threshold of 1000, this threshold 2000 and fame 1500 give
        // (1500-1000)/(2000-1000) = 0.5. With no entry at ID minus one, the range starts at 0.
        fameGauge.value = (league.user_fame - minFame) / (league.MasterLeague.PromoteFame - minFame);

		if (labelMinFame != null)
		{
			labelMinFame.text = minFame.ToString("N0");
		}
		if (labelMaxFame != null)
		{
			// Thresholds longer than six digits show as a dash, so 1000000 prints "-" while 999999
			// prints with grouped digits.
			labelMaxFame.text = (6 < league.MasterLeague.PromoteFame.ToString().Length) ? "-" : league.MasterLeague.PromoteFame.ToString("N0");
		}

        UISprite fameGaugeSprite = fameGauge.foregroundWidget as UISprite;
        if (fameGaugeSprite != null)
            fameGaugeSprite.color = NGUIText.ParseColor24(league.MasterLeague.LeagueColor, 1);
    }
}
