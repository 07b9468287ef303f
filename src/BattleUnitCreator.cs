using UnityEngine;
using Singleton;

/// <summary>
/// Builds the shooters and drivers of a battle: the unit from its base prefab in "battle__player"
/// and, apart from it, the character avatar the player then hands to ChangeAvatar.
/// </summary>
public static class BattleUnitCreator
{
	public static ShooterBase CreateShooter(cShooterBaseInfo info, cAvataCostumeInfo headCostume, cAvataCostumeInfo bodyCostume, out GameObject avata)
	{
		avata = _CreateAvata(info);
		if (avata != null)
		{
			MafiaCharacterAvatar costume = avata.GetComponent<MafiaCharacterAvatar>();
			if (costume != null)
			{
				costume.SetCostumeInfo(headCostume, bodyCostume);
			}
		}

		return _CreateUnit("Shooter", info);
	}

	public static ShooterBase CreateDriver(cShooterBaseInfo info, out GameObject avata)
	{
		avata = _CreateAvata(info);
		return _CreateUnit("Driver", info);
	}

	static GameObject _CreateAvata(cShooterBaseInfo info)
	{
		GameObject obj = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>(info.characterAssetBundleName, info.characterPrefabName, LoadedAssetType.Unit);
		if (obj == null)
		{
			MafiaDebug.Debug.LogError(string.Format("Can't Load Character Prefab!! : {0} {1}", info.characterAssetBundleName, info.characterPrefabName));
			return null;
		}

		return Object.Instantiate<GameObject>(obj);
	}

	/// <summary>
	/// The unit gets its info and a health system, whose HP the player sets next.
	/// </summary>
	static ShooterBase _CreateUnit(string prefabName, cShooterBaseInfo info)
	{
		GameObject obj = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("battle__player", prefabName, LoadedAssetType.Battle);
		if (obj == null)
		{
			MafiaDebug.Debug.LogError(string.Format("Can't Load {0} Prefab!!", prefabName));
			return null;
		}

		ShooterBase unit = Object.Instantiate<GameObject>(obj).GetComponent<ShooterBase>();
		unit.SetInfo(info);
		unit.CreateHealthSystem();
		return unit;
	}
}
