/*
 * Loads prefabs through ResourceManager.Instance.LoadAsset and turns them into lobby characters,
 * cars, guns, car props, HP gauges, skills and status effects. Most factories share one pattern:
 * load by bundle and name under a LoadedAssetType, log and return null when the asset is missing,
 * otherwise Instantiate and return the copy or one of its components. A few methods return the
 * loaded prefab itself instead of an instance. GetPrepareList and GetStoryBattlePrepareList only
 * append PrepareAsset keys to the caller's list, naming assets that the factories load later.
 * Master records come from CSVManager tables, and asset paths without a bundle name come from
 * MAFIA.PathGetter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GunStatNameSpace;

/// <summary>
/// It manages all items
/// </summary>
public class ItemManager : Singleton.Singleton<ItemManager>
{
	/// <summary>
	/// Parsed once when the singleton instance is created; nothing else in this class reads it.
	/// </summary>
	public Color notEnoughColor = Util.HexToRGB("#f04c4c");

	public void GetPrepareList(ref List<PrepareAsset> maintainList) {
		// Appends eleven Maintain-type keys without clearing the caller's list; the skill and
		// status-effect entries match the bundle and names later loaded by CreateSkillBase and the
		// status-effect factories, and the AI entries use UNIT_AI_TYPE enum names as prefab names.
		maintainList.Add(new PrepareAsset(new LoadedAssetKey("battle__player", "Shooter"), LoadedAssetType.Maintain));
		maintainList.Add(new PrepareAsset(new LoadedAssetKey("battle__player", "Driver"), LoadedAssetType.Maintain));
		maintainList.Add(new PrepareAsset(new LoadedAssetKey("battle__skill", "SkillBasePrefab"), LoadedAssetType.Maintain));
		maintainList.Add(new PrepareAsset(new LoadedAssetKey("battle__statuseffect", "StatusEffectBase"), LoadedAssetType.Maintain));
		maintainList.Add(new PrepareAsset(new LoadedAssetKey("battle__statuseffect", "StatusEffectAction"), LoadedAssetType.Maintain));
		maintainList.Add(new PrepareAsset(new LoadedAssetKey("battle__statuseffect", "StatusEffectCondition"), LoadedAssetType.Maintain));
		maintainList.Add(new PrepareAsset(new LoadedAssetKey("battle__ai", MAFIA.UNIT_AI_TYPE.CAR_AI_NORMAL.ToString()), LoadedAssetType.Maintain));
		maintainList.Add(new PrepareAsset(new LoadedAssetKey("battle__ai", MAFIA.UNIT_AI_TYPE.EMPTY_AI.ToString()), LoadedAssetType.Maintain));
		maintainList.Add(new PrepareAsset(new LoadedAssetKey("battle__ai", MAFIA.UNIT_AI_TYPE.SHOOTER_AI_NORMAL.ToString()), LoadedAssetType.Maintain));
		maintainList.Add(new PrepareAsset(new LoadedAssetKey("battle__ai", MAFIA.UNIT_AI_TYPE.DRIVER_AI_NORMAL.ToString()), LoadedAssetType.Maintain));
		maintainList.Add(new PrepareAsset(new LoadedAssetKey("battle__ai", MAFIA.UNIT_AI_TYPE.DRIVER_USER_AI_NORMAL.ToString()), LoadedAssetType.Maintain));
	}

	public void GetStoryBattlePrepareList(string spawnWave, ref List<PrepareAsset> maintainList) {
		// Splits a bracketed id list; e.g. "[101,102]" yields "101" and "102", and
		// RemoveEmptyEntries drops the blanks left by "[]" or ",,".
		string[] waveIDs = spawnWave.Split(new string[] { "[", "]", "," }, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < waveIDs.Length; ++i) {
			// uint.Parse throws on a non-numeric or negative entry, aborting the rest of the list,
			// while an id missing from the wave table is only logged and skipped.
			uint waveID = uint.Parse(waveIDs[i]);
			MasterData.MasterBattleWaveInfo waveInfo = CSVManager.Instance.battleWaveTable.GetInfo(waveID);
			if (null == waveInfo) {
				MafiaDebug.Debug.LogErrorFormat("GetStoryBattlePrepareList - Invalid Wave ID : {0}", waveID);
			}
			else {
				// Appends the wave's keys under the Battle type with no duplicate check, so keys
				// shared by several waves appear more than once.
				maintainList.AddRange(waveInfo.GetLoadAssetKeyList(LoadedAssetType.Battle));
			}
		}
	}

	public GameObject CreateJackCharacter(uint id) {
		// Looks up the NPC table and instantiates its prefab without applying costumes, unlike the
		// CreateCharacter overloads.
		MasterData.MasterCharacterInfo info = CSVManager.Instance.characterNpcTable.GetInfo(id);
		GameObject obj = ResourceManager.Instance.LoadAsset<GameObject>(info.AssetBundle, info.Prefab, LoadedAssetType.Lobby);
		if (null == obj) {
			Debug.LogError(string.Format("Can't Load Character Prefab!! : {0} {1}", info.AssetBundle, info.Prefab));
			return null;
		}
		GameObject instance = Instantiate<GameObject>(obj);
		return instance;
	}

	public GameObject CreateCharacter(MasterData.WASObject_CharacterInfo characterInfo) {
		// Takes bundle and prefab from the master record attached to the user's character, but
		// costumes from the user's own head and body ids.
		GameObject obj = ResourceManager.Instance.LoadAsset<GameObject>(characterInfo.Master.AssetBundle, characterInfo.Master.Prefab, LoadedAssetType.Lobby);
		if (null == obj) {
			Debug.LogError(string.Format("Can't Load Character Prefab!! : {0} {1}", characterInfo.Master.AssetBundle, characterInfo.Master.Prefab));
			return null;
		}
		GameObject instance = Instantiate<GameObject>(obj);
		// The prefab must carry MafiaCharacterAvatar, because the component is used without a null
		// check.
		instance.GetComponent<MafiaCharacterAvatar>().SetCostumeInfo(characterInfo.head_costume_master_id, characterInfo.body_costume_master_id);
		return instance;
	}

	public GameObject CreateCharacter(MasterData.MasterCharacterInfo characterInfo) {
		GameObject obj = ResourceManager.Instance.LoadAsset<GameObject>(characterInfo.AssetBundle, characterInfo.Prefab, LoadedAssetType.Lobby);
		if (null == obj) {
			Debug.LogError(string.Format("Can't Load Character Prefab!! : {0} {1}", characterInfo.AssetBundle, characterInfo.Prefab));
			return null;
		}
		GameObject instance = Instantiate<GameObject>(obj);
		// Applies the master record's own head and body costume ids.
		instance.GetComponent<MafiaCharacterAvatar>().SetCostumeInfo(characterInfo.HeadCostumeID, characterInfo.BodyCostumeID);
		return instance;
	}

	public GameObject CreateCharacterWithCostume(string characterBundleName, string prefabName, uint headCostume, uint bodyCostume) {
		// Returns null without logging when the load fails, unlike the other character factories.
		GameObject obj = ResourceManager.Instance.LoadAsset<GameObject>(characterBundleName, prefabName, LoadedAssetType.Lobby);
		if (null == obj) {
			return null;
		}
		GameObject instance = Instantiate<GameObject>(obj);
		instance.GetComponent<MafiaCharacterAvatar>().SetCostumeInfo(headCostume, bodyCostume);
		return instance;
	}

	public void UpdateAvataHpData(GameObject avata, MasterData.WASObject_CharacterInfo ai) {
		// Overwrites the four HealthSystem recovery values from the character's summed stats; the
		// avatar must have a HealthSystem.
		HealthSystem health = avata.GetComponent<HealthSystem>();
		health.maxHP = ai.GetTotalStat(CharacterStatType.HP);
		health.recover = ai.GetTotalStat(CharacterStatType.HP_REGEN);
		health.recoveryRatio = ai.GetTotalStat(CharacterStatType.HP_REGEN_MAX_RATIO);
		health.recoveryStartTime = ai.GetTotalStat(CharacterStatType.HP_REGEN_START_TIME);
	}

	public void UpdateAvataHpData(GameObject avata, cAvataHPInfo hpInfo) {
		HealthSystem health = avata.GetComponent<HealthSystem>();
		// Same four fields, cast to float from the precomputed info; recoveryStartTime takes
		// recoverStartHP.
		health.maxHP = (float)hpInfo.maxHP;
		health.recover = (float)hpInfo.recoverHP;
		health.recoveryRatio = (float)hpInfo.recoverRatio;
		health.recoveryStartTime = (float)hpInfo.recoverStartHP;
	}

	public GameObject CreateCar(string assetBundle, string carPrefab, LoadedAssetType assetType) {
		// Callers choose the LoadedAssetType here; the skin overload below passes Lobby.
		GameObject obj = ResourceManager.Instance.LoadAsset<GameObject>(assetBundle, carPrefab, assetType);
		if (null == obj) {
			Debug.LogError(string.Format("Can't Load car Prefab!! : {0} {1}", assetBundle, carPrefab));
			return null;
		}
		GameObject instance = Instantiate<GameObject>(obj);
		return instance;
	}

	public GameObject CreateCar(MasterData.MasterCarSkinInfo masterCarSkinInfo) {
		// Skin records name their bundle in Prefab_AsserBundleName.
		return CreateCar(masterCarSkinInfo.Prefab_AsserBundleName, masterCarSkinInfo.Prefab, LoadedAssetType.Lobby);
	}

	public GameObject CreateGun(cGunInfo gi) {
		// A null info returns null before any load is attempted.
		if (null == gi) {
			return null;
		}
		GameObject gunObject = CreateGun(gi.gunPrefab_assetBundleName, gi.gunPrefab, LoadedAssetType.Battle);
		GunStat gunStat = gunObject.GetComponent<GunStat>();
		// The gun info is applied only when the instance has a GunStat; a prefab without one comes
		// back unconfigured.
		if (null != gunStat) {
			gunStat.ApplyGunInfo(gi);
		}
		return gunObject;
	}

	public GameObject CreateGun(string assetBundleName, string prefabPath, LoadedAssetType assetType) {
		GameObject obj = ResourceManager.Instance.LoadAsset<GameObject>(assetBundleName, prefabPath, assetType);
		if (null == obj) {
			MafiaDebug.Debug.LogErrorFormat("Can't load Gun - {0}", prefabPath);
			return null;
		}
		GameObject instance = Instantiate<GameObject>(obj);
		return instance;
	}

	public BulletGun CreateBattleGun(cGunInfo gi, out GameObject gunObject) {
		// The visual gun is assigned to the out parameter before any check, so it exists even when
		// this method returns null; the BulletGun comes from a separate action prefab named in
		// gi.stat.
		gunObject = CreateGun(gi);
		// An empty action prefab name means the gun has no BulletGun.
		if (string.IsNullOrEmpty(gi.stat.gunActionPrefab)) {
			return null;
		}

		GameObject obj = ResourceManager.Instance.LoadAsset<GameObject>(gi.stat.gunActionPrefab_assetBundleName, gi.stat.gunActionPrefab, LoadedAssetType.Battle);
		if (null == obj) {
			Debug.LogError(string.Format("Can't Load BattleGun Prefab!! : {0} {1}", gi.stat.gunActionPrefab_assetBundleName, gi.stat.gunActionPrefab));
			return null;
		}

		GameObject instance = Instantiate<GameObject>(obj);
		if (null == instance) {
			Debug.LogError(string.Format("Can't Load BattleGun Prefab!! : {0} {1}", gi.stat.gunActionPrefab_assetBundleName, gi.stat.gunActionPrefab));
			return null;
		}

		return instance.GetComponent<BulletGun>();
	}

	public UnitProp CreateCarLock(cPropInfo info) {
		GameObject obj = null;
		// Only the LOCK part type loads a prefab; any other type leaves obj null and takes the
		// error return.
		if (info.unitpPartType == MAFIA.UNIT_PROP_TYPE.LOCK) {
			obj = ResourceManager.Instance.LoadAsset<GameObject>(string.Empty, MAFIA.PathGetter.GetCarLockPath(), LoadedAssetType.Battle);
		}
		if (null == obj) {
			Debug.LogError("Can't Load Car Lock Prefab!!");
			return null;
		}
		GameObject instance = Instantiate<GameObject>(obj);
		UnitProp prop = instance.GetComponent<UnitProp>();
		prop.SetInfo(info);
		return prop;
	}

	public PropCarBox CreateCarBox(cCarBoxInfo info) {
		// Builds a box from three loads: the container sized by sizeType, the intact model chosen
		// by part type and size, and the broken model chosen by size.
		GameObject obj = ResourceManager.Instance.LoadAsset<GameObject>(string.Empty, MAFIA.PathGetter.GetCarBoxPath(info.sizeType), LoadedAssetType.Battle);
		if (null == obj) {
			Debug.LogError("Can't Load Car Box Prefab!!");
			return null;
		}
		GameObject instance = Instantiate<GameObject>(obj);
		PropCarBox carBox = instance.GetComponent<PropCarBox>();

		obj = ResourceManager.Instance.LoadAsset<GameObject>(string.Empty, MAFIA.PathGetter.GetCarBoxModelPath(info.unitpPartType, info.sizeType), LoadedAssetType.Battle);
		if (null == obj) {
			Debug.LogError("Can't Load Car Box Model Prefab!!");
			return null;
		}
		GameObject model = Instantiate<GameObject>(obj);
		// The intact model is handed to the box and the info applied, then the intact and broken
		// models are appended to objSelector.Objs in that order after any entries the prefab
		// already holds.
		carBox.SetObject(model);
		carBox.SetInfo(info);
		carBox.objSelector.Objs.Add(model);

		obj = ResourceManager.Instance.LoadAsset<GameObject>(string.Empty, MAFIA.PathGetter.GetCarBrokenBoxModelPath(info.sizeType), LoadedAssetType.Battle);
		// On this or the previous load failure the method returns null, and the instances already
		// created stay in the scene.
		if (null == obj) {
			Debug.LogError("Can't Load Car Broken Box Model Prefab!!");
			return null;
		}
		model = Instantiate<GameObject>(obj);
		carBox.objSelector.Objs.Add(model);
		return carBox;
	}

	public GameObject CreateCarBoxModel(cCarBoxInfo info) {
		// Same model path as CreateCarBox's intact model, instantiated alone without a box.
		GameObject obj = ResourceManager.Instance.LoadAsset<GameObject>(string.Empty, MAFIA.PathGetter.GetCarBoxModelPath(info.unitpPartType, info.sizeType), LoadedAssetType.Battle);
		if (null == obj) {
			Debug.LogError("Can't Load Car Box Model Prefab!!");
			return null;
		}
		GameObject instance = Instantiate<GameObject>(obj);
		return instance;
	}

	public CarBoxPositionSet CreateCarBoxPositionSetHolder(string prefabName) {
		// Only the holder name comes from the caller; PathGetter turns it into the load path.
		GameObject obj = ResourceManager.Instance.LoadAsset<GameObject>(string.Empty, MAFIA.PathGetter.GetCarBoxPositionSetHolder(prefabName), LoadedAssetType.Battle);
		if (null == obj) {
			Debug.LogError("Can't Load Car Box Position Set Holder Prefab!!");
			return null;
		}
		GameObject instance = Instantiate<GameObject>(obj);
		return instance.GetComponent<CarBoxPositionSet>();
	}

	public MafiaHPGauge CreateHpGauge(MAFIA.BATTLE_OBJECT_TYPE type) {
		// The battle object type is mapped to a gauge type whose enum name is the prefab name
		// inside ui__battle.
		MAFIA.HP_GAUGE_TYPE gaugeType = mfTypeConverter.ConvertHpGaugeType(type);
		GameObject obj = ResourceManager.Instance.LoadAsset<GameObject>("ui__battle", gaugeType.ToString(), LoadedAssetType.Battle);
		if (null == obj) {
			Debug.LogErrorFormat("Can't load HP Gauge - {0}", gaugeType.ToString());
			return null;
		}
		GameObject instance = Instantiate<GameObject>(obj);
		return instance.GetComponent<MafiaHPGauge>();
	}

	public RobberyCarIconUI CreateRobberyCarIconUI() {
		// The RobberyCarUI path comes from PathGetter's battle-prefab naming.
		GameObject obj = ResourceManager.Instance.LoadAsset<GameObject>(string.Empty, MAFIA.PathGetter.GetBattlePrefabName("RobberyCarUI"), LoadedAssetType.Battle);
		if (null == obj) {
			Debug.LogError("Can't load RobberyCarIconUI");
			return null;
		}
		GameObject instance = Instantiate<GameObject>(obj);
		return instance.GetComponent<RobberyCarIconUI>();
	}

	public mfSkillBase CreateSkillBase() {
		// Same bundle and name as the GetPrepareList entry, but requested under the Battle type.
		GameObject obj = ResourceManager.Instance.LoadAsset<GameObject>("battle__skill", "SkillBasePrefab", LoadedAssetType.Battle);
		if (null == obj) {
			Debug.LogError("Can't load SkillBase");
			return null;
		}
		GameObject instance = Instantiate<GameObject>(obj);
		return instance.GetComponent<mfSkillBase>();
	}

	public mfStatusEffectBase CreateStatusEffectBase() {
		// The three status-effect factories likewise load names that GetPrepareList registers.
		GameObject obj = ResourceManager.Instance.LoadAsset<GameObject>("battle__statuseffect", "StatusEffectBase", LoadedAssetType.Battle);
		if (null == obj) {
			Debug.LogError("Can't load StatusEffectBase");
			return null;
		}
		GameObject instance = Instantiate<GameObject>(obj);
		return instance.GetComponent<mfStatusEffectBase>();
	}

	public mfStatusEffectAction CreateStatusEffectAction() {
		GameObject obj = ResourceManager.Instance.LoadAsset<GameObject>("battle__statuseffect", "StatusEffectAction", LoadedAssetType.Battle);
		if (null == obj) {
			Debug.LogError("Can't load StatusEffectAction");
			return null;
		}
		GameObject instance = Instantiate<GameObject>(obj);
		return instance.GetComponent<mfStatusEffectAction>();
	}

	public mfStatusEffectCondition CreateStatusEffectCondtition() {
		GameObject obj = ResourceManager.Instance.LoadAsset<GameObject>("battle__statuseffect", "StatusEffectCondition", LoadedAssetType.Battle);
		if (null == obj) {
			Debug.LogError("Can't load StatusEffectCondtition");
			return null;
		}
		GameObject instance = Instantiate<GameObject>(obj);
		return instance.GetComponent<mfStatusEffectCondition>();
	}

	public GameObject CreateStatusEffectBehaviourPrefab(string behaviourName) {
		// Returns the loaded prefab itself rather than a copy, so callers share the loaded asset.
		GameObject obj = ResourceManager.Instance.LoadAsset<GameObject>("battle__statuseffect", behaviourName, LoadedAssetType.Battle);
		if (null == obj) {
			Debug.LogError("Can't load StatusEffectBehaviour");
			return null;
		}
		return obj;
	}

	public mfSEActionBehaviourBase CreateStatusEffectBehaviour(string behaviourName) {
		// Same load as the method above, but instantiated and reduced to its
		// mfSEActionBehaviourBase.
		GameObject obj = ResourceManager.Instance.LoadAsset<GameObject>("battle__statuseffect", behaviourName, LoadedAssetType.Battle);
		if (null == obj) {
			Debug.LogError("Can't load StatusEffectBehaviour");
			return null;
		}
		GameObject instance = Instantiate<GameObject>(obj);
		return instance.GetComponent<mfSEActionBehaviourBase>();
	}

	public GameObject GetPrefabBattleComponentObject(string componentName) {
		// Loads from the battle bundle and returns the prefab without instantiating it.
		GameObject obj = ResourceManager.Instance.LoadAsset<GameObject>("battle", componentName, LoadedAssetType.Battle);
		if (null == obj) {
			Debug.LogError("Can't load StatusEffectBehaviour");
			return null;
		}
		return obj;
	}

	public GameObject CreateSkillBehaviourPrefab(string skillBehaviourName) {
		// Returns the skill behaviour prefab itself; CreateSkillBehaviour below instantiates the
		// same asset.
		GameObject obj = ResourceManager.Instance.LoadAsset<GameObject>("battle__skill__behaviour", skillBehaviourName, LoadedAssetType.Battle);
		if (null == obj) {
			Debug.LogError("Can't load SkillBehaviour");
			return null;
		}
		return obj;
	}

	public SkillBehaviour CreateSkillBehaviour(string skillBehaviourName) {
		GameObject obj = ResourceManager.Instance.LoadAsset<GameObject>("battle__skill__behaviour", skillBehaviourName, LoadedAssetType.Battle);
		if (null == obj) {
			Debug.LogError("Can't load SkillBehaviour");
			return null;
		}
		// GetComponent runs on the new instance, so a prefab without SkillBehaviour yields null
		// while the instance still exists.
		SkillBehaviour skillBehaviour = Instantiate<GameObject>(obj).GetComponent<SkillBehaviour>();
		return skillBehaviour;
	}

	public GameObject CreateBattleObjectEffect(string effectName) {
		// Effects come from the status-effect bundle and are returned as plain instances.
		GameObject obj = ResourceManager.Instance.LoadAsset<GameObject>("battle__statuseffect", effectName, LoadedAssetType.Battle);
		if (null == obj) {
			Debug.LogError("Can't load BattleObjectEffect");
			return null;
		}
		GameObject instance = Instantiate<GameObject>(obj);
		return instance;
	}

	public BaseSkillButton CreateSkillBtn(string assetBundleName, string btnName) {
		// Bundle and prefab name both come from the caller, and the returned component is null if
		// the instance lacks BaseSkillButton.
		GameObject obj = ResourceManager.Instance.LoadAsset<GameObject>(assetBundleName, btnName, LoadedAssetType.Battle);
		if (null == obj) {
			Debug.LogError("Can't load SkillBtn");
			return null;
		}
		GameObject instance = Instantiate<GameObject>(obj);
		return instance.GetComponent<BaseSkillButton>();
	}

	public GunStateCommander CreateGunStateCommander(GUN_FIRE_TYPE type) {
		// The fire type's enum name is the prefab name inside battle__state.
		GameObject obj = ResourceManager.Instance.LoadAsset<GameObject>("battle__state", type.ToString(), LoadedAssetType.Battle);
		if (null == obj) {
			Debug.LogError("Can't load GunStateCommander");
			return null;
		}
		GameObject instance = Instantiate<GameObject>(obj);
		return instance.GetComponent<GunStateCommander>();
	}
}
