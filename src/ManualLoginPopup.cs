/*
 * Offers the login buttons suited to the device and runs the chosen platform's login. On opening,
 * the Facebook button is shown and the platform button selector picks entry 0 on Android, 1 on iOS
 * (where the guest button also appears) and 2 elsewhere. Each Login method asks the platform
 * manager for a platform of its type, keeps it as selectedPlatform and starts its login with one
 * shared callback. That callback routes the boolean result to the success or failure action set by
 * the caller, then closes the popup either way.
 */
using System;
using UnityEngine;

public class ManualLoginPopup : PopupBase
{
    public ObjectSelector platformLoginButtons;

    public GameObject faceBookLoginButton;

    public GameObject guestLoginButton;


    /// <summary>
    /// Latest platform created by a Login method, exposed through selectedPlatform; it is replaced
    /// on every attempt, including one that later fails.
    /// </summary>
    private BasePlatform _platform;

    private bool registCallback = false;

    /// <summary>
    /// Set by the opener before a login starts; the matching action runs once per result, just
    /// before Close.
    /// </summary>
    public System.Action successLoginCallback;
    public System.Action failedLoginCallback;

    /// <summary>
    /// Set when a login starts and cleared when its result arrives; if CreatePlatform returns null,
    /// no result comes and it stays set.
    /// </summary>
    private bool _DoingLogin;

    public BasePlatform selectedPlatform
    {
        get
        {
            return _platform;
        }
    }

    public override void OnOpenEnter(object data, Action callback)
    {
        base.OnOpenEnter(data, callback);
        _SelectBtns();
    }

    private void _Init()
    {
        if (this.faceBookLoginButton != null)
        {
            this.faceBookLoginButton.SetActive(false);
        }

        if (this.guestLoginButton != null)
        {
            this.guestLoginButton.SetActive(false);
        }
    }


    private void _SelectBtns()
    {
        if (this.faceBookLoginButton != null)
        {
            this.faceBookLoginButton.SetActive(true);
        }

        if (Singleton.Singleton<NativeManager>.Instance.OS_Type == WAS_OS_TYPE.AOS)
        {
            if (this.platformLoginButtons != null) this.platformLoginButtons.Select(0);
        }
        else if (Singleton.Singleton<NativeManager>.Instance.OS_Type == WAS_OS_TYPE.IOS)
        {
            if (this.platformLoginButtons != null) this.platformLoginButtons.Select(1);
            // Only the iOS branch shows the guest button.
            if (this.guestLoginButton != null) this.guestLoginButton.gameObject.SetActive(true);
        }
        else
        {
            if (this.platformLoginButtons != null) this.platformLoginButtons.Select(2);
        }
    }

    public void LoginGoogle()
    {
        _DoingLogin = true;

        _platform = Singleton.Singleton<PlatformManager>.Instance.CreatePlatform(WAS_PLATFORM_TYPE.PLATFORM_GOOGLE);

        // With a null platform nothing is started and neither callback runs.
        if (_platform != null)
        {
            MafiaDebug.Debug.Log("[Platform]", " PLATFORM_GOOGLE Login4Platform called!");
            _platform.Login4Platform(_OnLoginCallback);
        }
    }

    public void LoginGameCenter()
    {
        _DoingLogin = true;
        _platform = Singleton.Singleton<PlatformManager>.Instance.CreatePlatform(WAS_PLATFORM_TYPE.PLATFORM_GAMECENTER);

        if (_platform != null)
        {
            _platform.Login4Platform(_OnLoginCallback);
        }
    }

    public void LoginGuest()
    {
        _DoingLogin = true;
        _platform = Singleton.Singleton<PlatformManager>.Instance.CreatePlatform(WAS_PLATFORM_TYPE.PLATFORM_GUEST);

        if (_platform != null)
        {
            _platform.Login4Platform(_OnLoginCallback);
        }
    }

    public void LoginEditor()
    {
        _DoingLogin = true;
        _platform = Singleton.Singleton<PlatformManager>.Instance.CreatePlatform(WAS_PLATFORM_TYPE.PLATFORM_TEST);

        if (_platform != null)
        {
            _platform.Login4Platform(_OnLoginCallback);
        }
    }

    public void LoginFacebook()
    {
        _DoingLogin = true;

        _platform = Singleton.Singleton<PlatformManager>.Instance.CreatePlatform(WAS_PLATFORM_TYPE.PLATFORM_FACEBOOK);

        if (_platform != null)
        {
            _platform.Login4Platform(_OnLoginCallback);
        }
    }

    /// <summary>
    /// Shared by all Login methods: true leads to _OnSuccessLogin, false to _OnFailedLogin.
    /// </summary>
    private void _OnLoginCallback(bool ret)
    {
        MafiaDebug.Debug.Log("[Platform]", "ManualLoginPopup _OnLoginCallback!");
        if (ret)
        {
            _OnSuccessLogin();
        }
        else
        {
            _OnFailedLogin();
        }
    }

    private void _OnSuccessLogin()
    {
        _DoingLogin = false;
        if (successLoginCallback != null)
        {
            // The caller's action runs before Close, so it sees the popup still open.
            successLoginCallback();
        }
        Close();
        MafiaDebug.Debug.Log("[Platform]", "ManualLoginPopup _OnSuccessLogin!");
    }

    private void _OnFailedLogin()
    {
        _DoingLogin = false;
        if (failedLoginCallback != null)
        {
            failedLoginCallback();
        }
        Close();
        MafiaDebug.Debug.Log("[Platform]", "ManualLoginPopup _OnFailedLogin!");
    }
}
