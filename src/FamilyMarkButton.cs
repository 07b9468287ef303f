/*
 * Shows a family's name, description and mark, and opens that family's popup when pressed. With no
 * family data it shows empty texts and mark 0, and a press shows a warning instead. The stored
 * join and leave callbacks are handed on to the popup.
 */
using UnityEngine;
using MasterData;

public class FamilyMarkButton : MonoBehaviour
{
    public FamilyMark familyMark;
    public UILabel familyName;
    public UILabel familyDesc;

    System.Action joinCallback;
    System.Action leaveCallback;

    WASObject_Family _curData;

    /// <summary>
    /// Calling Init again replaces both callbacks; null ones are allowed.
    /// </summary>
    public void Init(WASObject_Family data,System.Action join = null, System.Action leave = null)
    {
        UpdateMark(data);
        joinCallback = join;
        leaveCallback = leave;
    }

    public void UpdateMark(WASObject_Family familyInfo)
    {
        _curData = familyInfo;
        if(null != familyName)
        {
            familyName.text = _curData != null ? _curData.family_name : string.Empty;
        }
        if(null != familyDesc)
        {
            familyDesc.text = _curData != null ? _curData.family_desc : string.Empty;
        }
        familyMark.SetFamilyMark(_curData != null ? _curData.family_mark_master_id : 0);
    }
    
    public void OpenFamilyPopup()
    {
        if(_curData != null)
        {
            // The popup opens only once the family info request calls back.
            MAFIA.Chat.ChatManager.Instance.GetFamilyInfo(_curData.family_idx, (info, members) => {
                    PopupManager.Open<UserFamilyPopup>(new UserFamilyPopupData(info, members, joinCallback, delegate() {
                                // The button is cleared before the leave callback runs, so the
                                // callback already sees no family here.
                                UpdateMark(null);
                                if(leaveCallback != null)
                                {
                                    leaveCallback();
                                }
                            }));
                });
        }
        else
        {
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Info_No_Family"), SimpleInfoPopupData.SimpleInfoType.Warning);
        }
    }
}
