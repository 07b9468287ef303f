/*
 * Loads the icon texture of a family mark from the master table into a texture; an unknown ID logs
 * an error and falls back to the mark with ID 0, which the load then relies on.
 */
using UnityEngine;
using MasterData;
using Singleton;

public class FamilyMark : MonoBehaviour
{
	public UITexture textureMark;
    public UISprite spriteMarkFrame;

	public void SetFamilyMark(uint familyMarkID)
    {
        var familyMark = MasterTable.Instance.GetMasterFamilyMark(familyMarkID);
        if(null == familyMark)
        {
            MafiaDebug.Debug.LogErrorFormat("Error FamilyMart - ID :{0}, Objects:{1}", familyMarkID, gameObject.name);
            familyMark = MasterTable.Instance.GetMasterFamilyMark(0);
        }
        textureMark.mainTexture = ResourceManager.Instance.LoadAsset<Texture>(familyMark.Icon_AssetBundleName, familyMark.Icon, LoadedAssetType.Icon);
    }
}
