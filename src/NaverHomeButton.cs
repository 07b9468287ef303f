/*
 * Click handler that pauses notifications while the home view opened through CEO is showing. A
 * flag ignores repeat clicks until the close callback resumes notifications.
 */
using UnityEngine;

public class NaverHomeButton : MonoBehaviour {
   private bool _openedNCHome = false;

   public void OnClick() {
      if (!_openedNCHome) {
         NotificationManager.Instance.SetNotificationStop(true);
         _openedNCHome = true;
         CEO.Instance.ShowNaverCafe(_OnCloseHome);
      }
   }

   private void _OnCloseHome() {
      _openedNCHome = false;

      NotificationManager.Instance.SetNotificationStop(false);

      RadioStation.OnClosekNaverHome -= _OnCloseHome;
   }
}
