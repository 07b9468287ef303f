/*
 * Nickname coupon card: if the account still has nickname changes, a yes/no prompt appears first;
 * yes opens name input, while no shows a guide when the global coupon limit flag is set, otherwise
 * continuing to the normal purchase.
 */
using UnityEngine;
using DefsEnum;
using Singleton;

public class CashShopPackageInfo_NameCoupon : CashShopPackageInfo
{
	public override void OnClickPackage()
	{
		if (Singleton<LocalUserData>.Instance.account.nickname_change_count > 0)
		{
			PopupManager.Open<InfoPopup>(
				new InfoPopupData(
				InfoPopupType.YES_NO,
				Localization.Get("Label_NameChange_Have"),
				delegate()
				{
					PopupManager.Open<UserNameInputPopup>();
				},
				delegate()
				{
					if (Singleton<GlobalValue>.Instance.name_change_coupon_limit_flag == true)
					{
						PopupManager.Open<InfoPopup>(new InfoPopupData(
							InfoPopupType.OK,
							Localization.Get("Label_NameChange_Guide")));
					}
					else
					{
						// 쿠폰을 갖고 있고 제한 수를 넘지않았으면 구매도 가능하게 한다.
						base.OnClickPackage();
					}
				})
			);
		}
		else
		{
			base.OnClickPackage();
		}
	}
}
