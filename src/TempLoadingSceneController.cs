/*
 * Runs in the interim loading scene. It fades out the music, clears hidden popups and scene-loaded
 * assets, then loads the scene named in sceneChangeData and switches to the pending zone. When the
 * loading popup is requested, the scene load waits for the popup to finish opening and the zone
 * change waits for it to close. Otherwise both run at once, scene first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = MafiaDebug.Debug;

public class TempLoadingSceneController : MonoBehaviour
{
    void Start()
    {
        Debug.Log("[MatchingServer]", "TempLoadingSceneController Start");
        SoundManager.Instance.BGM.FadeOutBGM();

        CEO.Instance.popupManager.ClearHideList();

        _UnloadBundle();
        _ShowLoadingPopup();
    }

    void _UnloadBundle()
    {
        AssetPool.Instance.ClearSceneLoadedAsset();
    }

    void _ShowLoadingPopup()
    {
        Debug.Log("[MatchingServer]", "TempLoadingSceneController _ShowLoadingPopup");
        if (mfSceneManager.Instance.sceneChangeData.showLoadingPopup)
        {
            // When the loading popup is already open, both steps are attached to its existing open
            // and close callbacks instead of opening a second popup.
            if (CEO.Instance.IsOpenedPopup(typeof(LoadingPagePopup).ToString()))
            {
                PopupManager.GetPopupBase(typeof(LoadingPagePopup).ToString(), (popupbase) =>
                {
                    popupbase.popupBaseData.callbackCloseEnd += _ChangeZone;
                    popupbase.popupBaseData.callbackOpenEnd += _ChangeScene;
                });
            }
            else
            {
                LoadingPagePopupData data = null;

                data = new LoadingPagePopupData(mfSceneManager.Instance.sceneChangeData.loadSceneName);

                // 로비 진입시 StoryPreLoadingPopup 열려있으면 닫아줌.
                PopupManager.Close<StoryPreLoadingPopup>();
                PopupManager.Open<LoadingPagePopup>(data, _ChangeScene, _ChangeZone, false);
            }
        }
        else
        {
            _ChangeScene(null);
            _ChangeZone(null);
        }
    }

    void _ChangeScene(PopupBase popup)
    {
        Debug.Log("[MatchingServer]", "TempLoadingSceneController _ChangeScene");
        // Turns off the loading scene's camera before the target scene's bundle is loaded.
        mfSceneManager.Instance.EnableLoadingSceneCamera(false);
        mfSceneManager.Instance.LoadSceneAssetBundle(mfSceneManager.Instance.sceneChangeData.loadSceneName);
    }

    void _ChangeZone(PopupBase popup)
    {                     
		Debug.Log("[MatchingServer]", "TempLoadingSceneController _ChangeZone");
        // None means no zone change is waiting.
        if (mfSceneManager.Instance.nextZone != GAME_ZONE_TYPE.None)
        {
            mfSceneManager.Instance.ChangeGameZone(mfSceneManager.Instance.nextZone);
        }
    }
}
