/*
 * Box shop product that works out its lock state from user level and tutorial progress, maps its
 * Category text to a box type, and buys through a WAS_BUY_BOX packet whose reward data opens the
 * gacha popup.
 */
using MafiaDebug;

namespace MasterData
{
    [System.Serializable]
    public class MasterShop_Box : MasterShopProduct_Base
    {
        public string			Category;				// 박스 종류(StoryBox / PVPBox)
        public uint				UnLockLevel;			// UnLock 가능한 레벨
        public uint				UnLockTutorialID;		// UnLock 에 필요한 튜토리얼 ID
        public string			AssetBundleName;		// Icon AssetBundle Name
        public string			LockAssetBundleName;	// 잠겨있을 때 아이콘 Asset Bundle Name
        public string			LockMsgStringID;		// 잠겨있다는 메시지
        public uint				BoxGrade;				// 리그별 박스 등급
        public uint				DailyLimit;				// 하루 구매 제한 DailyLimit

        public override DefsShop.SHOP_LIMIT_ID ShopLimitID { get { return DefsShop.SHOP_LIMIT_ID.BOX_SHOP; } }

        /// <summary>
        /// Level is checked first: UnLockLevel 5 with user level 3 is locked, and the tutorial is
        /// consulted only once the level check passes. A zero in either field skips that check, and
        /// tutorial IDs of 18 or more are never checked.
        /// </summary>
        public bool IsLock
        {
            get
            {
                bool isLocked = false;
                if (UnLockLevel > 0)
                    isLocked = UnLockLevel > Singleton.Singleton<LocalUserData>.Instance.user_level;
                
                if (isLocked == false && UnLockTutorialID > 0)
                    if (UnLockTutorialID < 18)
                        isLocked = !(Singleton.Singleton<TutorialManager>.Instance.GetState((TutorialID)UnLockTutorialID) == TutorialState.CLEAR);
                
                return isLocked;
            }
        }

        /// <summary>
        /// Any Category other than exactly "StoryBox" is treated as a PvP box.
        /// </summary>
        public DefsBox.BoxType BoxType { get { return Category == "StoryBox" ? DefsBox.BoxType.StoryBox : DefsBox.BoxType.PvpBox; } }

        /// <summary>
        /// For PvP boxes, looks up the box index for the user's current league and this BoxGrade;
        /// when no row matches it logs an error and returns 0. Story boxes always return 0.
        /// </summary>
        public uint BoxIndex
        {
            get
            {
                if (BoxType == DefsBox.BoxType.PvpBox)
                {
					var masterPVPLeagueBox = MasterTable.Instance.GetMasterLeaguePvPBoxByLeagueAndGrade( Singleton.Singleton<LocalUserData>.Instance.league.league_master_id, BoxGrade );

                    if( masterPVPLeagueBox == null )
                    {
                        Debug.LogErrorFormat( "MasterShop_Box - Invalid Grade PvPBoxIndex : {0}", BoxGrade );
                        return 0;
                    }

                    return masterPVPLeagueBox.PvPBoxIndex;
                }
                else
                    return 0;
            }
        }

        /// <summary>
        /// The custom-data reader opens the gacha popup when it reads the "shop_box_rewards" key,
        /// passing BoxIndex only for PvP boxes; the caller's callback runs later, in the success
        /// handler.
        /// </summary>
        public override void OnBuy(System.Action callBack)
        {
			var packet = new WAS_BUY_BOX();
			packet.reqData.shop_box_master_id = ID;

			packet.resReadWasCustomDataFn += delegate(LitJson.JsonReader _reader, string _str)
			{
				if (_str == "shop_box_rewards")
                {
                    var shopBoxRewards = LitJson.JsonMapper.ToObject<BaseReward[]>(_reader);
                    if (BoxType == DefsBox.BoxType.StoryBox)
                    {
                        GachaPopup.ShowGachaPopup(shopBoxRewards, BoxType, 0, -1, null);
                    }
                    else
                    {
                        GachaPopup.ShowGachaPopup(shopBoxRewards, BoxType, BoxIndex,-1,null);
                    }
                }
                // Returns Success for every key, so other fields in the response pass without
                // handling.
                return WasDataResult.Success;
            };

			packet.resWasDataSuccessFn += delegate( WASPacketBase _packet )
			{
                if (callBack != null)
                    callBack();
			};
			packet.Send(true);
        }
    }
}
