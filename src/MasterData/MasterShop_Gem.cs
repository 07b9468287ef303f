/*
 * Gem store product: given the in-app get-item packet, it pauses currency display updates and
 * attaches handlers, where success refreshes shop and user data, runs PostBuy, shows a purchase
 * notice and animates currency.
 */
using MafiaDebug;
namespace MasterData
{
	[System.Serializable]
    public class MasterShop_Gem : MasterShopStoreProduct_Base
    {
		public int				Gem;			// 젬 양.
		public int				Origin_Gem;		// 원본 젬 (Bonus 젬)

		/// <summary>
		/// Only attaches handlers to the given packet; it does not send the packet itself.
		/// </summary>
		public override void _GetItem( WASPacketBase wasINAPP_GET_ITEM )
		{
			// Only the server-error and network-error handlers below set the pause back to false;
			// the success path ends with DoCurrencyAnimation instead.
			RadioStation.SetStopCurrencyUpdate( true );

			wasINAPP_GET_ITEM.resWasDataSuccessFn += delegate(WASPacketBase _packet)
            {
				RadioStation.UpdateShopTab();
				RadioStation.UserDataUpdated();

                if (PostBuy != null)
                    PostBuy();

                SimpleInfoPopup.ShowSimpleInfo( Localization.Format( "Code_Purchase_Notification", Localization.Get( Name ) ), SimpleInfoPopupData.SimpleInfoType.Info );

                RadioStation.DoCurrencyAnimation();
			};

			wasINAPP_GET_ITEM.resWasDataErrorFn += delegate(WASObject_Error _packet)
			{
				RadioStation.SetStopCurrencyUpdate( false );
			};

			wasINAPP_GET_ITEM.resNetErrorFn += delegate(WASPacketBase _packet)
			{
				RadioStation.SetStopCurrencyUpdate( false );
			};
		}

		/// <summary>
		/// Description is used as a format string, filled with Gem here and with Origin_Gem for the
		/// bonus text.
		/// </summary>
		public override string LocalDesc { get { return Localization.Format( Description, Gem ); } }
		public override string LocalBonusDesc { get { return Localization.Format( Description, Origin_Gem ); } }

		public override DefsReward.RewardType ProductType{ get{ return DefsReward.RewardType.GEM; } }
    }
}
