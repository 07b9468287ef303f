/*
 * Drives the story reward box panel. It shows a lock state until the player has any stars;
 * otherwise it shows a normal or a reward state depending on the wait timer. It also fills boxInfo
 * with a box built from the pool found for the current star count. UpdateUI runs on enable and
 * whenever RadioStation raises OnUpdateTotalReward, and the subscription is removed on disable.
 * ShowRewardPopup either warns, opens an info popup while the cooldown runs, or requests the
 * reward, after which WaitForEpisodeReward refreshes the panel.
 */
using UnityEngine;
using DefsBox;
using Singleton;


public class AdditiveStory : MonoBehaviour
{
    public StoryBoxInfo boxInfo;
    
    public GameObject NormalUI = null;
    public GameObject RewardUI = null;
    public GameObject LockUI = null;

    public UILabel level;

    /// <summary>
    /// This is the box last built by UpdateUI. ShowRewardPopup reads its ID for the info popup,
    /// which works because OnEnable has already run UpdateUI.
    /// </summary>
    private StoryBoxObject _boxObject;

    void OnEnable()
    {
        RadioStation.OnUpdateTotalReward += UpdateUI;
        UpdateUI();
    }

    void OnDisable()
    {
        RadioStation.OnUpdateTotalReward -= UpdateUI;
    }

    void UpdateUI()
    {
        LockUI.SetActive(Singleton<ScenarioManager>.Instance.StarCount == 0);

       
        if (Singleton<ScenarioManager>.Instance.StarCount == 0)
        {
            NormalUI.SetActive(false);
            RewardUI.SetActive(false);
            // With no stars, a placeholder box with ID 1 is shown.
            _boxObject = new StoryBoxObject(null, 1);
            boxInfo.UpdateBox(_boxObject);
        }
        else
        {
            // Normal and reward states never show together: the reward state shows exactly when
            // the wait time is not active.
            NormalUI.SetActive(StoryBoxUI.IsWaitTime());
            RewardUI.SetActive(!NormalUI.activeSelf);

            MasterData.MasterStoryBoxInfo boxinfo = null;
            // The pool ID is looked up from the star count and doubles as the level text and the
            // box ID.
            boxinfo = MasterTable.Instance.GetMasterStoryBoxInfoByStar(Singleton<ScenarioManager>.Instance.StarCount);
            level.text = boxinfo.PoolID.ToString();
            _boxObject = new StoryBoxObject(null, boxinfo.PoolID);
            boxInfo.UpdateBox(_boxObject);
        }
    }

    public void ShowRewardPopup()
    {
        if (Singleton<TutorialManager>.Instance.isPlaying)
        {
            return;
        }
        if (Singleton<ScenarioManager>.Instance.StarCount == 0)
        {
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Simple_Info_Msg_Story_Box_Lock"), SimpleInfoPopupData.SimpleInfoType.Warning);
            return;
        }

        MasterData.WASObject_Story storyinfo = null;
        Singleton<ScenarioManager>.Instance.GetRecentlyPlayInfo(out storyinfo, 1);
        System.DateTime dateTime = Singleton<ScenarioManager>.Instance.LastOpenDateTime;
        // The cooldown ends story_box_cooltime_sec seconds after LastOpenDateTime. For example,
        // opened at 10:00 with 3600 seconds, any tap before 11:00 server time opens the info popup
        // instead of sending a request.
        dateTime = dateTime.AddSeconds(Singleton<GlobalValue>.Instance.story_box_cooltime_sec);
        if (System.DateTime.Compare(Util.GetServerTime(), dateTime) < 0)
        {
            PopupManager.Open<BoxInfoPopup>(new StoryBoxObject(null, _boxObject.ID));
            return;
        }
        Singleton<ScenarioManager>.Instance.RequestRewardBox(WaitForEpisodeReward);
    }

    /// <summary>
    /// This is the success callback for RequestRewardBox. Refreshing the UI lets the panel pick up
    /// the new wait-time state.
    /// </summary>
    public WasDataResult WaitForEpisodeReward(LitJson.JsonReader reader, string result_string)
    {
        UpdateUI();

        return WasDataResult.Success;
    }
}
