/*
 * Singleton that owns the active BasePlatform, plus an optional second platform kept for account
 * moves, each created as a child GameObject of the manager. The saved "lastLoggedinPlatform"
 * preference drives automatic login: zero means nothing saved and picks the test or Google
 * platform, while any other value is cast back to a platform type. LoginPlatform replaces the
 * active platform only when the type changes, then starts its sign-in. WAS login, account
 * creation, achievement and leaderboard calls are forwarded to the active platform and skipped
 * while none exists.
 */
using MafiaDebug;
using System;
using UnityEngine;
using Debug = MafiaDebug.Debug;

public class PlatformManager : Singleton.Singleton<PlatformManager> {

   public NativeManager nativeManager;
      
   private BasePlatform _platform;
   /// <summary>
   /// Kept separate from _platform so a target platform for an account move can exist alongside the
   /// current one.
   /// </summary>
   private BasePlatform _moveTargetPlatform;

   /// <summary>
   /// Set by GameCenterPlatform after a failed login and read there to refuse further attempts.
   /// This class never clears it.
   /// </summary>
   private bool _gameCenterCanceled = false;

   public BasePlatform GetNowPlatform {
      get {
         return this._platform;
      }
   }

   public BasePlatform GetMoveTargetPlatform {
      get {
         return this._moveTargetPlatform;
      }
   }

   public bool GameCenterCanceled {
      get {
         return this._gameCenterCanceled;
      }

      set {
         this._gameCenterCanceled = value;
      }
   }

   public bool IsPlatformLoggedin() {
      if (null != _platform) {
         return _platform.IsAlreadyLoginPlatform();
      }

      return false;
   }

   public void LogoutPlatform() {
      if (null != _platform) {
         // Logout
         _platform.LogoutPlatform();
         // Dropping the reference turns the forwarding methods below into no-ops. The platform's
         // GameObject is not destroyed here.
         _platform = null;
      }
   }

   public BasePlatform PreparePlatform() {
      Debug.Log("[Platform]", "Prepare Platform");
      // This local hides the field, but CreatePlatform still assigns the field, so both refer to
      // the same object.
      BasePlatform _platform = null;

      // 로그인 정보 없음
      if (0 == MafiaPlayerPrefs.GetInt("lastLoggedinPlatform", 0)) {
         if (CEO.Instance.debugMode && CEO.Instance.debugOption_TestLogin) {
            _platform = CreatePlatform(WAS_PLATFORM_TYPE.PLATFORM_TEST);
         }
         else {
            if (BuildManager.Instance.MafiaBuildType == BuildManager.BuildType.AMAZON) {
               _platform = CreatePlatform(WAS_PLATFORM_TYPE.PLATFORM_GOOGLE);
            }
            else {
               _platform = CreatePlatform(WAS_PLATFORM_TYPE.PLATFORM_GOOGLE);
            }
         }
      }
      else {
         // Any stored nonzero value is cast directly. A value with no matching case reaches
         // _CreatePlarform's default and yields null.
         _platform = CreatePlatform( (WAS_PLATFORM_TYPE) MafiaPlayerPrefs.GetInt("lastLoggedinPlatform") );
      }

      return _platform;
   }

   public BasePlatform AutoLoginPlatform(Action<bool> loginCallback) {
      Debug.Log("[Platform]", "Auto Login Platform");

      // 로그인 정보 없음
      if (0 == MafiaPlayerPrefs.GetInt("lastLoggedinPlatform", 0)) {
         if (CEO.Instance.debugMode && CEO.Instance.debugOption_TestLogin) {
            LoginPlatform(WAS_PLATFORM_TYPE.PLATFORM_TEST, loginCallback);
         }
         else {
            if (BuildManager.Instance.MafiaBuildType == BuildManager.BuildType.AMAZON) {
               LoginPlatform(WAS_PLATFORM_TYPE.PLATFORM_GOOGLE, loginCallback);
            }
            else {
               LoginPlatform(WAS_PLATFORM_TYPE.PLATFORM_GOOGLE, loginCallback);
            }
         }
      }
      else {
         Debug.Log("[Platform]", "Auto Login Platform with LastLoggedinPlatform");
         LoginPlatform((WAS_PLATFORM_TYPE)MafiaPlayerPrefs.GetInt("lastLoggedinPlatform"), loginCallback);
      }

      // Returned before sign-in finishes, since Login4Platform may complete through callbacks. The
      // result is the platform object, not the login outcome.
      return this._platform;
   }

   public void ManualLoginPlatform(WAS_PLATFORM_TYPE type, Action<bool> loginCallback) {
      LoginPlatform(type, loginCallback);
   }

   public BasePlatform CreatePlatform(WAS_PLATFORM_TYPE type) {
      // Reuses an existing platform of the same type, so repeated logins keep its state, such as
      // platform_id.
      if (null != _platform && type == _platform.PlatformType) {
         Debug.Log("[Platform]", string.Format("Created Platform {0}", type.ToString()));
         return _platform;
      }

      if (null != _platform) {
         Debug.Log("[Platform]", "Create Platform Destroy");
         // Unity defers Destroy to the end of the frame, while _platform is reassigned immediately
         // below.
         UnityEngine.Object.Destroy(_platform.gameObject);
      }

      _platform = _CreatePlarform(type);
      if (null != _platform) {
         _platform.transform.parent = this.transform;
      }
      return _platform;
   }

   public BasePlatform CreateTempPlatform(WAS_PLATFORM_TYPE type) {
      Debug.Log("[Platform]", string.Format("Create Temp Platform : {0}", type));

      // Only one move target exists at a time; creating another destroys the previous one.
      if (null != _moveTargetPlatform) {
         UnityEngine.Object.Destroy(_moveTargetPlatform.gameObject);
      }

      _moveTargetPlatform = _CreatePlarform(type);
      if (null != _moveTargetPlatform) {
         _moveTargetPlatform.transform.parent = this.transform;
      }
      return _moveTargetPlatform;
   }

   /// <summary>
   /// Unknown types produce no component, so the empty GameObject is destroyed and null returned.
   /// </summary>
   private BasePlatform _CreatePlarform(WAS_PLATFORM_TYPE type) {
      Debug.Log("[Platform]", string.Format("Create Platform : {0}", type));
      BasePlatform basePlatform = null;
      // The GameObject is named after the enum value, e.g. PLATFORM_FACEBOOK.
      GameObject platformGo = new GameObject(type.ToString());

      switch (type) {
         case WAS_PLATFORM_TYPE.PLATFORM_GAMECENTER:
            basePlatform = platformGo.AddComponent<GameCenterPlatform>();
            break;

         case WAS_PLATFORM_TYPE.PLATFORM_GUEST:
            basePlatform = platformGo.AddComponent<GuestPlatform>();
            break;

         case WAS_PLATFORM_TYPE.PLATFORM_GOOGLE:
            basePlatform = platformGo.AddComponent<GooglePlayPlatform>();
            break;

         case WAS_PLATFORM_TYPE.PLATFORM_FACEBOOK:
            basePlatform = platformGo.AddComponent<FacebookPlatform>();
            break;

         case WAS_PLATFORM_TYPE.PLATFORM_TEST:
            basePlatform = platformGo.AddComponent<EditorPlatform>();
            break;

         default:
            UnityEngine.Debug.LogError("Invalid platform login!");
            break;
      }

      if (null == basePlatform) {
         UnityEngine.Object.Destroy(platformGo);
         return null;
      }

      basePlatform.transform.parent = this.transform;
      return basePlatform;
   }

   public void LoginPlatform(WAS_PLATFORM_TYPE type, Action<bool> loginCallback) {
      Debug.Log("[Platform]", string.Format("Login Platform : {0}", type));
      // Afterwards _platform holds a platform of this type, or null for an unknown type, before
      // the sign-in starts.
      CreatePlatform(type);

      if (null != _platform) {
         // loginCallback is never called when no platform could be created.
         _platform.Login4Platform(loginCallback);
      }
   }

   public void Login4WAS(Action success, Action<MasterData.WASObject_Error> failed) {
      Debug.Log("[Platform]", "Login 4 WAS");
      // Like the forwarding methods that follow, this does nothing and invokes no callback while
      // no platform exists. Login4Platform should run first so the platform has its id.
      if (null != _platform) {
         _platform.Login4WAS(success, failed);
      }
   }

   public void CreateWASAccountAuto(Action _onSuccess, Action _onFailed) {
      Debug.Log("[Platform]", "Create WAS Account");
      if (null != _platform) {
         _platform.CreateAccountAuto(_onSuccess, _onFailed);
      }
   }

   public void ShowAchimentUI() {
      if (null != _platform) {
         Debug.Log("[Platform]", "PlatformManager.ShowAchimentUI()");
         _platform.ShowAchimentUI();
      }
   }

   public void ShowLeaderboardUI() {
      if (null != _platform) {
         Debug.Log("[Platform]", "PlatformManager.ShowLeaderboardUI()");
         _platform.ShowLeaderboardUI();
      }
   }

   public void ResetAchievement() {
      if (null != _platform) {
         Debug.Log("[Platform]", "PlatformManager.ShowLeaderboardUI()");
         _platform.ResetAchievement();
      }
   }

   public void UpdateAchivementProgress(string ID, float progress, System.Action<bool> callback) {
      if (null != _platform) {
         _platform.UpdateAchivementProgress(ID, progress, callback);
      }
   }

   public void UpdateLeaderboardScore(string board, long score, System.Action<bool> callback) {
      if (null != _platform) {
         _platform.UpdateLeaderboardScore(board, score, callback);
      }
   }

   public void ConnectToGameCenterPlatform() {
      Debug.Log("[Platform]", " OnClickGameCenterMove");
      PlatformController.Instance.StartMoveAccount();
      // Starts the account-move flow, then sends its state machine the MOVE_GAMECENTER event.
      PlatformController.Instance.MoveAccount.Fsm.Event("MOVE_GAMECENTER");
   }
}
