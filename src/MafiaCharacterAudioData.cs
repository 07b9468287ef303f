/*
 * Serializable pair naming an audio clip and its local bundle.
 */
using System;

[Serializable]
public class MafiaCharacterAudioData
{
    public string localBundleName;
    public string audioClipName;
}
