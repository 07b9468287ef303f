/*
 * Provides a test platform with no external sign-in. It always reports the user as signed in and
 * takes platform_id from the saved "platformID" preference. The server login and automatic account
 * creation run BasePlatform's coroutines after filling in the request's platform id.
 */
using UnityEngine;
using System.Collections;
using MafiaDebug;
using System;
using Debug = MafiaDebug.Debug;

public class EditorPlatform : BasePlatform {

   public EditorPlatform() : base() {
   }

   public override WAS_PLATFORM_TYPE PlatformType {
      get {
         return WAS_PLATFORM_TYPE.PLATFORM_TEST;
      }
   }

   /// <summary>
   /// Returns true unconditionally, so callers that check IsAlreadyLoginPlatform never wait on an
   /// external sign-in for this type.
   /// </summary>
   public override bool IsAlreadyLoginPlatform() {
      return true;
   }

   public override void Login4Platform(Action<bool> loginCallback) {
      // Null is the fallback value passed for a missing "platformID". Success is reported either
      // way.
      platform_id = MafiaPlayerPrefs.GetString("platformID", null);

      if (null != loginCallback) {
         loginCallback(true);
         Debug.Log("[Platform]", " [Editor] loginCallback");
      }
   }

   public override void LogoutPlatform() {
      Debug.Log("[Platform]"," Logout by Editor");
   }

   protected override IEnumerator _Login4WAS(WAS_LOGIN login, Action success, Action<MasterData.WASObject_Error> failed) {
      Debug.Log("[Platform]", " _Login4WAS");
      // The id loaded by Login4Platform is copied into the request before the base coroutine sends
      // it, so Login4Platform has to run first.
      login.reqData.platform_id = platform_id;
      yield return StartCoroutine(base._Login4WAS(login, success, failed));
   }

   protected override IEnumerator _CreateAccountAuto(WAS_CREATE_ACCOUNT_AUTO createAccount, Action _onSuccess, Action _onFailed) {
      // Automatic account creation sends no platform id for this type.
      createAccount.reqData.platform_id = null;
      yield return StartCoroutine(base._CreateAccountAuto(createAccount, _onSuccess, _onFailed));
   }
}
