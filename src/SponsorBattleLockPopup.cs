/*
 * Shows the icon of the gun company whose ID is the open data; data must be a boxed uint, and an
 * unknown ID leaves the icon unchanged.
 */
using UnityEngine;

public class SponsorBattleLockPopup : PopupBase
{
	public UISprite spriteCompanyIcon;

    public override void OnOpenEnter(object data, System.Action callback)
	{
        base.OnOpenEnter(data, callback);

		MasterData.MasterGunCompany companyInfo = MasterTable.Instance.GetMasterGunCompany((uint)data);
		if(companyInfo != null)
		{
			spriteCompanyIcon.spriteName = companyInfo.IconName_RSprite;
		}
	}
	
}
