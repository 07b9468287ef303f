/// <summary>
/// NotificationData로 파생 되는 Data 정의 이하 NotificationType에 맞춰 각각 다른 Data로 정의
/// </summary>
public class NotificationBuyPvpSlotData : NotificationData
{
    /// <summary>
    /// Carries no payload; only the popup type is set.
    /// </summary>
    public NotificationBuyPvpSlotData()
    {
        notificationType = NotificationPopupType.BuyPvpSlot;
    }
}
