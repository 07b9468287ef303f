/*
 * One side of the pre-battle stage, made of a car stand and a character stand, with helpers that
 * update them and trigger character animations. The animation helpers do nothing when no character
 * model is loaded.
 */
using UnityEngine;

public class ReadyForChallengeStand : MonoBehaviour
{
	public CarStand carStand;

	public CharacterStand characterStand;

	public void UpdateCharacter(MasterData.WASObject_CharacterInfo info)
	{
		this.characterStand.SetBattleCharacterInfo(info);
	}

	public void PlayAdle()
	{
		if (null != this.characterStand.characterModel)
		{
			this.characterStand.characterModel.GetComponent<MafiaCharacterAnimator>().PlayCostume();
		}
	}

	public void PlaySearching()
	{
		if (null != this.characterStand.characterModel)
		{
			this.characterStand.characterModel.GetComponent<MafiaCharacterAnimator>().TrigSearch();
		}
	}

	/// <summary>
	/// PlayReady and PlayReadyAnimation both call PlayBattleReady with the flag they are given.
	/// </summary>
	public void PlayReady(bool opponent)
	{
		if (null != this.characterStand.characterModel)
		{
			this.characterStand.characterModel.GetComponent<MafiaCharacterAnimator>().PlayBattleReady(opponent);
		}
	}

	public void PlayReadyAnimation(bool isEnemy)
	{
		if (null != this.characterStand.characterModel)
		{
			this.characterStand.characterModel.GetComponent<MafiaCharacterAnimator>().PlayBattleReady(isEnemy);
		}
	}

	public void UpdateCar(MasterData.WAS_CarInfo info)
	{
		this.carStand.SetCar(info.car_skin_master_id);
	}

	/// <summary>
	/// Applies the character first so the model exists. It then sets the animator's GunType
	/// parameter to the gun master id, plays the stand's ready animation, and attaches the slot-1
	/// gun prefab through ReadyForBattleStand.UpdateGun.
	/// </summary>
	public void UpdateGun(MasterData.WASObject_CharacterInfo characterInfo, MasterData.WAS_GunInfo gunInfo, bool isEnemy = false)
	{
		this.characterStand.SetBattleCharacterInfo(characterInfo);
		GameObject characterModel = this.characterStand.characterModel;
		if (null != this.characterStand.characterModel)
		{
			MafiaBaseAnimator component = characterModel.GetComponent<MafiaBaseAnimator>();
			component.animator.SetInteger(Animator.StringToHash("GunType"), (int)gunInfo.gun_master_id);
			this.characterStand.PlayReadyAnimation(isEnemy);
			cGunInfo cGunInfo = BattleDataConvertor.TocGunInfo(gunInfo, GunSlot.Slot1);
			ReadyForBattleStand.UpdateGun(cGunInfo.gunPrefab_assetBundleName, cGunInfo.gunPrefab, component, cGunInfo.stat.gunHandType, LoadedAssetType.Gun);
		}
	}
}
