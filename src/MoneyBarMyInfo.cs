/*
 * Shows the local user's nickname, family name and level progress in the money bar. While enabled
 * it listens for RadioStation user data and exp updates. On enable it draws both at once, so the
 * display is current even if events fired while it was disabled. At max level the gauge shows a
 * full bar and a max label; otherwise it shows the exp fraction and exp/max text.
 */
using UnityEngine;

public class MoneyBarMyInfo : MonoBehaviour {

    public UILabel labelName;
    public UILabel labelFamilyName;

    public UIExpBarAnimation expProgressAnimation;

    void OnEnable()
    {
        RadioStation.OnUserDataUpdated += UpdateInfo;
        RadioStation.OnExpUpdated += UpdateExpGauge;

        UpdateInfo();
        UpdateExpGauge( false );
    }

    void OnDisable()
    {
        RadioStation.OnUserDataUpdated -= UpdateInfo;
        RadioStation.OnExpUpdated -= UpdateExpGauge;
    }

    private void UpdateInfo()
    {
        labelName.text = Singleton.Singleton<LocalUserData>.Instance.user_nickname;

        // The family label is hidden and emptied when the user has no family.
        if ( Singleton.Singleton<LocalUserData>.Instance.family != null )
        {
            labelFamilyName.gameObject.SetActive( true );
            labelFamilyName.text = Singleton.Singleton<LocalUserData>.Instance.family.family_name;
        }
        else
        {
            labelFamilyName.gameObject.SetActive( false );
            labelFamilyName.text = string.Empty;
        }
    }

    private void UpdateExpGauge( bool doAnimation )
    {
        if ( Singleton.Singleton<LocalUserData>.Instance.IsMaxLevel == true )
        {
            expProgressAnimation.labelLevel.text = DefsString.ToLevelString( Singleton.Singleton<LocalUserData>.Instance.user_level );
            // At max level the bar is pinned full instead of dividing exp by max exp.
            expProgressAnimation.progressBar.value = 1f;
            expProgressAnimation.labelExpValue.text = Localization.Get( "MaxUpgrade" );
        }
        else
        {
            expProgressAnimation.labelLevel.text = DefsString.ToLevelString( Singleton.Singleton<LocalUserData>.Instance.user_level );
            // Both values are cast to float so the division keeps its fraction; for example, 250 /
            // 1000 gives 0.25 instead of integer 0.
            expProgressAnimation.progressBar.value = ( float )Singleton.Singleton<LocalUserData>.Instance.user_exp / ( float )Singleton.Singleton<LocalUserData>.Instance.user_max_exp;
            // The text comes from the localized CODE_VALUE_PER_MAXVALUE format, with both numbers
            // group-separated.
            expProgressAnimation.labelExpValue.text = Localization.Format( "CODE_VALUE_PER_MAXVALUE", Singleton.Singleton<LocalUserData>.Instance.user_exp.ToString( "N0" ), Singleton.Singleton<LocalUserData>.Instance.user_max_exp.ToString( "N0" ) );
        }
    }

    /// <summary>
    /// Lets notifications resume by clearing the notification stop flag.
    /// </summary>
    private void ExpAnimationCallBack()
    {
        Singleton.Singleton<NotificationManager>.Instance.SetNotificationStop( false );
    }
}
