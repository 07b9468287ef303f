/*
 * Shows a family's details and member list in a popup, filled from the UserFamilyPopupData passed
 * on open. Init stores that data, pushes it to the panel and wraps the join and leave callbacks so
 * each also closes the popup. Data updates while the popup is open rebuild it only when the family
 * index changes.
 */
using UnityEngine;
using MAFIA;
using MAFIA.Family;
using MasterData;
using Singleton;

public class UserFamilyPopup : PopupBase
{
	public FamilyPanelUI familyInfo;

	UserFamilyPopupData _curData;

	/// <summary>팝업이 열려 있는 상태에서 데이터 변경 사항이 있을 경우</summary>
	public override void OnUpdateData (object data)
	{
		var newData = data as UserFamilyPopupData;
		// Updates for the same family_idx are ignored, and nothing rebuilds before the first Init
		// has set _curData.
		if (_curData != null && _curData.familyInfo.family_idx != newData.familyInfo.family_idx)
			Init (newData);
	}

	public override void OnOpenEnter (object data, System.Action callback)
	{
		Init (data as UserFamilyPopupData);
		base.OnOpenEnter (data, callback);
	}

	public void Init (UserFamilyPopupData familyData)
	{
		_curData = familyData;
		familyInfo.SetFamilyInfoData (familyData.familyInfo);
		// The flag comes from LocalUserData.IsMyFamily for this family_idx.
		familyInfo.UpdateMemberList (familyData.familyMembers, Singleton<LocalUserData>.Instance.IsMyFamily (_curData.familyInfo.family_idx));

		// A null callback leaves whatever the panel already held.
		if (familyData.joinCallback != null)
			familyInfo.joinCallback = () => {
				familyData.joinCallback ();
				Close ();
			};

		if (familyData.leaveCallback != null)
			familyInfo.leaveCallback = () => {
				familyData.leaveCallback ();
				Close ();
			};
	}
}

public class UserFamilyPopupData
{
	public WASObject_Family familyInfo;
	public WASObject_FamilyMember[] familyMembers;
	public System.Action leaveCallback;
	public System.Action joinCallback;
	public UserFamilyPopupData (WASObject_Family info, WASObject_FamilyMember[] members, System.Action join, System.Action leave)
	{
		familyInfo = info;
		familyMembers = members;
		joinCallback = join;
		leaveCallback = leave;
	}
}
