using UnityEngine;
using Singleton;

/// <summary>
/// Tutorial speech bubble: an item picture, a localized text and an optional voice line, all from
/// the tutorial bundle.
/// </summary>
public class UICustomToolTip : MonoBehaviour
{
	public UITexture texture;
	public UILabel label;

	const string tutorialBundleName = "tutorial";

	public void Init(string textureName, string stringid, string audioName)
	{
		if (texture != null)
		{
			bool hasTexture = !string.IsNullOrEmpty(textureName);
			texture.gameObject.SetActive(hasTexture);
			if (hasTexture)
				texture.mainTexture = Singleton<ResourceManager>.Instance.LoadAsset<Texture>(tutorialBundleName, textureName, LoadedAssetType.Tutorial);
		}

		label.text = Localization.Get(stringid);

		if (!string.IsNullOrEmpty(audioName))
		{
			AudioClip clip = Singleton<ResourceManager>.Instance.LoadAsset<AudioClip>(tutorialBundleName, audioName, LoadedAssetType.Tutorial);
			if (clip != null)
				Singleton<SoundManager>.Instance.PlayVoiceSoundClip(clip);
		}
	}
}
