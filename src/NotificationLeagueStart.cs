/// <summary>
/// NotificationData로 파생 되는 Data 정의 이하 NotificationType에 맞춰 각각 다른 Data로 정의
/// </summary>
public class NotificationLeagueStart : NotificationData
{
    // 넘겨지는 Data 정의
    public MasterData.WASObject_LeagueHistory leagueHistory;

    public NotificationLeagueStart(MasterData.WASObject_LeagueHistory history, System.Action callBack = null)
    {
        // The LeagueStart type lets this data past the tutorial block in NotificationManager.
        notificationType = NotificationPopupType.LeagueStart;
        leagueHistory = history;
        callbackNotificationDialogClose = callBack;
    }
}
