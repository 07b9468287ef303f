/// <summary>
/// NotificationBaseDialog로 파생되는 AnimationEvent 구성
/// </summary>
public class NotificationInfoDialog : NotificationBaseDialog
{
    public UILabel labelDesc;

    public override void UpdateDialog(NotificationData data)
    {
        // The as-cast gives null for any other data type, so this dialog must only receive
        // NotificationInfoData.
        NotificationInfoData infoData = data as NotificationInfoData;
        labelDesc.text = infoData.Desc;
    }
}
