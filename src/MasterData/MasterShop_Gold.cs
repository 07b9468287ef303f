/*
 * Gold shop product bought with an in-game request: _SendBuy pauses currency display updates,
 * sends WAS_BUY_GOLD for this ID, and on success refreshes shop and user data, runs PostBuy, shows
 * a purchase notice and animates currency.
 */
using MafiaDebug;
namespace MasterData
{
	[System.Serializable]
    public class MasterShop_Gold : MasterShopProduct_Base
    {
		public int				Gold;
		public int				Origin_Gold;

		protected override void _SendBuy()
		{
            // Paused before the request goes out; in this method only the server-error and
            // network-error handlers resume updates.
            RadioStation.SetStopCurrencyUpdate( true );
			var packet = new WAS_BUY_GOLD();
			packet.reqData.shop_gold_master_id = ID;

			packet.resWasDataSuccessFn += delegate( WASPacketBase _packet )
			{
                RadioStation.UpdateShopTab();
				RadioStation.UserDataUpdated();

                if (PostBuy != null)
                    PostBuy();

                SimpleInfoPopup.ShowSimpleInfo( Localization.Format( "Code_Purchase_Notification", Localization.Get( Name ) ), SimpleInfoPopupData.SimpleInfoType.Info );

                RadioStation.DoCurrencyAnimation();
			};

			packet.resWasDataErrorFn += delegate( WASObject_Error _packet )
			{
				RadioStation.SetStopCurrencyUpdate( false );
			};

			packet.resNetErrorFn += delegate( WASPacketBase _packet )
			{
				RadioStation.SetStopCurrencyUpdate( false );
			};

			packet.Send(true);
		}

		/// <summary>
		/// Description is a format string filled with Gold, or with Origin_Gold for the bonus text.
		/// </summary>
		public override string LocalDesc { get { return Localization.Format( Description, Gold ); } }
		public override string LocalBonusDesc { get { return Localization.Format( Description, Origin_Gold ); } }

		public override DefsReward.RewardType ProductType{ get{ return DefsReward.RewardType.GOLD; } }
    }
}
