/*
 * Wild card shop product sold as one card or as five; both routes go through SendBuyWildCard,
 * which sends a WAS_BUY_WILDCARD request and handles success and failure like the other currency
 * purchases.
 */
using System;
using MafiaDebug;
using UnityEngine;

namespace MasterData
{
    [System.Serializable]
    public class MasterShop_GunWildCard : MasterShopProduct_Base
    {
        public uint GunRarity_TGunRarity_ID;
        public uint LeagueID;
        public uint Limited;
        public uint BundleAmount;

        public override DefsShop.SHOP_LIMIT_ID ShopLimitID
        {
            get { return DefsShop.SHOP_LIMIT_ID.WILD_CARD_SHOP; }
        }

        public override DefsReward.RewardType ProductType
        {
            get { return DefsReward.RewardType.WILD_CARD; }
        }

        /// <summary>
        /// Sends a one-card purchase; completion is reported through PostBuy in the success
        /// handler.
        /// </summary>
        public override void OnBuy( Action callback )
        {
            SendBuyWildCard(1);
        }

        /// <summary>
        /// Same request with a count of 5.
        /// </summary>
        public void OnMultiBuy( Action callback )
        {
            SendBuyWildCard(5);
        }

        /// <summary>
        /// Pauses currency display updates before sending; server and network errors resume them,
        /// while success refreshes shop and user data, runs PostBuy, animates currency and shows a
        /// notice naming the product followed by LocalDesc.
        /// </summary>
        protected void SendBuyWildCard(uint count)
        {
            RadioStation.SetStopCurrencyUpdate( true );

            var packet = new WAS_BUY_WILDCARD();
            packet.reqData.shop_wildcard_master_id = ID;
            packet.reqData.wildcard_count = count;

            packet.resWasDataSuccessFn += delegate( WASPacketBase _packet )
            {
                RadioStation.UpdateShopTab();
                RadioStation.UserDataUpdated();

                if( PostBuy != null )
                    PostBuy();

                SimpleInfoPopup.ShowSimpleInfo( Localization.Format( "Code_Purchase_Notification", string.Format("{0} {1}", Localization.Get( Name ), LocalDesc ) ), SimpleInfoPopupData.SimpleInfoType.Info );

                RadioStation.DoCurrencyAnimation();
            };

            packet.resWasDataErrorFn += _packet => RadioStation.SetStopCurrencyUpdate( false );

            packet.resNetErrorFn += _packet => RadioStation.SetStopCurrencyUpdate( false );

            packet.Send(true);
        }
    }
}
