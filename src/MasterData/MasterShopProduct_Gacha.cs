using UnityEngine;
namespace MasterData
{
    /// <summary>
    /// 가챠 재료 개체 별 1 column Data
    /// </summary>
    [System.Serializable]
    public class MasterGachaOption
    {
        //FK_T_GachaGroup
        public uint _TID_Shop_Gacha;

        //단일 필드 + 멀티 인퍼턴스 쿼리(array)
        //blank = NOTHING
        public uint Cards;

        //%
        public uint CommonMax;

        //%
        public uint RareMax;

        //%
        public uint EpicMax;
    }

    /// <summary>
    /// 총기 회사 가챠 재료 개체 별 1 column Data
    /// </summary>
    [System.Serializable]
    public class MasterGachaOptionCompany
    {
        //FK_T_GachaGroup_Company
        public uint _TID_Shop_Gacha_Company;

        //단일 필드 + 멀리 인스턴스 쿼리(array)
        //blank = NOTHING
        //아이템 객체 갯수 (10개 1 box 필요)
        public uint Cards;

        //외부출력 불필요 단순 Unity Resource Load
        //내부 MasterGachaOption_Class setting 불필요
        //FK_T_Pool
        public uint _TID_Gun_Company;

        //%
        public uint CommonMax;

        //%
        public uint RareMax;

        //%
        public uint EpicMax;
    }
}
