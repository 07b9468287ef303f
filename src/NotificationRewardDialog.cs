/*
 * Shows reward notifications in pages: rewards are sorted by Order, and each click advances by
 * countPerPage until the list is used up, then plays the currency animation and closes.
 */
using System.Linq;

/// <summary>
/// NotificationBaseDialog로 파생되는 AnimationEvent 구성
/// </summary>
public class NotificationRewardDialog : NotificationBaseDialog
{
    public GridBase rewardGrid;
    public UITexture textureRewardCategory;
    public UILabel labelMSG;
    public int countPerPage;

    private int rewardIdx;

    private System.Collections.Generic.List<MasterData.BaseReward> rewardList;

    public override void UpdateDialog(NotificationData data)
    {
        NotificationRewardData notiRewardData = data as NotificationRewardData;
        if (notiRewardData == null)
        {
            MafiaDebug.Debug.LogError("NotificationRewardDialog : notiRewardData is null");
            base.CloseDialog();
            return;
        }

        // Paging restarts at the first reward each time the dialog is updated.
        rewardIdx = 0;

        // 타입별로 바꿔줄 texture와 string
        textureRewardCategory.mainTexture = Singleton.Singleton<ResourceManager>.Instance.LoadAsset<UnityEngine.Texture>("ui__texture__reward", notiRewardData.rewardCategory.ToString(), LoadedAssetType.FROM_ASSETBUNDLE_FIRST);
        labelMSG.text = Localization.Get(string.Format("Label_Notification_Reward_{0}", notiRewardData.rewardCategory.ToString()));

        rewardList = notiRewardData.notificationData.OrderBy(x => x.Order).ToList();

        _UpdateCell();
    }

    private void _UpdateCell()
    {
        int rewardListCount = countPerPage;
        // The last page may be short; e.g. 7 rewards with countPerPage 3 gives pages of 3, 3 and 1
        // (at index 6, 6+3 >= 7, so the count is 7-6 = 1).
        if (rewardIdx + countPerPage >= rewardList.Count)
        {
            rewardListCount = rewardList.Count - rewardIdx;
        }

        _UpdateRewardCell(rewardList.GetRange(rewardIdx, rewardListCount).ToArray());
    }

    private void _UpdateRewardCell(MasterData.BaseReward[] notificationData)
    {
        // Old cells are cleared so each page shows only its own rewards.
        rewardGrid.ClearChilds();

        rewardGrid.AddCells<MasterData.BaseReward>(notificationData);
    }

    public void OnClickDialog()
    {
        rewardIdx += countPerPage;
        // Closes once the next page would start past the end, so a click on the last page
        // dismisses the dialog.
        if (rewardIdx >= rewardList.Count)
        {
            CloseReward();
        }
        else
        {
            _UpdateCell();
        }
    }

    public void CloseReward()
    {
        RadioStation.DoCurrencyAnimation();

        base.CloseDialog();
    }
}
