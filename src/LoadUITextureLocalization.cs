/*
 * On Awake, loads a Texture from a localization asset bundle by bundle and asset name and sets it
 * as the assigned UITexture's mainTexture.
 */
using UnityEngine;
using MasterData;

public class LoadUITextureLocalization : MonoBehaviour
{
    public UITexture texture;
	public string bundleName;
	public string assetName;
	
	// Member Variables
	/* Texture */
	Texture local_Texture			= null;
	
	void Awake()
	{   
        Texture renderTexture = ResourceManager.Instance.LoadAssetFromLocalizationAssetBundle<Texture>(bundleName, assetName, LoadedAssetType.Localization);
		
		if(texture != null)
		{
			texture.mainTexture = renderTexture;			
		}
	}
}
