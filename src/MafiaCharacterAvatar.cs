/*
 * Swaps a character's hair and body skinned meshes for ones loaded from asset bundles while
 * keeping one shared skeleton. Each swap copies mesh, bounds and materials from the prefab's
 * SkinnedMeshRenderer and remaps its bones through precomputed indices into totalBones. It also
 * replaces the extra prefab children that were attached under same-named bones with fresh copies.
 * MakeBoneSet, run from the editor context menu, fills totalBones and the per-mesh index sets the
 * swap depends on.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MafiaCharacterAvatar : MonoBehaviour {

    #region Inspector Info
    public SkinnedMeshRenderer hair;
    public SkinnedMeshRenderer body;
    public GameObject boneRoot;
    /// <summary>
    /// Flat list of the transforms under boneRoot, built by MakeBoneSet. The indices in
    /// MafiaCharacterAvatarBones point into this array, so its order must stay the same once they
    /// are built.
    /// </summary>
    [HideInInspector]
    public Transform[] totalBones;
    #endregion
    private uint _costumeHeadID;
    private uint _costumeBodyID;
    /// <summary>
    /// Objects attached under bones for the current hair or body; they are destroyed on the next
    /// swap of that slot.
    /// </summary>
    private List<GameObject> _hairAdditiveObjects = new List<GameObject>();
    private List<GameObject> _bodyAdditiveObjects = new List<GameObject>();

    public UnitEmitter emitter;

    public void SetCostumeInfo(cAvataCostumeInfo headPrefabName, cAvataCostumeInfo bodyPrefabHeadName)
    {
        ChangeHair(headPrefabName.assetBundleName, headPrefabName.prefabName);
        ChangeBody(bodyPrefabHeadName.assetBundleName, bodyPrefabHeadName.prefabName);
    }

	public void SetCostumeInfo(uint headCostumeID, uint bodyCostumeID){
		// A slot is reloaded only when its ID differs from the stored one; a missing master entry
		// leaves that slot unchanged.
		if (_costumeHeadID != headCostumeID) {
			MasterData.MasterCharacterCostumeInfo hairInfo = MasterTable.Instance.GetMasterCostumeInfo (headCostumeID);
			if (hairInfo != null) {
				ChangeHair (hairInfo.AssetBundle, hairInfo.Prefab);
			}
		}

		if (_costumeBodyID != bodyCostumeID) {
			MasterData.MasterCharacterCostumeInfo costumeInfo = MasterTable.Instance.GetMasterCostumeInfo (bodyCostumeID);
			if (costumeInfo != null) {
				ChangeBody (costumeInfo.AssetBundle, costumeInfo.Prefab);
			}
		}
	}

    public void SelectCostume(MasterData.MasterCharacterCostumeInfo costumeInfo)
    {
        // Only the Head category changes hair; any other category goes to the body.
        if (costumeInfo.Category == "Head")
        {
            ChangeHair(costumeInfo.AssetBundle, costumeInfo.Prefab);
        }
        else
        {
            ChangeBody(costumeInfo.AssetBundle, costumeInfo.Prefab);
        }
    }

	private void ChangeHair(string bundleName, string prefabName)
	{
		_ChangeMesh(hair, _hairAdditiveObjects, bundleName, prefabName);
	}

	private void ChangeBody(string bundleName, string prefabName)
	{
		_ChangeMesh(body, _bodyAdditiveObjects, bundleName, prefabName);
	}

	private void _ChangeMesh(SkinnedMeshRenderer dest, List<GameObject> additiveObjects, string bundleName, string prefabName)
	{		
		// With a missing renderer or prefab, the method returns before anything is touched, so the
		// previous mesh and attachments stay.
		if(dest == null) //dest =  hair or body
		{
			return;
		}

		GameObject prefab = ResourceManager.Instance.LoadAsset<GameObject>(bundleName, prefabName, LoadedAssetType.Prefab);
		if(prefab == null)
		{
			return;
		}

		SkinnedMeshRenderer src = prefab.GetComponent<SkinnedMeshRenderer>();
		_ChangeMesh(dest, src);

		for(int i = 0 ; i < additiveObjects.Count; ++i)
		{                   
			// Old attachments are removed before the new ones are added, so after a swap only the
			// new prefab's attachments remain.
			Destroy(additiveObjects[i]);
		}
		additiveObjects.Clear();

		if(prefab.transform.childCount > 0)
		{
			for(int i = 0 ; i < prefab.transform.childCount; ++i)
			{
				Transform bone = null;
				string name = (prefab.transform.GetChild(i).gameObject).name;
				// Linear search by name: the first bone with a matching name gets the attachment,
				// and an unmatched child is logged and skipped.
				for(int j = 0 ; j < totalBones.Length ; j++)
				{
					if(totalBones[j].name == name)
					{
						bone = totalBones[j];
						break;
					}
				}

				if(bone!=null)
				{
					GameObject addObj = PluginUtil.Instantiate(prefab.transform.GetChild(i).gameObject, bone);
					additiveObjects.Add(addObj);
				}
				else
				{
					MafiaDebug.Debug.LogErrorFormat("_ChangeMesh Invalid bone name : {0}",prefab.transform.GetChild(i).gameObject.name);
				}
			}
		}

	}

	private void _ChangeMesh(SkinnedMeshRenderer dest, SkinnedMeshRenderer src)
	{
		dest.sharedMesh = src.sharedMesh;
		dest.localBounds = src.localBounds;
		
		dest.materials = src.sharedMaterials;
		
		MafiaCharacterAvatarBones avatarBone = src.GetComponent<MafiaCharacterAvatarBones>();
		// Without a bone index component the destination keeps its current bones. With one, entry
		// i becomes totalBones[boneIndexSet[i]]; for example, indices {4, 9} bind bones 4 and 9 of
		// the shared skeleton.
		if(avatarBone != null)
		{
			Transform[] objectBones = new Transform[avatarBone.boneIndexSet.Length];		
			for(int i = 0 ; i < avatarBone.boneIndexSet.Length; i++)
			{
				objectBones[i] = totalBones[avatarBone.boneIndexSet[i]];
			}
			
			dest.bones = objectBones;
		}

		dest.gameObject.name =  src.gameObject.name; 
	}

	private SkinnedMeshRenderer GetSkinnedMesh(string bundleName, string prefabName)
	{
		GameObject prefab = ResourceManager.Instance.LoadAsset<GameObject>(bundleName, prefabName, LoadedAssetType.Prefab);
		if(prefab == null)
		{
			return null;
		}

		return prefab.GetComponent<SkinnedMeshRenderer>();
	}

    #region Editor Menu Function
	[ContextMenu("MakeBoneSet")]
	public void MakeBoneSet()
	{
		Transform[] bones = boneRoot.GetComponentsInChildren<Transform>();
		
		// totalBones is set before MakeBoneIndex runs below, because each index is looked up in
		// this array.
		this.totalBones = bones;

		int count = this.transform.childCount;
		for(int i=0; i<count;i++)
		{
			Transform child = this.transform.GetChild(i);
			// Only direct children whose names contain _Body_ or _Hair_ get a bone index
			// component, added when missing.
			if( child.name.Contains("_Body_") || child.name.Contains("_Hair_"))
			{	
				MafiaCharacterAvatarBones avatar = child.GetComponent<MafiaCharacterAvatarBones>();
				if( avatar == null)
				{
					avatar = child.gameObject.AddComponent<MafiaCharacterAvatarBones>();
				}

				avatar.MakeBoneIndex();
			}
		}
	}
    #endregion
}
