/*
 * Fills the member grid with members ranked by fame, highest first, starting at rank 1.
 * UpdateMemberList rebuilds the grid with the pop-in animation and shows online status only for
 * one's own family, then resets the scroll. ForceUpdateMemberList refreshes the existing cells
 * without animation and always asks the chat server for online status.
 */
using MasterData;
using System.Linq;
using UnityEngine;
using Singleton;

public class FamilyMemberList : MonoBehaviour
{
    public UIScrollView scrollview;
    public GridBase memberListGrid;

    public void UpdateMemberList(WASObject_FamilyMember[] members, bool isMyFamily)
    {
        memberListGrid.ClearChilds();
        // Ties keep their input order, since OrderByDescending is stable.
        memberListGrid.AddCells(members.OrderByDescending(x => x.user_fame).Select((x, index) => new FamilyMemberCellData(index + 1, x, isMyFamily ? (Singleton.Singleton<ChatServerClient>.Instance.IsOnlineUser(x.account_idx) ? FamilyMemberCellData.onlineType.Online : FamilyMemberCellData.onlineType.Offline) : FamilyMemberCellData.onlineType.NotMyFamily, true)).ToArray());
        scrollview.ResetPosition();
    }

    public void ForceUpdateMemberList(WASObject_FamilyMember[] members)
    {
        memberListGrid.UpdateCells(members.OrderByDescending(x => x.user_fame).Select((x, index) => new FamilyMemberCellData(index + 1, x, Singleton.Singleton<ChatServerClient>.Instance.IsOnlineUser(x.account_idx) ? FamilyMemberCellData.onlineType.Online : FamilyMemberCellData.onlineType.Offline, false)).ToArray());
    }
}
