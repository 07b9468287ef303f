using System;

namespace MasterData {
/// <summary>
/// 숙련도 정보
/// </summary>
[Serializable]
public class MasterTalent
{
    /// <summary>
    /// A talent row. Func names the effect, and Value is its input.
    /// </summary>
    public uint     ID;
    public uint     Order;
    public uint     Type;
    public uint     NeedPoint;          //최소 필요 포인트
    public string   Name;
    public string   ValueDesc;          //숙련도 val 표시
    public string   IconName_RSprite;   //아이콘 스프라이트1
    public string   DisableIconName_RSprite; //아이콘 스프라이트2
    public uint   MaxPoint;           //상한 포인트
    public string   Func;
    public float    Value;              //Func에 쓰이는 값

}
}
