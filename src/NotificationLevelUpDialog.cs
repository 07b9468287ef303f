/// <summary>
/// NotificationBaseDialog로 파생되는 AnimationEvent 구성
/// </summary>
public class NotificationLevelUpDialog : NotificationBaseDialog
{
    public UILabel levelLabel;
    public UnityEngine.GameObject objectRoot;

    public bool cbtSurvey;
    public UnityEngine.GameObject objectCBTSurvey;

    public UnityEngine.GameObject objectTalentRoot;
    public UILabel talentIncreaseLabel;

    private NotificationLevelUpData levelUpData;

    /// <summary>
    /// Resets to the level-up view and hides the survey panel, because CloseDialog can switch this
    /// same instance over to the survey.
    /// </summary>
    public override void UpdateDialog(NotificationData data)
    {
        objectRoot.SetActive(true);
        objectCBTSurvey.SetActive(false);

        levelUpData = data as NotificationLevelUpData;
        levelLabel.text = Singleton.Singleton<LocalUserData>.Instance.user_level.ToString();

        // The talent row is optional; it shows only when the level's master entry exists and
        // grants a nonzero TalentPoint.
        if (objectTalentRoot != null)
        {
            var talent = MasterTable.Instance.GetMasterUserLevelExp(Singleton.Singleton<LocalUserData>.Instance.user_level);
            if (talent != null)
            {
                objectTalentRoot.SetActive(talent.TalentPoint != 0);
                talentIncreaseLabel.text = Localization.Format("Code_Add_Value", talent.TalentPoint);
            }
            else
            {
                objectTalentRoot.SetActive(false);
            }
        }
    }

    public override void CloseDialog()
    {
        // At user level 5 with cbtSurvey set, closing swaps to the survey panel instead;
        // CloseCBTSurvey then performs the real close.
        if (cbtSurvey == true && Singleton.Singleton<LocalUserData>.Instance.user_level == 5)
        {
            objectRoot.SetActive(false);
            objectCBTSurvey.SetActive(true);
        }
        else
        {
            base.CloseDialog();
        }
    }

    public void OnSurvey()
    {
        UnityEngine.Application.OpenURL("https://survey.example/cbt-survey");
    }

    public void CloseCBTSurvey()
    {
        // Calls the base close directly so the level-5 survey check in this class's CloseDialog is
        // not repeated.
        base.CloseDialog();
    }
}
