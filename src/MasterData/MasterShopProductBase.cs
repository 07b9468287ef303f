/*
 * In-app product rows carrying an ID, display name and store product ID, with an Android subclass
 * adding a price field and an iOS subclass adding an AppleID.
 */
namespace MasterData
{
    /// <summary>
    /// 인앱 결제 상품 정보 기본 클래스
    /// </summary>
    [System.Serializable]
    public class MasterShopProductBase
    {
        public uint ID;
        public string ProductName;

        public string ProductID;

        /// <summary>
        /// Builds a new ProductData on each call, copying only the name and the store product ID.
        /// </summary>
        public ProductData GetProductData()
        {
            return new ProductData()
            {
                productName = ProductName,
                productID = ProductID
            };
        }
    }

    [System.Serializable]
    public class MasterShopProduct_Android : MasterShopProductBase
    {
        public uint Kor_Price;
    }

    [System.Serializable]
    public class MasterShopProduct_iOS : MasterShopProductBase
    {
        public string AppleID;
    }
}
