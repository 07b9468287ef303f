/*
 * Fills one member row from its cell data: rank, nickname, grade, season donations and fame, an
 * online indicator, a highlighted background for the local user, and an optional pop-in scale
 * animation staggered by rank. Pressing the row opens that member's profile.
 */
using System.Linq;
using MasterData;
using Singleton;
using UnityEngine;

public class FamilyMemberCell : GridCellBase
{
    public UISprite background;
    public UILabel rank;
    public UILabel nickName;
    public UILabel grade;
    public UILabel weekDonationCount;
    public UILabel familyFame;
    public ObjectSelector onlineSelector;

    protected FamilyMemberCellData _curMemberInfo;

    bool _isMyInfo;

    protected override void UpdateCellData(object data)
    {
        _curMemberInfo = data as FamilyMemberCellData;
        if(_curMemberInfo != null)
        {
            rank.text = _curMemberInfo.rank.ToString();
            nickName.text = _curMemberInfo.memberInfo.user_nickname;
            grade.text = _curMemberInfo.memberInfo.LocalGrade;
            weekDonationCount.text = _curMemberInfo.memberInfo.season_donation.ToString();
            familyFame.text = _curMemberInfo.memberInfo.CurrentFamilyFame.ToString();
            // Compares account indices to decide whether this row is the local user.
            _isMyInfo = LocalUserData.Instance.account_idx == _curMemberInfo.memberInfo.account_idx;


            // Types with a positive underlying value show the indicator, Offline as selector index
            // 0 and any other as 1; the rest hide it.
            if(0 < _curMemberInfo.type)
            {
                onlineSelector.gameObject.SetActive(true);
                if(_curMemberInfo.type == FamilyMemberCellData.onlineType.Offline)
                {
                    onlineSelector.Select(0);
                }
                else
                {
                    onlineSelector.Select(1);
                }
            }
            else
            {
                onlineSelector.gameObject.SetActive(false);
            }

            const string backGroundImageName_0 = "Family_Members_Pop_Field_Me_Bg";
            const string backGroundImageName_1 = "Family_Members_Pop_Field_Bg";

            var backGroundImageName = _isMyInfo ? backGroundImageName_0 : backGroundImageName_1;
            // Assigned only on change, which skips a redundant sprite update.
            if(background.spriteName.Equals(backGroundImageName) == false)
            {
                background.spriteName = backGroundImageName;
            }

            if(_curMemberInfo.animation)
            {
                var hash = new System.Collections.Hashtable();
                // Each rank adds 0.1 seconds of delay, so rank 3 starts 0.3 seconds in.
                hash.Add("delay", _curMemberInfo.rank * 0.1f);
                hash.Add("ease", LeanTweenType.easeOutBack);
                // The tween runs on unscaled time, so it still plays when the time scale is zero.
                hash.Add("useEstimatedTime", true);

                // Scale resets to zero and any running tween on the background is cancelled first,
                // so a reused cell restarts cleanly.
                background.transform.localScale = Vector3.zero;
                LeanTween.cancel(background.gameObject);
                LeanTween.scale(background.gameObject, Vector3.one, 0.2f, hash);
            }
        }
    }

    public void SelectCell()
    {
        if(_curMemberInfo != null)
        {
            PopupManager.Open<UserProfilePopup>(_curMemberInfo.memberInfo.account_idx);
        }
    }
}
