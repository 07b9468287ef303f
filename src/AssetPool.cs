using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps every asset ResourceManager has loaded, by key and group, and loads the assets a scene
/// asks for before it starts (the prepare list).
/// </summary>
public class AssetPool : Singleton.Singleton<AssetPool>
{
	public delegate void PrepareListHandler(ref List<PrepareAsset> prepareList);

	/// <summary>
	/// Each handler adds the assets the next scene needs.
	/// </summary>
	public event PrepareListHandler GetPrepareList;

	class LoadedAsset
	{
		public Object asset;
		public LoadedAssetType assetType;
	}

	Dictionary<LoadedAssetKey, LoadedAsset> _loadedAssets = new Dictionary<LoadedAssetKey, LoadedAsset>();
	List<PrepareAsset> _prepareList = new List<PrepareAsset>();

	/// <summary>
	/// Assets still to load, counted by CheckPrepare.
	/// </summary>
	public int PrepareCount
	{
		get { return _prepareList.Count; }
	}

	/// <summary>
	/// The cached asset, or null when it isn't loaded or is not a T.
	/// </summary>
	public T GetLoadedAsset<T>(LoadedAssetKey key) where T : Object
	{
		LoadedAsset loaded;
		if (_loadedAssets.TryGetValue(key, out loaded) && loaded.asset != null)
		{
			return loaded.asset as T;
		}
		return null;
	}

	public void AddLoadedAsset(LoadedAssetKey key, Object asset, LoadedAssetType assetType)
	{
		LoadedAsset loaded;
		if (_loadedAssets.TryGetValue(key, out loaded))
		{
			loaded.asset = asset;
			return;
		}
		_loadedAssets.Add(key, new LoadedAsset { asset = asset, assetType = assetType });
	}

	public void RemoveLoadedAsset(LoadedAssetKey key)
	{
		_loadedAssets.Remove(key);
	}

	/// <summary>
	/// Gathers the prepare list from the handlers. An asset already loaded is only moved to the
	/// group asked for; the rest, once each, is left for Prepare.
	/// </summary>
	public IEnumerator CheckPrepare()
	{
		_prepareList.Clear();
		Singleton.Singleton<ResourceManager>.Instance.currentPrepareCount = 0;

		List<PrepareAsset> requested = new List<PrepareAsset>();
		if (GetPrepareList != null)
		{
			GetPrepareList(ref requested);
		}

		HashSet<LoadedAssetKey> listed = new HashSet<LoadedAssetKey>();
		for (int i = 0; i < requested.Count; ++i)
		{
			PrepareAsset prepare = requested[i];
			if (prepare == null || string.IsNullOrEmpty(prepare.key.assetName) || !listed.Add(prepare.key))
			{
				continue;
			}

			LoadedAsset loaded;
			if (_loadedAssets.TryGetValue(prepare.key, out loaded) && loaded.asset != null)
			{
				loaded.assetType = prepare.assetType;
				continue;
			}
			_prepareList.Add(prepare);
		}
		MafiaDebug.Debug.Log("[AssetBundle]", string.Format("AssetPool CheckPrepare {0} of {1}", _prepareList.Count, requested.Count));
		yield return null;
	}

	/// <summary>
	/// Loads the prepare list, one asset a frame; ResourceManager.currentPrepareCount counts them.
	/// </summary>
	public IEnumerator Prepare()
	{
		ResourceManager resourceManager = Singleton.Singleton<ResourceManager>.Instance;
		for (int i = 0; i < _prepareList.Count; ++i)
		{
			PrepareAsset prepare = _prepareList[i];
			resourceManager.LoadAsset<Object>(prepare.key.assetBundleName, prepare.key.assetName, prepare.assetType);
			++resourceManager.currentPrepareCount;
			yield return null;
		}
		_prepareList.Clear();
	}

	/// <summary>
	/// Drops what the last scene loaded; the Maintain group stays.
	/// </summary>
	public void ClearSceneLoadedAsset()
	{
		_RemoveWhere(loaded => loaded.assetType != LoadedAssetType.Maintain);
	}

	public void ClearLoadedAssetByType(LoadedAssetType assetType)
	{
		_RemoveWhere(loaded => loaded.assetType == assetType);
	}

	public void ClearAllLoadedAsset()
	{
		_loadedAssets.Clear();
		_prepareList.Clear();
	}

	void _RemoveWhere(System.Predicate<LoadedAsset> match)
	{
		List<LoadedAssetKey> removed = new List<LoadedAssetKey>();
		foreach (KeyValuePair<LoadedAssetKey, LoadedAsset> pair in _loadedAssets)
		{
			if (match(pair.Value))
			{
				removed.Add(pair.Key);
			}
		}
		for (int i = 0; i < removed.Count; ++i)
		{
			_loadedAssets.Remove(removed[i]);
		}
	}
}
