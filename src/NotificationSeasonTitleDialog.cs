/// <summary>
/// NotificationBaseDialog로 파생되는 AnimationEvent 구성
/// </summary>
public class NotificationSeasonTitleDialog : NotificationBaseDialog
{
    public PlayMakerFSM FSM;

    /// <summary>
    /// Ignores the passed data, so the dialog's content does not depend on the notification.
    /// </summary>
    public override void UpdateDialog(NotificationData data)
    {

    }

    public override void CloseDialog()
    {
        base.CloseDialog();
    }
}
