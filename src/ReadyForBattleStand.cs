/*
 * Builds one side of the ready scene. It sets the car and the shooter character, then the
 * animator's gun type and the ready animation, and finally creates the gun model and attaches it
 * to the character's weapon bones. UpdateStand reads either the local or the enemy user's data;
 * UpdateStandToJack uses a fixed tutorial NPC gun instead. While enabled, it rebuilds as the local
 * player's stand whenever a gun is equipped. UpdateGun is static: it parents the gun, its moving
 * part and, for dual-fire guns, a second copy to the animator's bones.
 */
using UnityEngine;

public class ReadyForBattleStand : MonoBehaviour {
	public CarStand carStand;
	public CharacterStand characterStand;

	void OnEnable() {
		RadioStation.OnGunEquipped += _UpdateMyStand;
	}
	void OnDisable() {
		RadioStation.OnGunEquipped -= _UpdateMyStand;
	}
	void _UpdateMyStand() {
		UpdateStand(false);
	}
	
	public void UpdateStandToJack() {
		this.gameObject.SetActive(true);
		// BATTLE_03 uses gun 3001, and every other tutorial uses 4001.
		uint gunID = (uint)(Singleton<TutorialManager>.Instance.PlayingTutorialID == TutorialID.BATTLE_03 ? 3001 : 4001);
		characterStand.SetBattleJackCharacter(gunID);
		MasterData.MasterGunInfo gunInfo = Singleton<CSVManager>.Instance.gunNpcTable.GetInfo(gunID);
		
		GameObject character = characterStand.characterModel;
		MafiaBaseAnimator mafiaAnimator = character.GetComponent<MafiaBaseAnimator>();
		// The tutorial gun is always attached as single fire and loaded as a lobby asset.
		UpdateGun(gunInfo.Prefab_AssetBundleName,gunInfo.Prefab, mafiaAnimator, GunHandFireType.SingleFire, LoadedAssetType.Lobby);
	}

	public void UpdateStand(bool isEnemy) {
		// 시점 변경으로 인해 중첩 가능성이 없으므로 일단 상시 ON으로 둔다.
		this.gameObject.SetActive(true);

		if (isEnemy){
			// The enemy car is set only when one is selected.
			if (Singleton<EnemyUserData>.Instance.selectedCar != null) {
				carStand.SetCar(Singleton<EnemyUserData>.Instance.selectedCar.car_skin_master_id);
			}
			characterStand.SetBattleCharacterInfo(Singleton<EnemyUserData>.Instance.selectedShooter);
			GameObject character = characterStand.characterModel;
			MafiaBaseAnimator mafiaAnimator = character.GetComponent<MafiaBaseAnimator>();
			// GunType is set from the gun's master id before the ready animation plays.
			mafiaAnimator.animator.SetInteger("GunType",(int)Singleton<EnemyUserData>.Instance.selectedShooterGun1.gun_master_id);
			characterStand.PlayReadyAnimation(true);
			cGunInfo gunInfo = BattleDataConvertor.TocGunInfo( Singleton<EnemyUserData>.Instance.selectedShooterGun1, GunSlot.Slot1);
			UpdateGun(gunInfo.gunPrefab_assetBundleName, gunInfo.gunPrefab, mafiaAnimator, gunInfo.stat.gunHandType, LoadedAssetType.Lobby);
		}
		else{
			carStand.SetCar(Singleton<LocalUserData>.Instance.selectedCar.car_skin_master_id);
			characterStand.SetBattleCharacterInfo(Singleton<LocalUserData>.Instance.selectedShooter);
			GameObject character = characterStand.characterModel;
			MafiaBaseAnimator mafiaAnimator = character.GetComponent<MafiaBaseAnimator>();
			
			mafiaAnimator.animator.SetInteger("GunType",(int)Singleton<LocalUserData>.Instance.selectedShooterGun1.gun_master_id);
			characterStand.PlayReadyAnimation(false);
			cGunInfo gunInfo = BattleDataConvertor.TocGunInfo(Singleton<LocalUserData>.Instance.selectedShooterGun1, GunSlot.Slot1);
			UpdateGun(gunInfo.gunPrefab_assetBundleName, gunInfo.gunPrefab, mafiaAnimator, gunInfo.stat.gunHandType, LoadedAssetType.Lobby);
		}
	}

	public static void UpdateGun(string gunBundleName, string gunPrefabPath, MafiaBaseAnimator mafiaAnimator, GunHandFireType gunHandType, LoadedAssetType assetType) {
		
		GameObject weapon = Singleton<ItemManager>.Instance.CreateGun(gunBundleName, gunPrefabPath, assetType);

		// Parenting to the bone and then resetting the local transform snaps the gun onto the
		// bone; the layer is copied from the bone's object.
		weapon.transform.parent = mafiaAnimator.weaponBone;
		PluginUtil.InitLocalTransform(weapon.transform);
		PluginUtil.SetLayerRecursive(weapon, mafiaAnimator.weaponBone.gameObject.layer);

		// Only dual-fire guns get a second instance; otherwise subWeapon stays null and the
		// left-hand block is skipped.
		GameObject subWeapon = gunHandType == GunHandFireType.DualFire ? Instantiate(weapon) as GameObject : null;
		// The moving part is moved onto its own bone, apart from the gun body.
		weapon.GetComponent<GunController>().GetMovingGunPart().transform.parent = mafiaAnimator.weaponPartBone;
		PluginUtil.InitLocalTransform(weapon.GetComponent<GunController>().GetMovingGunPart().transform);

		if (gunHandType == GunHandFireType.DualFire) {
			// The copy is made before the moving part has been moved, so the copy has its own
			// moving part.
			subWeapon.transform.parent = mafiaAnimator.weaponBone_left;
			PluginUtil.InitLocalTransform(subWeapon.transform);
			
			// The left copy's moving part goes on the same left bone as its body.
			subWeapon.GetComponent<GunController>().GetMovingGunPart().transform.parent = mafiaAnimator.weaponBone_left;
			PluginUtil.InitLocalTransform(subWeapon.GetComponent<GunController>().GetMovingGunPart().transform);
		}
	}

	public void TrigSearchAnimation() {
		characterStand.TrigSearchAnimation();
	}

    /// <summary>
    /// Walks every transform under the car, copying this stand's layer to each one and seating the
    /// character at any transform named Socket_Passenger.
    /// </summary>
    private void SetCharacterToCar() {
        Transform[] GOArray = carStand.gameObject.GetComponentsInChildren<Transform>();
        for(int i = 0; i < GOArray.Length; i ++) {
            GOArray[i].gameObject.layer = gameObject.layer;
            if (GOArray[i].name == "Socket_Passenger") {
                characterStand.transform.position = GOArray[i].transform.position;
                characterStand.transform.parent = GOArray[i].transform;
            }
        }
    }
}
