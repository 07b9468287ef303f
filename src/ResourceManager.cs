using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Loads the game's assets: from the asset bundles downloaded by AssetBundleController when the
/// bundle is on the device, otherwise from the Resources folder by the asset's name. Loaded assets
/// are kept in AssetPool under their LoadedAssetType.
/// </summary>
public class ResourceManager : Singleton.Singleton<ResourceManager>
{
	const string PopupAssetBundleName = "ui__popup";

	/// <summary>
	/// Open asset bundles by name.
	/// </summary>
	[NonSerialized]
	public Dictionary<string, AssetBundle> m_LoadedAssetBundles = new Dictionary<string, AssetBundle>();

	/// <summary>
	/// Scene bundles only hold scenes, so assets are never looked up in them.
	/// </summary>
	HashSet<string> _sceneAssetBundles = new HashSet<string>();

	/// <summary>
	/// Assets of the prepare list loaded so far; AssetPool.CheckPrepare resets it.
	/// </summary>
	[NonSerialized]
	public int currentPrepareCount;

	public T Load<T>(string path) where T : Object
	{
		return Resources.Load<T>(path);
	}

	public T LoadAsset<T>(string assetBundleName, string assetName, LoadedAssetType assetType = LoadedAssetType._Undefined) where T : Object
	{
		if (string.IsNullOrEmpty(assetName))
		{
			return null;
		}

		LoadedAssetKey key = new LoadedAssetKey(assetBundleName, assetName);
		T asset = Singleton.Singleton<AssetPool>.Instance.GetLoadedAsset<T>(key);
		if (asset != null)
		{
			return asset;
		}

		if (assetType != LoadedAssetType.FROM_RESOURCE_FOLDER_ONLY)
		{
			asset = _LoadFromAssetBundle<T>(assetBundleName, assetName);
		}
		if (asset == null)
		{
			asset = Resources.Load<T>(assetName);
		}

		if (asset != null)
		{
			Singleton.Singleton<AssetPool>.Instance.AddLoadedAsset(key, asset, assetType);
		}
		return asset;
	}

	/// <summary>
	/// Looks in the bundle of the player's language first ("{bundle}__{language}"), then in the
	/// bundle itself.
	/// </summary>
	public T LoadAssetFromLocalizationAssetBundle<T>(string assetBundleName, string assetName, LoadedAssetType assetType = LoadedAssetType.Localization) where T : Object
	{
		if (string.IsNullOrEmpty(assetName))
		{
			return null;
		}

		string language = MAFIA.mfLocaleInfo.GetLanguageString(Singleton.Singleton<CEO>.Instance.language);
		string localAssetBundleName = string.Format("{0}__{1}", assetBundleName, language);

		LoadedAssetKey key = new LoadedAssetKey(localAssetBundleName, assetName);
		T asset = Singleton.Singleton<AssetPool>.Instance.GetLoadedAsset<T>(key);
		if (asset == null)
		{
			asset = _LoadFromAssetBundle<T>(localAssetBundleName, assetName);
			if (asset != null)
			{
				Singleton.Singleton<AssetPool>.Instance.AddLoadedAsset(key, asset, assetType);
			}
		}
		if (asset == null)
		{
			asset = LoadAsset<T>(assetBundleName, assetName, assetType);
		}
		return asset;
	}

	public GameObject LoadPopup(string popupID, LoadedAssetType assetType = LoadedAssetType.UIPrefab)
	{
		return LoadAsset<GameObject>(PopupAssetBundleName, popupID, assetType);
	}

	/// <summary>
	/// The "no image" texture shown where an icon is missing.
	/// </summary>
	public Texture GetDefaultTexture()
	{
		return Resources.Load<Texture>(Path.ChangeExtension(MAFIA.PathGetter.noImage, null));
	}

	/// <summary>
	/// Opens a downloaded bundle once; null when it is not on the device.
	/// </summary>
	public AssetBundle LoadAssetBundleData(string assetBundleName, bool isScene)
	{
		if (string.IsNullOrEmpty(assetBundleName))
		{
			return null;
		}

		AssetBundle bundle;
		if (m_LoadedAssetBundles.TryGetValue(assetBundleName, out bundle) && bundle != null)
		{
			return bundle;
		}

		string path = AssetBundleDownloader.GetLocalPath(assetBundleName);
		if (!File.Exists(path))
		{
			return null;
		}

		bundle = AssetBundle.LoadFromFile(path);
		if (bundle == null)
		{
			MafiaDebug.Debug.LogError(string.Format("LoadAssetBundleData failed : {0}", path));
			return null;
		}

		m_LoadedAssetBundles[assetBundleName] = bundle;
		if (isScene)
		{
			_sceneAssetBundles.Add(assetBundleName);
		}
		MafiaDebug.Debug.Log("[AssetBundle]", string.Format("LoadAssetBundleData {0}", assetBundleName));
		return bundle;
	}

	public void UnloadAssetBundle(string assetBundleName)
	{
		AssetBundle bundle;
		if (assetBundleName == null || !m_LoadedAssetBundles.TryGetValue(assetBundleName, out bundle))
		{
			return;
		}

		if (bundle != null)
		{
			bundle.Unload(false);
		}
		m_LoadedAssetBundles.Remove(assetBundleName);
		_sceneAssetBundles.Remove(assetBundleName);
		MafiaDebug.Debug.Log("[AssetBundle]", string.Format("UnloadAssetBundle {0}", assetBundleName));
	}

	public void UnloadAssetBundleAll()
	{
		foreach (AssetBundle bundle in m_LoadedAssetBundles.Values)
		{
			if (bundle != null)
			{
				bundle.Unload(false);
			}
		}
		m_LoadedAssetBundles.Clear();
		_sceneAssetBundles.Clear();
	}

	/// <summary>
	/// Forgets one loaded asset, so the next load reads it again.
	/// </summary>
	public void UnloadAsset(string assetBundleName, string assetName)
	{
		Singleton.Singleton<AssetPool>.Instance.RemoveLoadedAsset(new LoadedAssetKey(assetBundleName, assetName));
	}

	T _LoadFromAssetBundle<T>(string assetBundleName, string assetName) where T : Object
	{
		if (string.IsNullOrEmpty(assetBundleName) || _sceneAssetBundles.Contains(assetBundleName))
		{
			return null;
		}

		AssetBundle bundle = LoadAssetBundleData(assetBundleName, false);
		if (bundle == null)
		{
			return null;
		}
		return bundle.LoadAsset(assetName, typeof(T)) as T;
	}
}
