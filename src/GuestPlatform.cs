using UnityEngine;
using MafiaDebug;
using System;
using Debug = MafiaDebug.Debug;

/// <summary>
/// Reuses EditorPlatform's server login path and only changes the reported type.
/// </summary>
public class GuestPlatform : EditorPlatform {

   public GuestPlatform() : base() {
   }

   public override WAS_PLATFORM_TYPE PlatformType {
      get {
         return WAS_PLATFORM_TYPE.PLATFORM_GUEST;
      }
   }

   /// <summary>
   /// Reports success before platform_id is loaded; a caller reading platform_id inside the
   /// callback sees the previous value.
   /// </summary>
   public override void Login4Platform(Action<bool> loginCallback) {
      if (null != loginCallback) {
         loginCallback(true);
         Debug.Log("[Platform]", " [Guest] loginCallback");
      }

      // Null when no id was saved, which leaves the id to be assigned by the server.
      platform_id = MafiaPlayerPrefs.GetString("platformID", null);
   }

   public override void LogoutPlatform() {
      Debug.Log("[Platform]", "[Guest] Logout by Editor");
   }
}
