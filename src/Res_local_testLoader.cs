/*
 * On awake, loads the named texture from a localization asset bundle as a reference-counted asset
 * and shows it on the texture when one is set.
 */
using UnityEngine;

public class Res_local_testLoader : MonoBehaviour
{
	public UITexture texture;
	public string bundleName;
	public string assetName;
	Texture local_Texture;

	// Use this for initialization
	void Awake () {
        Texture loadedTexture = ResourceManager.Instance.LoadAssetFromLocalizationAssetBundle<Texture>(bundleName, assetName, LoadedAssetType.REF_COUNT);
        if (texture != null) texture.mainTexture = loadedTexture;
	}
}
