using UnityEngine;
using MasterData;
using UnityEngine.Purchasing;

namespace DefsShop
{
    public class DefsShopClass
    {
#region CONST
        public const uint StarterPackageLimitGroupID = 10;
#endregion // CONST

        // 현재 패키지 가격을 스트링으로 리턴
        public static string GetLocalizedPackagePrice(MasterShopPackageBase masterPackage, Product product)
        {
            // Looks the price up by the package's ProductID_TShopProduct_ID, not by the package's
            // own ID.
            return GetLocalizedProductPrice(masterPackage.ProductID_TShopProduct_ID, product);
        }

        // 현재 상품 가격을 스트링으로 리턴
        public static string GetLocalizedProductPrice(uint productID, Product product)
        {
            // 국가별 로컬 정보를 가져옴
            MAFIA.ContryData countryData = MAFIA.mfLocaleInfo.GetContryData(Singleton.Singleton<NativeManager>.Instance.nativeController.NativeLocale.LanguageCode);

            // 한국의 경우 MasterData의 값으로 보여줌
            if(countryData.deviceLanguageCode == MAFIA.LOCAL_DEVICE_LANGUAGE.ko) {
                // On Korean-language devices the store Product is ignored and may be null. A
                // missing master row shows "-".
                MasterData.MasterShopProduct_Android masterProduct = MasterTable.Instance.GetMasterShopProduct(productID);
                if(masterProduct == null) return "-";
                else return Localization.Format("Label_Kor_Won",masterProduct.Kor_Price);
            }

            // 그 외 국가는 스토어 상품 정보의 가격을 표시
            if(product == null) return "-";
            // Every other language needs the store Product; a null product shows "-" rather than
            // throwing.
            return product.metadata.localizedPriceString;
        }
    }
}
