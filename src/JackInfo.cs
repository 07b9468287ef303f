/*
 * Serializable record of a score, name, sprite name and league name.
 */
using UnityEngine;

[System.Serializable]
public class JackInfo
{
    public uint Score;
    public string Name;
    public string SpriteName;
    public string LeagueName;
}
