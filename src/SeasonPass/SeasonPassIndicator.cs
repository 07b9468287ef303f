/*
 * Drives a season pass indicator that redraws whenever the pass is updated while the object is
 * enabled. With days remaining, it selects state 0 and shows the remaining day count. With none,
 * it selects state 1 if an offer package is currently showing, checking the limit-group 10 offer
 * before the season-pass offer; otherwise it disables the selector. The tap handler follows the
 * same branching and either opens the season pass popup or pushes an offer notification.
 */
using UnityEngine;
using Singleton;

namespace SeasonPass
{
	public class SeasonPassIndicator : MonoBehaviour
	{
		public ObjectSelector objectSelector;
		public UILabel labelLeft;

		/// <summary>
		/// Subscribing here and unsubscribing in OnDisable keeps the handler attached only while
		/// the object is active. The immediate call covers any updates missed while it was
		/// disabled.
		/// </summary>
		private void OnEnable()
		{
			RadioStation.OnSeasonPassUpdated += _UpdateIndicator;
			_UpdateIndicator();
		}

		private void OnDisable()
		{
			RadioStation.OnSeasonPassUpdated -= _UpdateIndicator;
		}

		private void _UpdateIndicator()
		{
			var remain = Singleton<CashShopManager>.Instance.GetSeasonPassRemainDay();
			if( 0 == remain )
			{
                // 패키지 용 탭에 오퍼 패키지 있으면
                var offerPackage = Singleton<CashShopManager>.Instance.GetMasterShopPackageByLimitGroup(10u);
                if (offerPackage != null && offerPackage.IsShowingPackage(offerPackage.TabType))
                {
                    objectSelector.Select(1);
                    return;
                }
                else
                {
                    offerPackage = Singleton<CashShopManager>.Instance.GetMasterShopPackage(DefsShop.PackageOfferShowTime.SeasonPass);
                    if (offerPackage != null && offerPackage.IsShowingPackage(offerPackage.TabType))
                    {
                        objectSelector.Select(1);
                        return;
                    }
                }

				// Neither offer is showing, so the whole indicator is disabled.
				objectSelector.Disable();
				return;
			}

			objectSelector.Select(0);
			labelLeft.text = Localization.Format("Label_SeasonPass_Remain", remain);
		}

		public void OnShowSeasonPassDetail()
		{
			var remain = Singleton<CashShopManager>.Instance.GetSeasonPassRemainDay();
			if( 0 == remain )
			{
                // The limit-group offer is used when it is showing; in every other case the
                // season-pass offer package is pushed.
                var offerPackage = Singleton<CashShopManager>.Instance.GetMasterShopPackageByLimitGroup(10u);
                if (offerPackage != null && offerPackage.IsShowingPackage(offerPackage.TabType))
                {
                    Singleton<NotificationManager>.Instance.PushNotification(new NotificationProductsData(offerPackage));
                }
                else
                {
                    Singleton<NotificationManager>.Instance.PushNotification(new NotificationProductsData(Singleton<CashShopManager>.Instance.GetMasterShopPackage(DefsShop.PackageOfferShowTime.SeasonPass)));
                }
                return;
			}

			PopupManager.Open<SeasonPassPopup>();
        }
	}
}
