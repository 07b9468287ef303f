using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The asset bundle update of the login preparation: reads the CDN's bundle list, lets the player
/// confirm the download in DownloadPopup, downloads, and waits for the touch that closes the popup.
/// </summary>
public class AssetBundleController : Singleton.Singleton<AssetBundleController>
{
	[NonSerialized]
	public AssetBundleControllerState state = AssetBundleControllerState.None;

	/// <summary>
	/// Set while DownloadPopup waits for the player to confirm the download.
	/// </summary>
	[NonSerialized]
	public bool waitAssetBundleDownload;

	/// <summary>
	/// Set after the download until the player touches DownloadPopup away.
	/// </summary>
	[NonSerialized]
	public bool waitDownloadSkip;

	[NonSerialized]
	public long totalAssetDownloadSize;

	[NonSerialized]
	public AssetBundleDownloader assetBundleDownloader = new AssetBundleDownloader();

	public string CurDownloadBundleName
	{
		get { return assetBundleDownloader.currentBundleName; }
	}

	public long CurDownloadBundleSize
	{
		get { return assetBundleDownloader.currentBundleSize; }
	}

	public float CurDownloadProgress
	{
		get { return assetBundleDownloader.CurrentProgress; }
	}

	public long AcumDownloadBundleSize
	{
		get { return assetBundleDownloader.accumulatedSize; }
	}

	public void SetBaseURL(string url)
	{
		assetBundleDownloader.baseURL = url ?? string.Empty;
	}

	/// <summary>
	/// Ends when every bundle is up to date. A failed check or download asks for a restart and
	/// does not end.
	/// </summary>
	public IEnumerator CheckAssetBundleUpdate()
	{
		SetBaseURL(Singleton.Singleton<CDNManager>.Instance.GetAssetBudleDownloadURL());
		totalAssetDownloadSize = 0;

		state = AssetBundleControllerState.LoadMasterData;
		yield return StartCoroutine(assetBundleDownloader.LoadVersionInfoData());
		if (assetBundleDownloader.error != null)
		{
			yield return StartCoroutine(_Fail());
		}

		if (assetBundleDownloader.downloadList.Count > 0)
		{
			for (int i = 0; i < assetBundleDownloader.downloadList.Count; ++i)
			{
				totalAssetDownloadSize += assetBundleDownloader.downloadList[i].size;
			}

			waitAssetBundleDownload = true;
			state = AssetBundleControllerState.DownloadPackage;
			while (waitAssetBundleDownload)
			{
				yield return null;
			}

			yield return StartCoroutine(assetBundleDownloader.DownloadAssetBundles());
			if (assetBundleDownloader.error != null)
			{
				yield return StartCoroutine(_Fail());
			}

			waitDownloadSkip = true;
			state = AssetBundleControllerState.DONE;
			while (waitDownloadSkip)
			{
				yield return null;
			}
		}

		state = AssetBundleControllerState.DONE;
	}

	IEnumerator _Fail()
	{
		MafiaDebug.Debug.LogError(string.Format("AssetBundle update failed : {0}", assetBundleDownloader.error));
		Singleton.Singleton<CEO>.Instance.ShowCannotConnectServer();
		while (true)
		{
			yield return null;
		}
	}
}
