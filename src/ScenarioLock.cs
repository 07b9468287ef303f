/*
 * Sets up a lock overlay for a story spot, showing the disabled episode cover and name. The
 * overlay is shown only when the spot's status is one of two locked states, and the method returns
 * whether it is visible.
 */
using UnityEngine;
using MafiaDebug;
using Singleton;
using Debug = MafiaDebug.Debug;

public class ScenarioLock : MonoBehaviour
{
    public UITexture textureEpisode;
    public UILabel labelEpisode;

    public bool SetLock(uint spotMasterID)
    {
        var masterSpot = MasterTable.Instance.GetMasterSpotInfo(spotMasterID);
        if (masterSpot == null)
        {
            Debug.LogError(string.Format("spot에 대한 정보가 없습니다 MasterID : {0}", spotMasterID));
            // Missing master data reports locked without changing the overlay's active state.
            return true;
        }

        var masterEpisode = MasterTable.Instance.GetMasterEpisodeInfo(masterSpot.GroupID, masterSpot.Episode);
        if (masterEpisode == null)
        {
            Debug.LogError(string.Format("spot에 대한 정보가 없습니다 groupID : {0}, episode : {1}", masterSpot.GroupID, masterSpot.Episode));
            return true;
        }

        if (textureEpisode != null)
        {
            // Loads the "_Disable" variant of the episode cover from the story asset bundle.
            textureEpisode.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(ScenarioManager.StoryAssetBundleName, string.Format("{0}_Disable", masterEpisode.CoverTextureName));
        }

        if (labelEpisode != null)
        {
            labelEpisode.text = Localization.Get(masterEpisode.Name);
        }

        var status = masterSpot.GetStatus();
        // Any other status hides the overlay.
        var isActive = (status == DefsScenario.EpisodeStatus.LOCK_BY_EPISODE_STEP || status == DefsScenario.EpisodeStatus.LOCK_BY_LEVEL);

        gameObject.SetActive(isActive);

        return isActive;
    }
}
