using System;

namespace MasterData {

/// <summary>
/// 제작사 친밀도에 단계적으로 적용되는 정보
/// </summary>
[Serializable]
public class MasterGunCompanyFriendShip
{
    /// <summary>
    /// One row per company and friendship level.
    /// </summary>
    public uint GunCompanyID_TGunCompany_ID;    //어떤 제작사인지?
    public uint FriendshipLevel;                //친밀도 레벨
    public uint NeedFriendshipPoint;            //이때 유저가 갖고 있어야 하는 포인트

    public string StatType;                     //자신에게 적용되는 스텟
    public float StatBonus;                     //증가하는 스텟 양

    public string Desc;
    public string Icon_AssetBundleName;         //친밀도 표시 아이콘을 불러올 에셋번들 이름
    public string Icon_Rsprite;                 //친밀도 표시 아이콘
    public string LevelSpriteName_RSprite;      //친밀도 레벨 스프라이트
}
}
