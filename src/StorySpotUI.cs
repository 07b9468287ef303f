/*
 * Fills the spot detail from an episode and its master spot row. The spot's status for the
 * episode's difficulty and chapter decides which parts show: the level requirement while the spot
 * is locked by level, and the replay count once it is rewarded.
 */
using UnityEngine;
using MasterData;
using Singleton;

/// <summary>
/// Detail of the selected spot: its episode, the level it needs, its rewards and, for a spot
/// already rewarded, the replays left.
/// </summary>
public class StorySpotUI : MonoBehaviour
{
	public UILabel labelEpisodeName;
	public UILabel labelEpisodeDesc;
	public UILabel labelLevelRequired;
	public UILabel labelRewardGold;
	public UILabel labelRewardExp;
	public UILabel labelRewardStar;
	public GameObject objectReplay;
	public UILabel labelReplayCount;

	public void UpdateUI(EpisodeInfo info, MasterStorySpotInfo spot)
	{
		if (info == null || spot == null)
			return;

		labelEpisodeName.text = Localization.Get(info.Name);
		labelEpisodeDesc.text = Localization.Get(info.Desc);

		DefsScenario.EpisodeStatus status = spot.GetStatus(info.Difficulty, info.Chapter);

		// The level text is written for every status; only whether it is visible depends on the
		// lock.
		labelLevelRequired.gameObject.SetActive(status == DefsScenario.EpisodeStatus.LOCK_BY_LEVEL);
		labelLevelRequired.text = Localization.Format("Label_StoryEpisode_LevelRequired", spot.LevelRequired);

		// N0 adds group separators and no decimals, so 12345 shows as 12,345 under an English
		// culture.
		labelRewardGold.text = spot.RewardGold.ToString("N0");
		labelRewardExp.text = spot.RewardEXP.ToString("N0");
		labelRewardStar.text = spot.RewardStar.ToString();

		bool rewarded = status == DefsScenario.EpisodeStatus.REWARDED;
		objectReplay.SetActive(rewarded);
		if (rewarded)
			labelReplayCount.text = Singleton<ScenarioManager>.Instance.RemainReplayCount.ToString();
	}
}
