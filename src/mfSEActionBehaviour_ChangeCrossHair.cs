/*
 * Swaps the owner gun's crosshair prefab while the status effect lasts and puts the saved values
 * back on exit. The change is made only when the check is off or the owning player is the
 * controlled target. The same show flag gates the restore, so exit undoes only what enter changed.
 */
using UnityEngine;
using Singleton;


public class mfSEActionBehaviour_ChangeCrossHair : mfSEActionBehaviourBase {

	//cross hair prefab
	public GameObject crossHairPrefab;
	//backup
	private GameObject _originCrossHairPrefab;
	private string _originCrossHairAssetName;
	private string _originCrossHairPrefabName;
	private GunBase _gun;
	//check
	private bool show;
	public bool checkControlledTarget = true;
	#region Overrides
	// Use this for initialization
	public override void OnEnter () {
		base.OnEnter ();
		
		// Equivalent to "!checkControlledTarget || controlledTarget"; show is reset first so an
		// earlier result is not kept.
		show = false;
		if ((checkControlledTarget && _OwnerSE.OwnerSEHolder.OwnerPlayer.playerInfo.playerData.controlledTarget)
			|| !checkControlledTarget) {
			show = true;
		}
		
		if (show) {
			
			_gun = BattleObject.GetGun (_OwnerSE.OwnerSEHolder.OwnerBattleObject);
			if (_gun != null) {
				//backup
				_originCrossHairAssetName = _gun.gunInfo.stat.crosshair_AssetBundleName;
				_originCrossHairPrefabName = _gun.gunInfo.stat.crosshairPrefab;
				_originCrossHairPrefab = _gun.gunStat.crossHairPrefab;
				
				//change
				_gun.gunStat.crossHairPrefab = crossHairPrefab;
			}
			//if gun active
			if (_gun != null && _gun.gameObject.activeSelf) {
				// On an inactive gun the prefab is still swapped; only the UI refresh is skipped.
				Singleton<GameManager>.Instance.inGameUI.crosshairUI.ShowGunCrosshair (_gun);
			}
		}
	}

	public override void OnExit () {
		base.OnExit ();
		//backto origin
		if (show) {
			if (_gun != null) {
				// All three backed-up values are restored, though enter changed only the prefab.
				_gun.gunStat.crossHairPrefab = _originCrossHairPrefab;
				_gun.gunInfo.stat.crosshair_AssetBundleName = _originCrossHairAssetName;
				_gun.gunInfo.stat.crosshairPrefab = _originCrossHairPrefabName;
			}
			
			if (_gun != null && _gun.gameObject.activeSelf) {
				Singleton<GameManager>.Instance.inGameUI.crosshairUI.ShowGunCrosshair (_gun);
			}
		}
	}
	#endregion Overrides

	#region BehaviourMethod
	#endregion BehaviourMethod
}
