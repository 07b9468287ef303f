/*
 * For each bone of this object's SkinnedMeshRenderer, stores that bone's position in the parent
 * MafiaCharacterAvatar's totalBones, so the avatar can rebind a swapped mesh to its shared
 * skeleton by index. A bone that is not found keeps index 0.
 */
using UnityEngine;

public class MafiaCharacterAvatarBones : MonoBehaviour {
    public int[] boneIndexSet;

	[ContextMenu("MakeBoneIndex")]
	public void MakeBoneIndex()
	{
		SkinnedMeshRenderer smr = GetComponent<SkinnedMeshRenderer>();
		MafiaCharacterAvatar avatar = GetComponentInParent<MafiaCharacterAvatar>();
		boneIndexSet = new int[smr.bones.Length];

		for(int i=0;i<smr.bones.Length;i++)
		{
			for(int j=0;j<avatar.totalBones.Length;j++)
			{
				if( smr.bones[i] == avatar.totalBones[j])
				{
					boneIndexSet[i] = j;
					break;
				}
			}
		}
	}	
}
