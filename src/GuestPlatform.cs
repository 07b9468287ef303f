/*
 * Reuses EditorPlatform's always-signed-in check and server-login steps but reports the guest
 * platform type. Its login reloads the saved "platformID" preference and reports success whether
 * or not an id was found.
 */
using UnityEngine;
using MafiaDebug;
using System;
using Debug = MafiaDebug.Debug;

public class GuestPlatform : EditorPlatform {

   public GuestPlatform() : base() {
   }

   public override WAS_PLATFORM_TYPE PlatformType {
      get {
         return WAS_PLATFORM_TYPE.PLATFORM_GUEST;
      }
   }

   /// <summary>
   /// Loads the saved platform_id, then reports success.
   /// </summary>
   public override void Login4Platform(Action<bool> loginCallback) {
      platform_id = MafiaPlayerPrefs.GetString("platformID", null);

      if (null != loginCallback) {
         loginCallback(true);
         Debug.Log("[Platform]", " [Guest] loginCallback");
      }
   }

   public override void LogoutPlatform() {
      Debug.Log("[Platform]", "[Guest] Logout by Editor");
   }
}
