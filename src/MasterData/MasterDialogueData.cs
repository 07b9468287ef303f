/*
 * Holds one dialogue line's speaker, text keys and art names, and turns two of its text columns
 * into a flag and a position.
 */
using System;
using UnityEngine;

namespace MasterData {
/// <summary>
/// 대화 정보
/// </summary>
[Serializable]
public class MasterDialogueData
{
    public uint ID;
    public uint GroupID;
    public string   NameID;
    public string   DescriptionID;
    public string   illustID_AssetBundleName;
    public string   illustID;
    public string   SpeakerPos;
    public string   AudioID;
    public string   Balloon_AssetBundleName;
    public string   Balloon;
    public string   EnterType;
    public string   BallonTextureName_AssetBundleName;
    public string   BallonTextureName;
    public string   IsReverse;
    public string   BackgroundTextureName;

    public bool isReverse
    {
        // Case-sensitive: only the exact text TRUE gives true.
        get { return IsReverse.Equals("TRUE"); }
    }

    public Vector3 speakerPos
    {
        get
        {
            // Expects three comma-separated integers, e.g. "0,120,0" gives (0, 120, 0); fewer
            // parts or non-integer text throws.
            string[] localPos = SpeakerPos.Split(new char[] { ',' });
            return new Vector3(int.Parse(localPos[0]), int.Parse(localPos[1]), int.Parse(localPos[2]));
        }
    }
}
}
