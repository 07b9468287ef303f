/*
 * Default character audio hooks: Start caches the GameObject's AudioSource, and every virtual
 * method does nothing or returns null.
 */
using UnityEngine;

public class MafiaCharacterAudioBase : MonoBehaviour {

    protected AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public virtual AudioClip GetSelectedSoundClip() { return null; }
    public virtual void PlayDamageSound() { }
    public virtual void SelectedSound() { }
    public virtual void ActionSound() { }
}
