/*
 * Spawns the chosen event prefab as a child of this object and destroys the instance it spawned
 * before, so only the newest load stays tracked in _loadedObject.
 */
using UnityEngine;
using MafiaDebug;

namespace MafiaEvent
{
	public class MafiaEventLoader_Prefab : MafiaEventLoaderBase
	{
		private GameObject	_loadedObject;

		//---------------------------------------------------

		private void _ClearLoadedObject()
		{
			if(_loadedObject != null)
			{
				Destroy(_loadedObject);
			}
		}

		protected override void OnDefault()
		{
			// With no default bundle name, the base OnDefault loads nothing, so the earlier
			// spawned instance is removed here instead of staying in place.
			if(string.IsNullOrEmpty(defaultPrefab.assetBundleName))
			{
				_ClearLoadedObject();
			}

			base.OnDefault();
		}

		

		protected override void OnLoad(string assetBundle, string prefab)
		{
			_ClearLoadedObject();

			GameObject	loadedObject = 
				ResourceManager.Instance.LoadAsset<GameObject>(	assetBundle,
																prefab,
																LoadedAssetType.AGIT);
			if(loadedObject == null)
				return;

			_loadedObject = PluginUtil.Instantiate(loadedObject, transform);
		}
	}
}
