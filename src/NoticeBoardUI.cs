/*
 * Shows a family notice's subject, text and sender on labels. It shows a rewrite button only to
 * members of grade 3 or higher, and that button hands the notice on to an edit popup.
 */
using UnityEngine;
using Singleton;

public class NoticeBoardUI : MonoBehaviour
{
    public UILabel noticeTitle;
    public UILabel content;
    public UILabel sendBy;

    public UIButton rewriteButton;

    /// <summary>
    /// Holds the notice given to Init, or null if Init got none; RewriteButton passes it unchanged
    /// to the edit popup.
    /// </summary>
    private MasterData.WASObject_FamilyNotice _curData;

    #region init
    // Use this for initialization
    public void Init(MasterData.WASObject_FamilyNotice info)
    {
        if (info == null)
        {
            _curData = info;
            content.text = string.Empty;
            noticeTitle.text = string.Empty;
            sendBy.text = string.Empty;
        }
        else
        {
            _curData = info;
            content.text = _curData.family_notice_text;
            noticeTitle.text = _curData.family_notice_subject;
            sendBy.text = "From " + _curData.family_notice_user_nickname;
        }
        MasterData.WASObject_FamilyMember _memberInfo = LocalUserData.Instance.GetMyFamilyMemberInfo(LocalUserData.Instance.account_idx);
        // The cast compares the grade as an integer, so grades 3 and above count. If the local
        // member is not found, the button stays hidden.
        if (_memberInfo != null && (int)_memberInfo.Grade >= 3)
        {
            rewriteButton.gameObject.SetActive(true);
        }
        else
        {
            rewriteButton.gameObject.SetActive(false);
        }
    }
    #endregion

    
    public void RewriteButton()
    {
        // The board hides itself before the edit popup opens.
        Close();
        PopupManager.Open<FamilyNoticeEditPopup>(_curData, null, null, true);
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }
}
