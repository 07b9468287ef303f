/*
 * Plays character voice lines that are loaded by name from a localization asset bundle rather than
 * assigned as clips. Each play method picks a random entry from its array, loads that clip through
 * _GetSoundClip and plays it once on the AudioSource cached in Start. Null or empty arrays give no
 * sound, and so does a null load result.
 */
using UnityEngine;
using Singleton;

public class MafiaCharacterAudioLocalization : MafiaCharacterAudioBase {

    public MafiaCharacterAudioData[] hitVoice;
    public MafiaCharacterAudioData[] selectedVoice;
    public MafiaCharacterAudioData[] actionVoice;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    void OnDestroy()
    {
        hitVoice = null;
        selectedVoice = null;
        actionVoice = null;
    }

    public override AudioClip GetSelectedSoundClip()
    {
        if (selectedVoice == null || selectedVoice.Length <= 0)
            return null;

        // Returns the loaded clip without playing it, so a caller can play it itself.
        return _GetSoundClip(selectedVoice, Random.Range(0, selectedVoice.Length));
    }

    public override void PlayDamageSound()
    {
        if (hitVoice != null && hitVoice.Length > 0)
        {
            AudioClip audioClip = _GetSoundClip(hitVoice, Random.Range(0, hitVoice.Length));
            if (audioClip != null)
                audioSource.PlayOneShot(audioClip);
        }
    }

    public override void SelectedSound()
    {
        if (selectedVoice != null && selectedVoice.Length > 0)
        {
            AudioClip audioClip = _GetSoundClip(selectedVoice, Random.Range(0, selectedVoice.Length));
            if (audioClip != null)
                audioSource.PlayOneShot(audioClip);
        }
    }

    public override void ActionSound()
    {
        if (actionVoice != null && actionVoice.Length > 0)
        {
            AudioClip audioClip = _GetSoundClip(actionVoice, Random.Range(0, actionVoice.Length));
            if (audioClip != null)
                audioSource.PlayOneShot(audioClip);
        }
    }

    protected AudioClip _GetSoundClip(MafiaCharacterAudioData[] autioData, int index)
    {
        // With 2 entries Length - 1 is 1, so any index above 1 returns null instead of indexing
        // past the end.
        if (autioData == null || autioData.Length - 1 < index)
            return null;

        // The entry's bundle name and clip name pick the asset, and every call goes through
        // ResourceManager again.
        return ResourceManager.Instance.LoadAssetFromLocalizationAssetBundle<AudioClip>(
                                                        autioData[index].localBundleName,
                                                        autioData[index].audioClipName,
                                                        LoadedAssetType.Resource);
    }
}
