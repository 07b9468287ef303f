/// <summary>
/// NotificationDialog로 파생 되는 Info Dialog 정의
/// </summary>
public class NotificationInfoData : NotificationData
{
    public string Desc;

    public NotificationInfoData(string desc, System.Action callBack = null)
    {
        notificationType = NotificationPopupType.Info;
        Desc = desc;
        callbackNotificationDialogClose = callBack;
    }

    /// <summary>
    /// Never equal, so the manager's Contains check never drops a duplicate info box.
    /// </summary>
    public override bool Equals(object obj)
    {
        // 일단 같다 판정 내면 이상해짐..
        return false;
    }
}
