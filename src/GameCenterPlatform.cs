/*
 * Connects Game Center through Unity's Social API as a BasePlatform. Login4Platform authenticates
 * the local user, records its id, initializes achievements and only then reports success. A
 * failure sets PlatformManager's GameCenterCanceled flag, which makes later login attempts fail at
 * once. The server login needs signature data that arrives separately as JSON through
 * IOSGameCenterVerifySuccess. _Login4WAS waits in GameCenterUserVerify until that data is stored,
 * then copies its fields into the request. Achievement and leaderboard calls do nothing unless the
 * local user is authenticated.
 */
using MafiaDebug;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Debug = MafiaDebug.Debug;

public class GameCenterPlatform : BasePlatform {
   /// <summary>
   /// Becomes true once verify data exists. GameCenterUserVerify polls it every frame.
   /// </summary>
   private bool _waitForVerifySuccess;
   private Coroutine loginWaiter;
   private GameCenterCallBackObject _gameCenterObject;

   public GameCenterPlatform() : base() {
   }

   /// <summary>
   /// Shape of the JSON delivered to IOSGameCenterVerifySuccess. LitJson maps the JSON keys onto
   /// these member names, so renaming a field breaks the mapping.
   /// </summary>
   public class GameCenterCallBackObject {
      public string PlayerID;
      public string PublicKeyUrl;
      public string Signature;
      public string Salt;
      public string Timestamp;
      public string BundleID;
   }

   public GameCenterCallBackObject getPlatformData {
      get {
         return _gameCenterObject;
      }
   }

   public override WAS_PLATFORM_TYPE PlatformType {
      get {
         return WAS_PLATFORM_TYPE.PLATFORM_GAMECENTER;
      }
   }

   public override bool IsAlreadyLoginPlatform() {
      return Social.localUser.authenticated;
   }

   public override void LogoutPlatform() {
      Debug.LogError("Can't log out in game center");
      return;
   }

   private IEnumerator _TimeOutLogin() {
      yield return new WaitForSeconds(10.0f);

      _OpenExceptionPopup();
   }

   private void _OpenExceptionPopup() {
      PopupManager.InfoOK( Localization.Get("Popup_Info_Account_Login_Exception"), _OpenExceptionPopup );
   }

   public override void Login4Platform(Action<bool> loginCallback) {
      // With a canceled flag the callback reports failure at once and the login is not attempted.
      if (PlatformManager.Instance.GameCenterCanceled && null != loginCallback) {
         loginCallback(false);
         return;
      }

      _Login4Platform((success, err) => {
         if (success) {
            platform_id = Social.localUser.id;
            Debug.Log("[Platform]", " [GameCenter]Successfully Login");

            // Success is reported only after achievement initialization calls back, so callers
            // never see a logged-in result before that step completes.
            InitAchievement(()=> {
               if (null != loginCallback) {
                  loginCallback(true);
               }
            });
         }
         else {
            // Recording the failure makes later Login4Platform calls return false without
            // attempting a login, for as long as the flag stays set.
            PlatformManager.Instance.GameCenterCanceled = true;
            Debug.Log("[Platform]", string.Format(" [GameCenter]Failed to login!! - Err :{0}", err));

            if (null != loginCallback) {
               loginCallback(false);
            }
         }
      });
   }

   /// <summary>
   /// Yields until _waitForVerifySuccess is true; the flag stays false until the native verify
   /// callback has delivered the signature data.
   /// </summary>
   public IEnumerator GameCenterUserVerify() {
      try {
         // Handles verify data that arrived before the wait began, so the loop below exits at
         // once.
         _waitForVerifySuccess = null != _gameCenterObject;
      }
      catch {
         _ShowGameCenterVerifyFailedPopup(Localization.Format("Info_GameCenter_Verify_Error_Fail", "Exception"));
      }

      yield return null;

      while (!_waitForVerifySuccess) {
         yield return null;
      }
   }

   protected override IEnumerator _Login4WAS(WAS_LOGIN login, Action success, Action<MasterData.WASObject_Error> failed) {
      // Waits until IOSGameCenterVerifySuccess has stored the signature data. Its five fields are
      // then sent in order as ios_auth1 to ios_auth5.
      yield return StartCoroutine(GameCenterUserVerify());

      login.reqData.platform_id = platform_id;
      login.reqData.ios_auth1 = _gameCenterObject.PublicKeyUrl;
      login.reqData.ios_auth2 = _gameCenterObject.Signature;
      login.reqData.ios_auth3 = _gameCenterObject.Salt;
      login.reqData.ios_auth4 = _gameCenterObject.Timestamp;
      login.reqData.ios_auth5 = _gameCenterObject.BundleID;

      Debug.Log("[GameCenter]", string.Format("GameCenter Data : {0}", _gameCenterObject.ToString()));
      yield return StartCoroutine(base._Login4WAS(login, success, failed));
   }

   protected override IEnumerator _CreateAccountAuto(WAS_CREATE_ACCOUNT_AUTO createAccount, Action _onSuccess, Action _onFailed) {
      createAccount.reqData.platform_id = this.platform_id;
      yield return StartCoroutine(base._CreateAccountAuto(createAccount, _onSuccess, _onFailed));
   }

   /// <summary>
   /// Leaves _waitForVerifySuccess unset, so a pending _Login4WAS keeps waiting. The popup's
   /// confirm action restarts the game through CEO instead.
   /// </summary>
   public void IOSGameCenterVerifyFail(string error) {
      Debug.LogErrorFormat("GameCenterPlatform Error : {0}", error);

      _ShowGameCenterVerifyFailedPopup(Localization.Format("Info_GameCenter_Verify_Error_Fail", error));
   }

   /// <summary>
   /// Replaces any earlier data, then releases the wait in GameCenterUserVerify.
   /// </summary>
   public void IOSGameCenterVerifySuccess(string result) {
      Debug.Log("[GameCenter]", string.Format("GameCenter Success : {0}", result));

      LitJson.JsonReader reader = new LitJson.JsonReader( result );
      this._gameCenterObject = LitJson.JsonMapper.ToObject<GameCenterCallBackObject>( reader );

      _waitForVerifySuccess = true;
   }

   private void _ShowGameCenterVerifyFailedPopup(string msg) {
      PopupManager.InfoOK(msg, CEO.Instance.RestartGame);
   }

   public override void ShowAchimentUI() {
      // The same guard opens the next four methods: without an authenticated local user, the call
      // returns and any callback is not invoked.
      if (!IsAlreadyLoginPlatform()) {
         return;
      }

      Social.ShowAchievementsUI();
   }

   public override void ShowLeaderboardUI() {
      if (!IsAlreadyLoginPlatform()) {
         return;
      }

      Social.ShowLeaderboardUI();
   }

   public override void UpdateAchivementProgress(string ID, float progress, System.Action<bool> callback) {
      if (!IsAlreadyLoginPlatform()) {
         return;
      }

      Social.ReportProgress(ID, progress, callback);
   }

   public override void UpdateLeaderboardScore(string board, long score, System.Action<bool> callback) {
      if (!IsAlreadyLoginPlatform()) {
         return;
      }

      // Social.ReportScore takes the score first and the board id second, the reverse of this
      // method's parameter order.
      Social.ReportScore(score, board, callback);
   }

   public override void LoadAchievement(System.Action<IAchievement[]> callback) {
      if (!IsAlreadyLoginPlatform()) {
         return;
      }

      Social.LoadAchievements(callback);
   }

   public override void ResetAchievement() {
      // Calls Unity's Game Center class directly and, unlike the methods above, is not guarded by
      // the login check.
      UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ResetAllAchievements((success)=> {
         Debug.Log("[Achievement]", string.Format("ResetAllAchievements {0}", success ? "success" : "fail"));
      });
   }
}
