using System;

namespace MasterData {
/// <summary>
/// 의뢰 배경 정보.
/// </summary>
[Serializable]
public class MasterJobBackground
{
    /// <summary>
    /// A job background chosen by slot and by the level range From to To.
    /// </summary>
    public uint     BackgroundID;
    public uint     JobSlot;
    public uint     JobLevelFrom;
    public uint     JobLevelTo;
    public string   Title;              
    public string   Art_AssetBundleName;//그림이 있는 에셋번들
    public string   Art;                  //그림

    /// <summary>
    /// Title is a localization key.
    /// </summary>
    public string LocalJobTitle
    { get { return Localization.Get(Title); } }
}
}
