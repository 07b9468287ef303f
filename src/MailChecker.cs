/*
 * Shows the mail badge whenever the mailbox holds any mail, re-checking on mail and advertisement
 * updates, and reports the same state to an optional DrawerChecker under this object's name.
 */
using UnityEngine;

public class MailChecker : MonoBehaviour 
{
    public GameObject labelMailCount;
    public DrawerChecker drawerChecker;

    void OnEnable()
    {
        RadioStation.OnMailUpdate += UpdateMailCount;
        RadioStation.OnAdvertisementUpdated += UpdateMailCount;

        UpdateMailCount();
    }

    void OnDisable()
    {
        RadioStation.OnMailUpdate -= UpdateMailCount;
        RadioStation.OnAdvertisementUpdated -= UpdateMailCount;
    }

    void UpdateMailCount()
    {
        SetEnableChecker(Singleton.SingletonWithoutMono<MailBox>.Instance.Mails.Length != 0);
    }

    void SetEnableChecker(bool value)
    {
        labelMailCount.SetActive(value);

        if (drawerChecker != null)
        {
            // The object name is the key, so each reporting indicator needs a distinct name to be
            // counted separately.
            drawerChecker.UpdateState(this.gameObject.name, value);
        }
    }
}
