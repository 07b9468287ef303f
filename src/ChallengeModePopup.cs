/*
 * Hosts the playable view for one challenge. On open it builds or reuses a ChallengeUIController
 * from the challenge's mode prefab, initializes it with the challenge id, disables the agit camera
 * and turns off scene fog. Once opening ends, a coroutine waits one frame, then hides the loading
 * object and closes the fade popup. Closing restores the saved fog setting, re-enables the camera
 * and destroys the controller. The back button returns to the challenge list zone.
 */
using System.Collections;
using UnityEngine;
using MAFIA;

public class ChallengeModePopup : PopupBase
{
    private ChallengeUIController _challengeModeUI;
    private Coroutine _closeLoadingPage;

    private bool _preFog = false;

    #region BaseMethods

    public override void OnOpenEnter(object data, System.Action callback)
    {
        RadioStation.OnPopupBack.Add(new BackButtonData(popupBaseData.id, _OnBackButton));
        _InitChallengeMode((uint)data);
        Singleton<MafiaCameraManager>.Instance.CameraEnable("AgitCamera", false);        
        // The previous fog setting is saved before fog is turned off, so OnCloseEnter can restore
        // it.
        _preFog = RenderSettings.fog;
        RenderSettings.fog = false;
        base.OnOpenEnter(data, callback);
    }

    public override void OnOpenEnd()
    {
        // Stops a pending coroutine so repeated opens leave only one running.
        if (null != _closeLoadingPage)
            StopCoroutine(_closeLoadingPage);
        _closeLoadingPage = StartCoroutine(_DisableLoadingObject());
    }

    public override void OnCloseEnter()
    {
        RenderSettings.fog = _preFog;
    }

    public override void OnCloseEnd()
    {
        Singleton<MafiaCameraManager>.Instance.CameraEnable("AgitCamera", true);        

        if( null != _challengeModeUI)
        {
            // Unity treats a destroyed object as null, so the next open builds a fresh controller.
            Destroy(_challengeModeUI.gameObject);
        }
    }

    IEnumerator _DisableLoadingObject()
    {
        // Waits one frame before hiding the loading object and closing the fade.
        yield return null;
        Singleton<mfSceneManager>.Instance.EnableLoadingObject(false);
        PopupManager.Close<FadeInOutPopup>();
    }
    #endregion

    #region Events

    private void _OnBackButton()
    {
        Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.ChallengeModeList);
    }

    #endregion

    #region Methods

    private void _InitChallengeMode( uint challengeID)
    {
        // An existing controller is reused, and only Init below receives the new challenge id.
        if( null == _challengeModeUI)
        {
            MasterData.WASObject_ChellengeInfo challengeInfo = Singleton<LocalUserData>.Instance.GetChallengeInfo(challengeID);
            ChallengeUIController prefabChallengeUI = null;
            // Event and normal challenges differ only in which master table supplies the bundle
            // name and the mode prefab.
            if (true == challengeInfo.IsEvent)
            {
                MasterData.MasterChallengeEvent challengeMaster = MasterTable.Instance.GetMasterChallengeEvent(challengeInfo.challenge_master_id);
                GameObject challengePrefab = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>(challengeMaster.Prefab_AssetBundleName, challengeMaster.ModePrefab, LoadedAssetType.AccessFileSystem);
                prefabChallengeUI = challengePrefab.GetComponent<ChallengeUIController>();
            }
            else
            {
                MasterData.MasterChallengeNormal challengeMaster = MasterTable.Instance.GetMasterChallengeNormal(challengeInfo.challenge_master_id);
                GameObject challengePrefab = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>(challengeMaster.Prefab_AssetBundleName, challengeMaster.ModePrefab, LoadedAssetType.AccessFileSystem);
                prefabChallengeUI = challengePrefab.GetComponent<ChallengeUIController>();
            }

            if ( null != prefabChallengeUI)
            {
                _challengeModeUI = Instantiate(prefabChallengeUI) as ChallengeUIController;
                _challengeModeUI.transform.parent = transform;
                _challengeModeUI.transform.InitLocalTransform();
            }
        }

        // Init runs on every open, whether the controller is new or reused.
        _challengeModeUI.Init(challengeID);
    }
    

    #endregion

}
