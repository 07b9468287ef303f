/*
 * Mutes the background music while this object is enabled and unmutes it when disabled.
 */
using UnityEngine;

public class StopBGMObject : MonoBehaviour
{
    void OnEnable()
    {
        SoundManager.Instance.BGM.Mute();
    }

    void OnDisable()
    {
        SoundManager.Instance.BGM.Unmute();
    }
}
