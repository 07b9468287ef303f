using System;

namespace MasterData {
/// <summary>
/// 컨텐츠 가이드 정보
/// </summary>
[Serializable]
public class MasterContentsGuide
{
    /// <summary>
    /// Guide row. The Title, Desc and DetailDesc properties localize the ID keys.
    /// </summary>
    public uint     ID;
    public string   ConditionType;
    public uint     Value;
    public string   CompleteType;
    public uint     CompleteValue;
    public string   GuideType;
    public string   Icon_AssetBundleName;
    /// <summary>
    /// 컨텐츠 가이드 아이콘 이름
    /// </summary>
    public string IconName;
    public string TitleID;
    public string DescID;
    public string DetailDescID;

    /// <summary>
    /// 컨텐츠 가이드의 제목을 가져옴
    /// </summary>
    public string Title
    {
        get { return Localization.Get(TitleID); }
    }

    /// <summary>
    /// 컨텐츠 가이드의 내용을 가져옴
    /// </summary>
    public string Desc
    {
        get { return Localization.Get(DescID); }
    }

    /// <summary>
    /// 컨텐츠 가이드 상세 내용을 가져옴
    /// </summary>
    public string DetailDesc
    {
        get { return Localization.Get(DetailDescID); }
    }
}
}
