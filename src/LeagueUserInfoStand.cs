/*
 * Poses a player's character, gun and car on a camera-rendered stand. It applies the character
 * info, feeds the gun master id into the animator's GunType parameter, plays the ready pose,
 * attaches the gun model from the pool and sets the car skin.
 */
using UnityEngine;

public class LeagueUserInfoStand : CameraRenderObject
{
    public CarStand carStand;
    public CharacterStand characterStand;
    
    public void SetInfo(MasterData.WASObject_CharacterInfo characterInfo, MasterData.WAS_CarInfo carInfo, MasterData.WAS_GunInfo gunInfo)
    {
        characterStand.SetBattleCharacterInfo(characterInfo);
        GameObject characterModel = characterStand.characterModel;
        MafiaBaseAnimator mafiaAnimator = characterModel.GetComponent<MafiaBaseAnimator>();

        mafiaAnimator.animator.SetInteger("GunType", (int)gunInfo.gun_master_id);
        characterStand.PlayReadyAnimation(false);
        // A DualGun value of 0 selects single fire; any other value selects dual fire.
        ReadyForBattleStand.UpdateGun(gunInfo.MasterGun.Prefab_AssetBundleName, gunInfo.MasterGun.Prefab, mafiaAnimator, (gunInfo.MasterGun.DualGun == 0 ? GunHandFireType.SingleFire : GunHandFireType.DualFire), LoadedAssetType.Pool);

        carStand.SetCar(carInfo.car_skin_master_id);
    }
}
