/// <summary>
/// NotificationData로 파생 되는 Data 정의 이하 NotificationType에 맞춰 각각 다른 Data로 정의
/// </summary>
public class NotificationProductsData : NotificationData
{
    // 넘겨지는 Data 정의
    public MasterData.MasterShopPackageBase masterShopPackage;

    public NotificationProductsData(MasterData.MasterShopPackageBase masterPackage)
    {
        // The manager enqueues Products data even when an equal entry is already queued.
        notificationType = NotificationPopupType.Products;
        masterShopPackage = masterPackage;
    }
}
