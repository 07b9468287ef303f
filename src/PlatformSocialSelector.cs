/*
 * UI component that, each time it is enabled, selects the entry matching the active platform. It
 * forwards achievement and leaderboard button actions to PlatformManager, while the achievement
 * reset goes through AchievementManager.
 */
using UnityEngine;
using MafiaDebug;
using Debug = MafiaDebug.Debug;

public class PlatformSocialSelector : MonoBehaviour {
   public ObjectSelector selector;

   /// <summary>
   /// The values are the indices passed to ObjectSelector.Select, so their order must match the
   /// selector's entries.
   /// </summary>
   public enum SocialType {
      GooglePlayGames = 0,
      GameCenter,
   }

   public void OnEnable() {
      var platform = PlatformManager.Instance.GetNowPlatform;

      if (null != platform) {
         // Other platform types, or no platform at all, leave the current selection unchanged.
         switch (platform.PlatformType) {
            case WAS_PLATFORM_TYPE.PLATFORM_GAMECENTER:
               selector.Select( (int)SocialType.GameCenter );
               break;

            case WAS_PLATFORM_TYPE.PLATFORM_GOOGLE:
               selector.Select((int)SocialType.GooglePlayGames);
               break;
         }
      }
   }

   public void ShowAchimentUI() {

      Debug.Log("[Achievement]", "PlatformSocialSelector.ShowAchimentUI()");
      PlatformManager.Instance.ShowAchimentUI();
   }

   public void ShowLeaderboardUI() {
      
      Debug.Log("[Achievement]", "PlatformSocialSelector.ShowLeaderboardUI()");
      PlatformManager.Instance.ShowLeaderboardUI();
   }

   public void ResetAchievement() {
      Debug.Log("[Achievement]", "AchievementManager.ResetAchievement()");
      MAFIA_ACHIEVEMENT.AchievementManager.Instance.ResetAchievement();
   }
}
