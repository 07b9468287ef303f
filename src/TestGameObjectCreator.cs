/*
 * On the first enable, loads the character and gun assets through ResourceManager, parents the gun
 * under the character and caches the result as prefab. Every enable then instantiates a copy of
 * prefab at pos.
 */
using UnityEngine;

public class TestGameObjectCreator : MonoBehaviour {
	public GameObject character;
	public GameObject gun;

	public GameObject prefab;

	public Vector3 pos = Vector3.zero;

	public void OnEnable()
	{
		if (prefab == null) {
			character = _LoadPrefabCharacter();
			gun = _LoadPrefabGun();
			gun.transform.parent = character.transform;
			prefab = character;
		}

		GameObject chara1 = _InitiateCharacter();
		chara1.transform.position = pos;
		// Advancing z by one spaces successive copies one unit apart.
		pos.z += 1;
	}

	GameObject _LoadPrefabCharacter()
	{
		return Singleton.Singleton<ResourceManager>.Instance.LoadAsset<GameObject>("character__roberto", "Roberto", LoadedAssetType.G_UNIT);
	}

	GameObject _LoadPrefabGun()
	{
		return Singleton.Singleton<ResourceManager>.Instance.LoadAsset<GameObject> ("gun", "CC_n_shotgun_1", LoadedAssetType.G_UNIT);
	}

	GameObject _InitiateCharacter()
	{
		return GameObject.Instantiate<GameObject> (prefab);
	}
}
