/*
 * Plays one clip from a list through an AudioSource as a one-shot, either by index or at random,
 * and can do so automatically on enable.
 */
using System;
using UnityEngine;

public class AudioCilpPlayer : MonoBehaviour
{
  public AudioClip[] cilps;
  public int clipIndex;
  public AudioSource source;
  public bool playOnEnabled = true;
  public bool playRandomly = true;

  public void Play(int index) {
    // An index at or past the end of the list is ignored.
    if (index >= this.cilps.Length)
      return;
    this.source.PlayOneShot(this.cilps[index]);
  }

  public void PlayRandClip() {
    // The integer Range excludes its maximum, so the index stays within the list.
    this.Play(UnityEngine.Random.Range(0, this.cilps.Length));
  }

  public void OnEnable() {
    if (!this.playOnEnabled)
      return;
    if (this.playRandomly)
      this.PlayRandClip();
    else
      this.Play(this.clipIndex);
  }
}
