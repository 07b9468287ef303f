using System;

namespace MasterData {
/// <summary>
/// 총 등급 정보
/// </summary>
[Serializable]
public class MasterGunRarity
{
    public uint     ID;
    public string   Rarity;             //GunGrade가 된다
    public uint     MaxLevel;           //최대 레벨
    public string   Desc;
    public uint     SwapConditionLevel;

    /// <summary>
    /// Parsed on every read and not cached. A Rarity that is not a GunGrade name throws.
    /// </summary>
    public GunGrade Grade { get { return (GunGrade)Enum.Parse(typeof(GunGrade), Rarity); } }
}
}
