/*
 * Plays a random voice clip from one of three inspector-assigned arrays (hit, selected, action),
 * once, on the AudioSource that Start fetches from the same GameObject. Each method does nothing,
 * or returns null, when its array is null or empty or the chosen slot holds no clip.
 */
using UnityEngine;
using Singleton;

public class MafiaCharacterAudio : MafiaCharacterAudioBase
{
    public AudioClip[] hitVoice;
    public AudioClip[] selectedVoice;
    public AudioClip[] actionVoice;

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

        // Integer Random.Range excludes the upper bound, so with 3 clips the index is 0, 1 or 2.
        return selectedVoice[Random.Range(0, selectedVoice.Length)];
    }

    public override void PlayDamageSound()
    {
        if (hitVoice == null || hitVoice.Length <= 0)
            return;

        AudioClip audioClip = hitVoice[Random.Range(0, hitVoice.Length)];
        if (audioClip != null)
            audioSource.PlayOneShot(audioClip);
    }

    public override void SelectedSound()
    {
        if (selectedVoice == null || selectedVoice.Length <= 0)
            return;

        AudioClip audioClip = selectedVoice[Random.Range(0, selectedVoice.Length)];
        if (audioClip != null)
            audioSource.PlayOneShot(audioClip);
    }

    public override void ActionSound()
    {
        if (actionVoice == null || actionVoice.Length <= 0)
            return;

        AudioClip audioClip = actionVoice[Random.Range(0, actionVoice.Length)];
        // Only this method also checks audioSource, so it stays silent rather than throwing if
        // Start has not run or no AudioSource exists.
        if (audioClip != null && audioSource != null)
            audioSource.PlayOneShot(audioClip);
    }
}
