/*
 * Grid cell for one league ranking row. It fills LeagueRankingUI, switches to a separate frame for
 * the local player's row and, while bound to that row, tracks its panel-local position against a
 * threshold derived from the panel clip, notifying the grid object on each crossing.
 */
using UnityEngine;

public class LeagueRankingGridCell : GridCellBase
{
    public LeagueRankingUI rankingUI;
    public GameObject objectFrame;
    public GameObject objectMyFrame;
    public float heightFrame;

    private MasterData.WASObjectLeague cellData;
    private UIWidget widget;
    private bool visible;
    private bool isMine;

    protected override void UpdateCellData(object data)
    {
        if (widget == null)
        {
            widget = gameObject.GetComponent<UIWidget>();
        }
        cellData = data as MasterData.WASObjectLeague;
        rankingUI.SetRankingInfo(cellData);

        isMine = cellData.account_idx == Singleton.Singleton<LocalUserData>.Instance.account_idx;
        objectFrame.SetActive(!isMine);
        objectMyFrame.SetActive(isMine);

        // Reset so that FixedUpdate starts fresh for the newly bound row and sends an appear
        // message if the row is already past the threshold.
        visible = false;
    }

    private void FixedUpdate()
    {
        if (isMine)
        {

            float topBound = grid.Panel.clipOffset.y + grid.Panel.baseClipRegion.y;
            Vector2 viewSize = grid.Panel.GetViewSize() * 0.5f;
            // Threshold is clip offset y plus base clip region y, minus half the view height, plus
            // heightFrame; with 0, 0, view height 800 and heightFrame 100 it is -300.
            float clipingHeight = topBound - viewSize.y + heightFrame;

            // visible holds the last message sent, so each crossing sends OnMyRankAppear or
            // OnMyRankDisappear once instead of on every physics step.
            if (!visible)
            {
                Vector3 cellPos = grid.Panel.worldToLocal.MultiplyPoint3x4(transform.position);
                if (clipingHeight > cellPos.y)
                {
                    grid.gameObject.SendMessage("OnMyRankAppear", SendMessageOptions.DontRequireReceiver);
                    visible = true;
                }
            }
            else
            {
                Vector3 cellPos = grid.Panel.worldToLocal.MultiplyPoint3x4(transform.position);
                if (clipingHeight <= cellPos.y)
                {
                    grid.gameObject.SendMessage("OnMyRankDisappear", SendMessageOptions.DontRequireReceiver);
                    visible = false;
                }

            }
        }
    }

    public void OnSelectRank()
    {
        PopupManager.Open<UserProfilePopup>(cellData.account_idx);
    }
}
