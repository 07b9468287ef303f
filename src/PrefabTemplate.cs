/*
 * Instantiates a prefab under this object on first use and hands out that single instance through
 * Instance. A null prefab is logged and shown as a warning, and Instance then stays null. Derived
 * classes can load an asset bundle and later unload it only when they were the ones that loaded
 * it.
 */
using UnityEngine;

public class PrefabTemplate<T> : MonoBehaviour where T : Component
{
	public T prefab;

	protected T _loadedPrefab;
	protected bool needBundleUnload;
	
	public T Instance
	{
		get 
		{
			if (_loadedPrefab == null)
			{
				InitPrefab();
			}
			return _loadedPrefab;
		}
		set
		{
			// Setting Instance only replaces the cached reference; the earlier object is not
			// destroyed here.
			_loadedPrefab = value;
		}
	}

	public virtual void InitPrefab()
	{
		if (_loadedPrefab == null)
        {		
			if (prefab == null)
			{
				string errMsg = string.Format("PrefabTemplate prefab is null : {0}", gameObject.name);
				GameDataManager.WriteErrorLog(errMsg); 
				MafiaDebug.Debug.LogError(errMsg);
				SimpleInfoPopup.ShowSimpleInfo(errMsg, SimpleInfoPopupData.SimpleInfoType.Warning);
			}
			else
			{
				_loadedPrefab = PluginUtil.Instantiate(prefab, transform);
			}
        }
    }

	protected void LoadAssetBundle(string bundleName)
    {
		var sri = Singleton.Singleton<ResourceManager>.Instance;
		if(sri.m_LoadedAssetBundles.ContainsKey(bundleName) == false)
		{
			sri.LoadAssetBundleData(bundleName, false);
			// Remembered so UnloadAssetBundle leaves alone bundles that were already loaded.
			needBundleUnload = true;
		}
		else
		{
			needBundleUnload = false;
		}
	}
	
	protected void UnloadAssetBundle(string bundleName)
	{
		if(needBundleUnload)
		{
			Singleton.Singleton<ResourceManager>.Instance.UnloadAssetBundle(bundleName);
		}
	}
}
