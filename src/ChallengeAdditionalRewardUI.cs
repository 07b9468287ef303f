/*
 * Detail popup for one bonus reward. UpdateUI fills the card and labels and remembers the
 * challenge index and collect callback. CollectReward sends the claim request. On a successful
 * reply it hides the popup and pushes a reward notification that carries the parsed rewards and
 * the stored callback.
 */
using UnityEngine;

public class ChallengeAdditionalRewardUI : MonoBehaviour
{
    public RewardCard rewardCard;
    public UIButton collectRewardButton;
    public UIGrid labelGrid;
    public UILabel collectLabel;
    public UILabel winLabel;

    private uint _chellengeIndex = 0;
    private uint _winCount = 0;
    private System.Action _collectCallback = null;

    /// <summary>
    /// The collect button is enabled only when collectable is true. Callers that leave the default
    /// get a read-only view with a disabled button.
    /// </summary>
    public void UpdateUI(uint chellenge, uint win, uint type1, uint type2, uint amount, bool collectable = false, System.Action collectCallback = null)
    {
        if (collectable)
        {
            collectLabel.gameObject.SetActive(true);
        }
        else
        {
            collectLabel.gameObject.SetActive(false);
        }

        winLabel.text = Localization.Format("CODE_WIN_REWARD", win);
        // The grid is repositioned after the win label text changes, so the labels are laid out
        // for the new text width.
        labelGrid.Reposition();

        rewardCard.SetReward(type1, type2, amount);
        collectRewardButton.isEnabled = collectable;

        _chellengeIndex = chellenge;
        _winCount = win;
        _collectCallback = collectCallback;
    }

    public void CollectReward()
    {
        // The button is disabled before sending so a second tap cannot send a second claim
        // request. It is not re-enabled here if the request fails.
        collectRewardButton.isEnabled = false;
        MasterData.BaseReward[] rewards = null;

        RadioStation.SetStopCurrencyUpdate(true);
        NotificationManager.Instance.SetNotificationStop(false);
        WAS_GET_CHALLEGNE_ONCE_REWARD challengeReward = new WAS_GET_CHALLEGNE_ONCE_REWARD();
        challengeReward.reqData.challenge_idx = _chellengeIndex;
        // Only the "challenge_once_rewards" key is parsed into rewards. Every other key is skipped
        // yet still reported as success. If that key never arrives, the notification receives
        // null.
        challengeReward.resReadWasCustomDataFn += (LitJson.JsonReader _reader, string _str) =>
        {
            if (_str.Equals("challenge_once_rewards"))
            {
                rewards = LitJson.JsonMapper.ToObject<MasterData.BaseReward[]>(_reader);
            }

            return WasDataResult.Success;
        };

        challengeReward.resWasDataSuccessFn += (WASPacketBase _packet) =>
        {
            // The popup hides itself before the notification is queued. The stored collect
            // callback is handed to the notification rather than invoked here.
            gameObject.SetActive(false);

            NotificationManager.Instance.PushNotification(new NotificationRewardData(NotificationRewardCategory.Category_Reward, rewards, _collectCallback), null);
        };
        challengeReward.Send();
    }
}
