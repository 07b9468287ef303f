using UnityEngine;
using DefsShop;
using MasterData;
using UnityEngine.Purchasing;

public class DefsShopProduct{
#region CONST
    // 젬 상품은 SHOP_ID와 DB의 ID가 매칭(10000 OFFSET)
    public const uint GemMasterID = 10000;

    // 패키지 상품은 SHOP_ID와 DB의 ID가 매칭(20000 OFFSET)
    public const uint PackageMasterID = 20000;
    public const uint BuyPvpBoxSlotID = 20; // 명예의 잔치 스팟 구매 보상 ID
#endregion // CONST


#region ENUM
    enum Market
    {
        iOS_AppStore = 11,				// iOS
        Android_GoogleStore = 12,		// 구글/안드로이드 다운로드
        TStore = 13,					// 티스토어 (한국)
        KAKAO_Store = 24,				// KAKAO 카카오톡 게임
        Etc = 99						// 기타
    }
#endregion // ENUM
    /// <summary>
    /// Shop ID 5 gives 10005. Shop ID 10000 gives 20000, which equals the package ID for shop ID 0.
    /// </summary>
    public static uint GetGemProductMasterID(uint shopID)
    {
        return GemMasterID + shopID;
    }

    public static uint GetPackageProductMasterID(uint shopID)
    {
        return PackageMasterID + shopID;
    }

    /// <summary>
    /// Always returns the Google store code, 12, on every platform.
    /// </summary>
    public static uint GetMarketID()
    {
        return ((uint)Market.Android_GoogleStore);
    }

}
