/*
 * On Awake, loads an AudioClip from a localization asset bundle by bundle and asset name, puts it
 * on the source, and starts it if playOnAwake is set.
 */
using UnityEngine;
using MasterData;

public class LoadAudioclipLocalization : MonoBehaviour
{
    public AudioSource  source = null;
    public string       bundleName;
    public string       assetName;

	// Member Variables
	/* Texture */
	AudioClip local_Texture			= null;

    void Awake()
	{
        AudioClip sound = ResourceManager.Instance.LoadAssetFromLocalizationAssetBundle<AudioClip>(bundleName, assetName, LoadedAssetType.Localization);
		if (sound != null && source != null)
		{
            source.clip = sound;
			if (source.playOnAwake)
			{
				source.Play();
			}
		}
	}
}
