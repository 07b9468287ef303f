/*
 * Drives the lobby's main menu popup. On opening it hides the loading screen one frame later,
 * slides the menu bar up into place, and shows the ad button only while a TV ad reward is
 * available. It refreshes that button whenever the advertisement event fires, until the popup
 * finishes closing. Its public Open and On methods are button handlers that switch the scene
 * manager to another game zone, open another popup, or, for the family battle, change the whole
 * scene. The ad handler instead shows how long remains until the next UTC day when no TV ad is
 * available.
 */
using System;
using System.Collections;
using UnityEngine;


/// <summary>
/// 로비 최초 진입 팝업
/// </summary>
public class LobbyMenuPopup : PopupBase {
    /// <summary>
    /// Handle of the pending loading-screen coroutine, kept so that reopening the popup stops the
    /// earlier one before starting a new one.
    /// </summary>
    private Coroutine _closeLoadingPage;

    /// メニューの外枠
    public GameObject menuBar;

    public GameObject AdBtn;

    public override void OnOpenEnter(object data, System.Action callback) {
        base.OnOpenEnter(data, callback);
        if (_closeLoadingPage != null)
        {
            StopCoroutine(_closeLoadingPage);
        }
        _closeLoadingPage = StartCoroutine(_DisableLoadingObject());

        _AdjustResolution();
        UpdateAdCountLabel();

        // Subscribed here and removed in OnCloseEnd; each open adds one subscription, so the two
        // must stay paired or the label handler would run more than once per event.
        RadioStation.OnAdvertisementUpdated += UpdateAdCountLabel;
    }

    public void UpdateAdCountLabel()
    {
        AdBtn.SetActive(Singleton.Singleton<ADManager>.Instance.CheckAdvertisement(AdRewardType.TV));
    }

    public override void OnOpenEnd() {
        RenderSettings.fog = true;
    }

    /// <summary>
    /// 解像度によってメニューの位置を調整する
    /// </summary>
    private void _AdjustResolution() {
        float startY = 0;

        Vector3 pos = menuBar.transform.localPosition;
        // The bar is first snapped to 50 units below its resting height so the tween below always
        // starts from the same place.
        pos.y = -50f;
        menuBar.transform.localPosition = pos;

        Hashtable options = new Hashtable();
        options.Add("ease", LeanTweenType.easeInQuart);
        options.Add("useEstimatedTime", true);

        // Cancels any tween still running on the bar, so a quick reopen does not leave two tweens
        // driving its position.
        LeanTween.cancel(menuBar);
        // Moves the bar from -50 up to startY (0) over half a second with a quartic ease-in;
        // useEstimatedTime lets the tween advance on real time rather than scaled game time.
        LeanTween.moveLocalY(menuBar, startY, 0.5f, options);
    }

    private System.Collections.IEnumerator _DisableLoadingObject()
    {
        // Waits one frame before hiding the loading object, so it stays up until the popup has had
        // a frame to appear.
        yield return null;
        mfSceneManager.Instance.EnableLoadingObject(false);
    }

    public override void OnCloseEnd() {
        RadioStation.OnAdvertisementUpdated -= UpdateAdCountLabel;
    }

    /// <summary>
    /// 가리지 열기
    /// </summary>
    public void OpenCar() {
        mfSceneManager.Instance.ChangeGameZone(GAME_ZONE_TYPE.Car);
    }

    /// <summary>
    /// 캐릭터 열기
    /// </summary>
    public void OpenCharacter() {
        mfSceneManager.Instance.ChangeGameZone(GAME_ZONE_TYPE.Character);
    }

    /// <summary>
    /// 테마 변경창을 연다.
    /// </summary>
    public void OpenThemePopup() {
        PopupManager.Open<ThemePopup>();
    }

    /// <summary>
    /// 오픈 총
    /// </summary>
    public void OpenGun() {
        mfSceneManager.Instance.ChangeGameZone(GAME_ZONE_TYPE.Gun);
    }

    /// <summary>
    /// 오픈 상점
    /// </summary>
    public void OpenShop() {
        mfSceneManager.Instance.ChangeGameZone(GAME_ZONE_TYPE.Shop, null, DefsShop.CASH_SHOP_TYPE.UnDefined);
    }

	/// <summary>
	/// 가족을 연다
	/// </summary>
	public void OpenFamily() {
        mfSceneManager.Instance.ChangeGameZone(GAME_ZONE_TYPE.Family);
    }
    /// <summary>
    /// 일정 목록을 연다
    /// </summary>
    public void OpenJobList() {
        mfSceneManager.Instance.ChangeGameZone(GAME_ZONE_TYPE.JobList);
    }

    /// <summary>
    /// 스토리 열기
    /// </summary>
    public void OpenStory() {
        mfSceneManager.Instance.ChangeGameZone(GAME_ZONE_TYPE.Story);
    }

    /// <summary>
    /// 쿠데타 전투 리스트 열기
    /// </summary>
    public void OpenBattleList() {
        
        mfSceneManager.Instance.ChangeGameZone(GAME_ZONE_TYPE.BattleList);
    }

    /// <summary>
    /// 쿠데타 전투 열기
    /// </summary>
    public void OpenBattleReady() {
        mfSceneManager.Instance.ChangeGameZone(GAME_ZONE_TYPE.PVPBattleReady);
    }
    /// <summary>
    /// 메일 팝업 열기
    /// </summary>
    public void OpenMailPopup() {
        PopupManager.Open<MailPopup>();
    }

    public void OpenAddonPopup() {
        mfSceneManager.Instance.ChangeGameZone(GAME_ZONE_TYPE.GunAddOnAndAccessory);
    }
    /// <summary>
    /// 조직원 컬렉션 팝업을 연다.
    /// </summary>
    public void OnMemberCollectionPopup() {
        mfSceneManager.Instance.ChangeGameZone(GAME_ZONE_TYPE.MemberCollection);
    }

    public void OnTalent() {
        PopupManager.Open<TalentPopup>();
    }
    /// <summary>
    /// 每日任務打開
    /// </summary>
    public void OnQuest() {
        PopupManager.Open<QuestPopup>();
    }
    /// <summary>
    /// 廣告打開
    /// </summary>
    public void OnAD() {
        if (!Singleton.Singleton<ADManager>.Instance.CheckAdvertisement(AdRewardType.TV))
        {
            // Takes midnight UTC of today and moves it to the next midnight; at 18:30 UTC the
            // remaining span is 5 h 30 min, which the warning shows as the wait before ads return.
            DateTime todayTime = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day);
            todayTime = todayTime.AddDays(1);
            var remainTimeSpan = todayTime - DateTime.UtcNow;
            SimpleInfoPopup.ShowSimpleInfo(Localization.Format("Advertisement_Tv_Error_Message_No_News", PluginUtil.TimeToString(remainTimeSpan, 2)), SimpleInfoPopupData.SimpleInfoType.Warning);
        }
        else
        { 
            mfSceneManager.Instance.ChangeGameZone(GAME_ZONE_TYPE.AdvertismentReward);
        }
    }

    public void OnFamilyBattle()
    {
        // Unlike the other handlers, this changes the whole scene rather than a zone inside the
        // current one.
        Singleton.Singleton<mfSceneManager>.Instance.ChangeScene(SCENE_TYPE.SCENE_FAMILYBATTLEMAP, null);
    }
}
