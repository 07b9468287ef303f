/*
 * Holds one local push notification row and derives a repeat flag, localized title and text, and a
 * platform flag from its columns.
 */
using System;

namespace MasterData {
/// <summary>
/// 로컬 푸시 메시지 정보.
/// </summary>
[Serializable]
public class MasterLocalPushMessage
{
    public int  RegistID;
    public uint TypeID;
    public uint TableID;
    public string TitleID;
    public string DescID;
    public int  DelaySec;
    public int  IntervalSec;
    public string BitmapURL;
    public uint IOS;
    public uint ANDROID;

    public bool isRepeating
    {
        // Any nonzero interval, negative included, counts as repeating.
        get { return IntervalSec == 0 ? false : true; }
    }

    public string Title
    {
        get { return Localization.Get(TitleID); }
    }
    public string Desc
    {
        get { return Localization.Get(DescID); }
    }

    public bool IsCurrectDevice
    {
        // Only the ANDROID column is read; exactly 1 gives true.
        get { return ANDROID == 1 ? true : false; }
    }
}
}
