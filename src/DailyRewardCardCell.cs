/*
 * Grid cell for one day of a login reward schedule. It reads the owning DailyRewardPrefab's
 * WasLoginReward to choose between received, claimable and locked states, and stores the schedule
 * and day for the click handler. OnRewardClick sends a claim packet, shows the rewards named in
 * the response in a gacha popup, and on success broadcasts the schedule ID through RadioStation so
 * the event cells and indicator refresh.
 */
using UnityEngine;
using LitJson;
using MafiaPacket;

public class DailyRewardCardCell : GridCellBase
{
    public DailyRewardPrefab dailyRewardPrefab = null;
    public PrefabRewardCard prefabRewardCard = null;
    public LabelGradeArray labelDay = null;
    public SpriteGradeArray spriteGrade = null;
    public ObjectSelector receivedSelector = null;
    public GameObject objectTouch = null;

    uint _scheduleID = 0;
    uint _day = 0;

    protected override void UpdateCellData(object data)
    {
        MasterData.MasterLoginReward loginReward = data as MasterData.MasterLoginReward;
        UpdateDailyReward(loginReward);
    }

    public void UpdateDailyReward(MasterData.MasterLoginReward loginReward)
    {
        // Kept so OnRewardClick, which gets no data, knows which schedule to claim.
        _scheduleID = loginReward.ScheduleID;
        _day = loginReward.Day;

        prefabRewardCard.Instance.SetReward(loginReward.RewardType1, loginReward.RewardType2, loginReward.Amount);

        // Every day up to and including current_day counts as received; with current_day 3, days 1
        // to 3 are dimmed to half alpha, lose their amount label and cannot be touched.
        if (dailyRewardPrefab.WasLoginReward.current_day >= _day)
        {
            receivedSelector.Select(1);
            prefabRewardCard.Instance.rewardIcon.alpha = 0.5f;
            prefabRewardCard.Instance.labelAmount.gameObject.SetActive(false);
            objectTouch.SetActive(false);
        }
        else
        {
            // Only the day right after current_day can be touched, and only while the schedule is
            // receivable; with current_day 3, only day 4 gets the touch object.
            if (_day - dailyRewardPrefab.WasLoginReward.current_day == 1
                &&  dailyRewardPrefab.WasLoginReward.IsReceivable == true
                )
            {
                objectTouch.SetActive(true);
            }
            else
            {
                objectTouch.SetActive(false);
            }
            receivedSelector.Select(0);
        }

        labelDay.SetLabel(_day.ToString(), 0);
        labelDay.SetGrade(loginReward.Grade);
        spriteGrade.SetGrade(loginReward.Grade);
    }

    public void OnRewardClick()
    {
        WAS_GET_LOGIN_REWARD_ITEM wasPacket = new WAS_GET_LOGIN_REWARD_ITEM();
        // Only the schedule ID goes into the request; the day is not sent.
        wasPacket.reqData.login_reward_schedule_master_id = _scheduleID;

        // Runs for each custom key in the response; only "login_reward_rewards" is handled, parsed
        // as a BaseReward array and shown in the popup, and every key reports Success.
        wasPacket.resReadWasCustomDataFn += (JsonReader _reader, string _str) =>
        {
            switch (_str)
            {
                case "login_reward_rewards":
                    MasterData.BaseReward[] rewards = JsonMapper.ToObject<MasterData.BaseReward[]>(_reader);
                    GachaPopup.ShowGachaPopup(rewards, DefsBox.BoxType.None, 0, -1, null);
                    break;
            }
            return WasDataResult.Success;
        };

        wasPacket.resWasDataSuccessFn += (packet) =>
        {
            // Sends the schedule ID this cell was last filled with.
            RadioStation.DailyRewardUpdated(_scheduleID);
        };
        wasPacket.Send(true);
    }
}
