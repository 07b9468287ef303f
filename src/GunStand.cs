/*
 * Shows a chosen gun on a stand, through a camera that renders into a pooled render texture shown
 * by a UI texture. SetTargetTexture leases the texture once, and OnDisable returns it. SetGunInfo
 * replaces the displayed gun and places it on the pivot whose GunStandPosition lists its master
 * ID, or on pivotDefaultRoot.
 */
using System;
using UnityEngine;

public class GunStand : MonoBehaviour
{
	public Camera camera;
	public GunStandPosition[] gunPositions;
	public Transform pivotDefaultRoot;
	private RenderTarget _renderTarget;
	private GameObject _loadedGun;

	private void OnDisable()
	{
		RenderTargetPool.RestoreRenderTexture(_renderTarget);
		_renderTarget = null;
		camera.targetTexture = null;
	}

	public void SetTargetTexture(UITexture uiTexture)
	{
		// The texture is leased only once; later calls keep the first texture, even for a
		// different UITexture.
		if (_renderTarget == null)
		{
			_renderTarget = RenderTargetPool.GetRenderTexture();
			camera.targetTexture = _renderTarget.renderTexture;
			uiTexture.mainTexture = _renderTarget.renderTexture;
		}
	}

	public void SetGunInfo(MasterData.WAS_GunInfo gunInfo)
	{
		if (_loadedGun != null)
		{
			// Destroy takes effect at the end of the frame, so the old gun can still exist during
			// this frame.
			UnityEngine.Object.Destroy(_loadedGun);
		}
		Transform transform = _GetGunPivot(gunInfo.gun_master_id);
		if (transform == null)
		{
			transform = pivotDefaultRoot;
		}
		_loadedGun = Singleton.Singleton<ItemManager>.Instance.CreateGun(gunInfo.MasterGun.Prefab_AssetBundleName, gunInfo.MasterGun.Prefab, LoadedAssetType.ASSET_BUNDLE);
		PluginUtil.AttachGameObject(_loadedGun.transform, transform);
		PluginUtil.SetLayerRecursive(_loadedGun, LayerMask.NameToLayer("GunStand"));
	}

	private Transform _GetGunPivot(uint masterGunID)
	{
		// The first position in array order that lists the ID wins; a null result sends the gun to
		// the default pivot.
		for (int i = 0; i < gunPositions.Length; i++)
		{
			for (int j = 0; j < gunPositions[i].gunMasterIDList.Length; j++)
			{
				if (gunPositions[i].gunMasterIDList[j] == masterGunID)
				{
					return gunPositions[i].transform;
				}
			}
		}
		return null;
	}
}
