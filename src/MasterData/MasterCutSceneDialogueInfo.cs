/*
 * Holds one cutscene dialogue's display settings: RGB font color channels, font name and size, box
 * size, and fade-in, show and fade-out timings.
 */
using System;

namespace MasterData {
[Serializable]
public class MasterCutSceneDialogueInfo
{
    public string   DialougeID;
    public uint     FontRed;
    public uint     FontGreen;
    public uint     FontBlue;
    public uint     FontSize;
    public uint     DialogueWidth;  //Box의 가로길이
    public uint     DialogueHeight; //Box의 세로길이
    public string   FontName;
    public float    FadeinTime;
    public float    Duration;
    public float    FadeOutTime;
}
}
