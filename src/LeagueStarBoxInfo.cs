/*
 * Draws the league star box panel: box opens used today against the daily limit, and star progress
 * toward the next box. UpdateUI runs on enable and on every RadioStation total-reward event. If
 * stars were gained since the panel was last drawn, a coroutine adds them one at a time, each with
 * a spawned effect and a longer bar. OnClickGetReward opens the box on the server, saves the
 * rewards and shows them in the gacha popup.
 */
using UnityEngine;
using Debug = MafiaDebug.Debug;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class LeagueStarBoxInfo : MonoBehaviour
{
    public UILabel labelOpenCount;
    public UIProgressBar progressBox;
    public UILabel labelProgress;
    public ObjectSelector selectorCooltime;
    public ObjectSelector selectorReward;

    public float timeWaitForStarCount;
    public float timeStarCount;

    public GameObject prefabStarCount;
    public Transform pivotStarCount;



    /// <summary>
    /// Holds the star effect objects spawned by _PlayStarCount; OnDisable destroys them.
    /// </summary>
    List<GameObject> _starCountList = new List<GameObject>();

    void OnEnable()
    {
        RadioStation.OnUpdateTotalReward += UpdateUI;
        UpdateUI();
    }

    void OnDisable()
    {
        // Destroys the spawned star effects and unsubscribes, so a hidden panel is not redrawn by
        // the reward event.
        for(int loop = 0; loop < _starCountList.Count; ++loop)
            Destroy(_starCountList[loop]);

        RadioStation.OnUpdateTotalReward -= UpdateUI;
    }

    /// <summary>
    /// Both selectors use these indexes: 0 for in progress, 1 for the limit reached.
    /// </summary>
    private enum LeagueStarBoxStatus
    {
        Processing,
        CoolTime
    }

    public void UpdateUI()
    {
        labelOpenCount.text = Localization.Format("CODE_VALUE_PER_MAXVALUE", LocalUserData.Instance.league_star_box.league_star_box_open_count, GlobalValue.Instance.league_star_box_open_count_per_day);
        // An open count at or past the daily limit shows the cooldown view: 3 of 3 selects
        // CoolTime, while 2 of 3 selects Processing.
        if(LocalUserData.Instance.league_star_box.league_star_box_open_count >= GlobalValue.Instance.league_star_box_open_count_per_day)
            selectorCooltime.Select((int)LeagueStarBoxStatus.CoolTime);
        else
            selectorCooltime.Select((int)LeagueStarBoxStatus.Processing);

        _UpdateStarCount();

        // The animation plays only if the bar was not already full at the last call and the server
        // reports stars gained since. AlreadyFullStar is set at the end, ready for the next call.
        if(LocalUserData.Instance.AlreadyFullStar == false && LocalUserData.Instance.league_star_box.last_get_star > 0)
        {
            StartCoroutine(_PlayStarCount());
        }

        // This runs before the coroutine's first delay ends; the coroutine reads last_get_star
        // only after that delay.
        LocalUserData.Instance.league_star_box.SaveStarCount();
        // Once the star count reaches the opening goal, this makes later UpdateUI calls skip the
        // animation.
        LocalUserData.Instance.AlreadyFullStar = LocalUserData.Instance.league_star_box.league_star_box_star_count >= GlobalValue.Instance.league_star_box_open_star_count;
    }

    void _UpdateStarCount()
    {
        // The bar uses LastStarCount rather than the live star count; for example, 4 of 10 stars
        // gives 0.4.
        progressBox.value = (float)LocalUserData.Instance.league_star_box.LastStarCount / GlobalValue.Instance.league_star_box_open_star_count;
        labelProgress.text = Localization.Format("CODE_VALUE_PER_MAXVALUE", LocalUserData.Instance.league_star_box.LastStarCount, GlobalValue.Instance.league_star_box_open_star_count);
        if(LocalUserData.Instance.league_star_box.LastStarCount >= GlobalValue.Instance.league_star_box_open_star_count)
            selectorReward.Select((int)LeagueStarBoxStatus.CoolTime);
        else
            selectorReward.Select((int)LeagueStarBoxStatus.Processing);
    }

    /// <summary>
    /// Shows the star count minus the stars still to animate: with 10 stars and remain 3, the bar
    /// reads 7 of 10.
    /// </summary>
    void _UpdateStarCount(uint remain)
    {
        uint count = LocalUserData.Instance.league_star_box.league_star_box_star_count - remain;
        progressBox.value = (float)count / (float)GlobalValue.Instance.league_star_box_open_star_count;
        labelProgress.text = Localization.Format("CODE_VALUE_PER_MAXVALUE", count, GlobalValue.Instance.league_star_box_open_star_count);
        if(count >= GlobalValue.Instance.league_star_box_open_star_count)
            selectorReward.Select((int)LeagueStarBoxStatus.CoolTime);
        else
            selectorReward.Select((int)LeagueStarBoxStatus.Processing);
    }

    IEnumerator _PlayStarCount()
    {
        yield return new WaitForSeconds(timeWaitForStarCount);

        // Checks every 0.2 seconds until no NotificationPopup is open.
        while(CEO.Instance.IsOpenedPopup("NotificationPopup"))
            yield return new WaitForSeconds(0.2f);

        // Once cleared, later UpdateUI calls see last_get_star as 0 and don't start another run.
        var count = LocalUserData.Instance.league_star_box.last_get_star;
        LocalUserData.Instance.league_star_box.last_get_star = 0;
        // Spawns one effect per star, each after timeStarCount seconds. With count 3, remain goes
        // 2, 1, 0, so the last step shows the full count.
        for(uint loop = 0; loop < count; ++loop)
        {
            yield return new WaitForSeconds(timeStarCount);
            _starCountList.Add(PluginUtil.Instantiate(prefabStarCount, pivotStarCount));
            _UpdateStarCount(count - (loop + 1));
        }
    }

    public void OnClickGetReward()
    {
        var was = new WAS_OPEN_LEAGUE_STAR_BOX();
        was.reqData.league_star_box_idx = LocalUserData.Instance.league_star_box.league_star_box_idx;

        was.resReadWasCustomDataFn += (_reader, _str) =>
        {
            switch (_str)
            {
                // Hides the loading indicator, then parses the rewards, saves them and shows them
                // in the gacha popup with grade 0.
                case "league_star_box_rewards":
                    {
                        CEO.Instance.ShowLoadingIndicator(false);
                        var rewards = LitJson.JsonMapper.ToObject<MasterData.BaseReward[]>(_reader);
                        SLUD.SaveNewRewardData(rewards);
                        GachaPopup.ShowGachaPopup(rewards, DefsBox.BoxType.StarBox, 0);
                    }
                    break;
            }

            // Any other custom field is accepted and ignored.
            return WasDataResult.Success;
        };

        was.resWasDataSuccessFn += _packet =>
        {
            // While this panel is enabled, the total-reward event runs UpdateUI again through its
            // OnEnable subscription.
            RadioStation.UpdateTotalReward();
        };
        was.Send();
    }

    public void OnClickStarBoxInfo()
    {
        var box_object = new DefsBox.StarBoxObject();
        PopupManager.Open<BoxInfoPopup>(box_object, null, null);
    }
}
