/*
 * Each time the object is enabled, every AudioSource on it is rebound to the SoundManager's mixer.
 * Each source is pointed at the first group that mixer returns for its current group's name.
 * Sources with no group, or whose name finds no match, keep their existing group.
 */
using UnityEngine;
using UnityEngine.Audio;
using Singleton;

public class AttachAudiomixer : MonoBehaviour
{
  private void OnEnable() {
    this._ReAttach();
  }

  private void _ReAttach() {
    AudioSource[] components = this.GetComponents<AudioSource>();
    if (components == null)
      return;
    for (int index = 0; index < components.Length; ++index) {
      AudioMixerGroup outputAudioMixerGroup = components[index].outputAudioMixerGroup;
      if (outputAudioMixerGroup != null) {
        AudioMixerGroup[] matchingGroups = Singleton<SoundManager>.Instance.mixer.FindMatchingGroups(outputAudioMixerGroup.name);
        if (matchingGroups != null && matchingGroups.Length > 0)
          components[index].outputAudioMixerGroup = matchingGroups[0];
      }
    }
  }
}
