/*
 * Wraps the Facebook Unity SDK as a BasePlatform. Login4Platform first initializes the SDK if
 * needed, then requests read permissions unless a session already exists. A successful sign-in
 * stores the current access token and copies its user id into platform_id. The server login then
 * sends that user id and token string, and automatic account creation reuses platform_id.
 * InitFaceBookPlatform runs only the init step and reports whether the SDK ended up initialized.
 */
using MafiaDebug;
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;

public class FacebookPlatform : BasePlatform {
   /// <summary>
   /// Assigned only by a successful sign-in in _Login4Platform. AuthCode and _Login4WAS read it, so
   /// they depend on an earlier login.
   /// </summary>
   private AccessToken _token;

   public FacebookPlatform() : base() {
   }

   public string AuthCode {
      get {
         return _token.TokenString;
      }
   }

   public override WAS_PLATFORM_TYPE PlatformType {
      get {
         return WAS_PLATFORM_TYPE.PLATFORM_FACEBOOK;
      }
   }

   public override bool IsAlreadyLoginPlatform() {
      return FB.IsLoggedIn;
   }

   /// <summary>
   /// Static, so the SDK can be initialized before any platform object exists. The callback
   /// receives FB.IsInitialized, either after FB.Init completes or immediately when the SDK is
   /// already initialized.
   /// </summary>
   public static void InitFaceBookPlatform(Action<bool> onInitCompleteCallback) {
      Debug.Log("[Platform]", "[Facebook] try init!!");

      if (!FB.IsInitialized) {
         FB.Init(
            () => {
               Debug.Log("[Platform]", "[Facebook] try to FB.Init!!");

               if (FB.IsInitialized) {
                  Debug.Log("[Platform]", "[Facebook] FB.IsInitialized!!");
               }
               else {
                  Debug.Log("[Platform]", "Failed to Initialize the Facebook SKD");
               }

               if (null != onInitCompleteCallback) {
                  onInitCompleteCallback(FB.IsInitialized);
               }
            }
         );
      }
      else {
         if (onInitCompleteCallback != null) {
            onInitCompleteCallback(FB.IsInitialized);
         }
      }
   }

   public override void Login4Platform(Action<bool> loginCallback) {
      Debug.Log("[Platform]", "[Facebook] try to login!!");

      // Login is chained inside the init callback because FB.Init completes asynchronously. If
      // init fails, the callback receives false and no login is attempted.
      if (!FB.IsInitialized) {
         FB.Init(
            () => {
               Debug.Log("[Platform]", "[Facebook] try to FB.Init!!");

               if (FB.IsInitialized) {
                  Debug.Log("[Platform]", "[Facebook] FB.IsInitialized!!");
                  _Login4Platform(loginCallback);
               }
               else {
                  Debug.Log("[Platform]", "Failed to Initialize the Facebook SKD");

                  if (null != loginCallback) {
                     loginCallback(false);
                  }
               }
            }
         );
      }
      else {
         _Login4Platform(loginCallback);
      }
   }

   protected void _Login4Platform(Action<bool> loginCallback) {
      Debug.Log("[Platform]", string.Format("[Facebook] FB._Login4Platform {0}", FB.IsLoggedIn.ToString()));

      // With a live session the permission dialog is skipped and the existing token is reused.
      if (!FB.IsLoggedIn) {
         FB.LogInWithReadPermissions(
            new List<string>() {
               "public_profile",
               "email",
               "user_friends"
            },
            (result) => {
               var success = false;

               // Three outcomes: an SDK error, no session after the dialog (treated as the user
               // backing out), or a session whose current token is stored as _token.
               if (null != result.Error) {
                  Debug.Log("[Platform]", string.Format("[Facebook] login error : {0}", result.Error));
                  success = false;
               }
               else if (!FB.IsLoggedIn) {
                  Debug.Log("[Platform]", "[Facebook] login canceled by user");
                  success = false;
               }
               else {
                  _token = AccessToken.CurrentAccessToken;
                  platform_id = _token.UserId;
                  success = true;

                  Debug.Log("[Platform]", "[Facebook] successfully login!!");
               }

               if (null != loginCallback) {
                  Debug.Log("[Platform]", string.Format("[Facebook] loginCallback : {0}", success.ToString()));
                  loginCallback(success);
               }
            }
         );
      }
      else {
         if (FB.IsLoggedIn) {
            _token = AccessToken.CurrentAccessToken;
            platform_id = _token.UserId;
            Debug.Log("[Platform]", "[Facebook] successfully login!!");

            if (null != loginCallback) {
               Debug.Log("[Platform]", string.Format("[Facebook] loginCallback : true"));
               loginCallback(true);
            }
         }
      }
   }

   public override void LogoutPlatform() {
      if (FB.IsLoggedIn) {
         FB.LogOut();
      }
   }

   protected override IEnumerator _Login4WAS(WAS_LOGIN login, Action success, Action<MasterData.WASObject_Error> failed) {
      Debug.Log("[Platform]", " [Facebook]_Login4WAS");
      // Both the id and the token string come from _token rather than platform_id, so a Facebook
      // sign-in must have succeeded before this runs.
      login.reqData.platform_id = _token.UserId;
      Debug.Log("[Platform]", "[Facebook]GetPhoneData : " + PlatformManager.Instance.nativeManager.userPhoneData);
      login.reqData.auth_code = _token.TokenString;
      yield return StartCoroutine(base._Login4WAS(login, success, failed));
   }

   public override void CreateAccountAuto(System.Action _onSuccess, System.Action _onFailed) {
      Debug.Log("[Platform]", " [GPGS]_Login4WAS");
      StartCoroutine(_CreateAccountAuto(new WAS_CREATE_ACCOUNT_AUTO(), _onSuccess, _onFailed));
   }

   protected override IEnumerator _CreateAccountAuto(WAS_CREATE_ACCOUNT_AUTO createAccount, Action _onSuccess, Action _onFailed) {
      // Uses the id captured at sign-in, which equals _token.UserId from that same login.
      createAccount.reqData.platform_id = this.platform_id;
      yield return StartCoroutine(base._CreateAccountAuto(createAccount, _onSuccess, _onFailed));
   }

   /// <summary>
   /// The callback only learns whether the Graph request to /me/friends failed; the response body
   /// is not passed on. When there is no session, the callback is not invoked at all.
   /// </summary>
   public void GetFriends(Action<bool> friendsCallback) {
      if (FB.IsLoggedIn) {
         FB.API("/me/friends?fields=id,name,picture", HttpMethod.GET, (result) => {
            if (null != result.Error) {
               friendsCallback(false);
            }
            else {
               friendsCallback(true);
            }
         });
      }
   }

   public void ParsingFriend(string friendData) {

   }
}
