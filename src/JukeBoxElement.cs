/*
 * Serializable pair of a JukeBoxType and its AudioClip.
 */
using UnityEngine;

[System.Serializable]
public class JukeBoxElement
{
    public JukeBoxType  type;
    public AudioClip    clip;

    public JukeBoxElement()
    {}
}
