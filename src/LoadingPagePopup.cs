/*
 * Full-screen loading page shown during scene changes. On open it loads the background image,
 * scene name and a tip prefab from loading-page master data, and switches the UI camera to clear
 * with the skybox. Each frame it derives progress from the scene manager's counters, holding
 * battle loads at 99% until the battle is initialized. When opening ends, other popups are closed
 * unless a tutorial is playing, and unused assets are unloaded. On close, the camera returns to
 * depth clearing and texture-type assets are released.
 */
using System;
using UnityEngine;
using Singleton;

public class LoadingPagePopup : PopupBase
{
	public UITexture loadingImage;
	public UIProgressBar loadingProgress;
	public UILabel labelProgress;
	public UILabel labelSceneName;

	public Transform pivotTip;

    public LoadingPlayerUI loadingPlayerUI;

    System.Action	delayCallback;

	public float LoadingProgressValue
	{
		get { return loadingProgress.value; }
	}

	public override void	OnOpenEnter(object data, System.Action callback)
	{
		// A direct cast, so the data must be a LoadingPagePopupData.
		LoadingPagePopupData	loadingData = (LoadingPagePopupData)data;

		delayCallback	= callback;

		LoadImage(loadingData.imageName);

        Singleton<CEO>.Instance.popupManager.uiRenderCamera.clearFlags = CameraClearFlags.Skybox;

		// Only the callback is forwarded; the base receives null data.
		base.OnOpenEnter(null, delayCallback);
	}

	public override void OnOpenEnd()
	{
		base.OnOpenEnd();

        if (!Singleton<TutorialManager>.Instance.isPlaying)
            PopupManager.CloseAll("LoadingPagePopup");

		// Runs after CloseAll so that unloading unused assets can reclaim what the closed popups
		// held.
		PopupManager.ClearPopupInstance();
		Resources.UnloadUnusedAssets();
	}

    public override void OnCloseEnter()
    {
        Singleton<CEO>.Instance.popupManager.uiRenderCamera.clearFlags = CameraClearFlags.Depth;

        base.OnCloseEnter();
    }

    public override void OnCloseEnd()
    {
        base.OnCloseEnd();

        _Clear();
    }

	void _Clear()
	{
		Singleton<AssetPool>.Instance.ClearLoadedAssetByType(LoadedAssetType.Texture);
	}

    GameObject _loadedTip;

	void LoadImage(string imageName)
	{
		MasterData.MasterLoadingPage masterData = MasterTable.Instance.GetMasterLoadingPage(imageName);

        if (masterData == null)
        {
            MafiaDebug.Debug.LogErrorFormat("Invalid Loading Data : {0}", imageName);
            return;
        }

		loadingImage.mainTexture = masterData.GetLoadingImage();
		labelSceneName.text = masterData.GetLoadingSceneName();

        if (_loadedTip != null)
            DestroyImmediate(_loadedTip);


        MasterData.MasterLoadingPageTip masterTipData = masterData.GetLoadingTipPrefab();
        if (masterTipData == null)
        {
            MafiaDebug.Debug.LogErrorFormat("Invalid Loading Tip : {0}", imageName);
            return;
        }

        // Loaded under the Texture asset type, the same type _Clear passes to the asset pool on
        // close.
        var tipPrefab = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>(masterTipData.AssetBundleName, masterTipData.Prefab_Tip, LoadedAssetType.Texture);
        _loadedTip = PluginUtil.Instantiate(tipPrefab, pivotTip);

        UIPanel panel = _loadedTip.GetComponentInChildren<UIPanel>(true);
        if (panel != null)
        {
            // Layers the tip's panel over this popup's panel.
            panel.SetLayerOver(this.panel);
        }

		// Progress reset
		loadingProgress.value = 0.0f;
		labelProgress.text = "0%";

        if (Singleton<NetworkRsvDataHolder>.Instance.loading_playerInfo != null)
        {
            loadingPlayerUI.gameObject.SetActive(true);
            loadingPlayerUI.UpdateUI(Singleton<NetworkRsvDataHolder>.Instance.loading_playerInfo);
        }
        else
        {
            loadingPlayerUI.gameObject.SetActive(false);
        }

    }

	void Update()
	{
		// Each scene's share of the bar is 1/total, or 0 when the total is 0, which avoids
		// dividing by zero.
		float singleVal = Singleton<mfSceneManager>.Instance.LoadingSceneTotalCount == 0 ? 0.0f : 1.0f / Singleton<mfSceneManager>.Instance.LoadingSceneTotalCount;

		// Completed scenes plus the current scene's partial progress; for example, 4 scenes with 2
		// done and the current one at 0.5 give 0.25*0.5 + 0.25*2 = 0.625.
		float val = (singleVal * Singleton<mfSceneManager>.Instance.LoadingSceneProgress) + singleVal * Singleton<mfSceneManager>.Instance.LoadingSceneCurrentCount;

		// Battle loads stop at 0.99 until the battle is initialized, so the bar never reads full
		// early.
		if (Singleton<mfSceneManager>.Instance.nextZone == GAME_ZONE_TYPE.Battle &&
            (!Singleton<mfSceneManager>.Instance.battleInitialized && val > 0.99f))
		{
            val = .99f;
		}

		loadingProgress.value = val;
        // "P0" formats the bar value as a whole percentage.
        labelProgress.text = loadingProgress.value.ToString( "P0" );
    }
}

#region Data

public class LoadingPagePopupData
{
	public string	imageName;

	public LoadingPagePopupData(string imageName)
	{
		this.imageName	= imageName;
	}
}

#endregion
