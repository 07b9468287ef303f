/*
 * PrefabTemplate for particle systems. It loads the ui__uieffect asset bundle before
 * instantiating, adds an AttachMaterial component when one is missing, and unloads the bundle on
 * destroy only if it loaded it.
 */
using UnityEngine;

public class PrefabParticleSystem : PrefabTemplate<ParticleSystem>
{
	public bool manualInit;

	/// <summary>
	/// With manualInit set, creation waits until Instance or InitPrefab is called.
	/// </summary>
	void Awake()
	{
		if (!manualInit)
		{
			InitPrefab();
		}
	}

	void OnDestroy()
	{
		UnloadAssetBundle("ui__uieffect");
	}

	public override void InitPrefab()
	{
		if (_loadedPrefab == null)
        {		
			LoadAssetBundle("ui__uieffect");
			_loadedPrefab = PluginUtil.Instantiate(prefab, transform);
			var attachMat = _loadedPrefab.GetComponent<AttachMaterial>();
			if (attachMat == null)
			{
				_loadedPrefab.gameObject.AddComponent<AttachMaterial>();
			}
		}
	}
}
