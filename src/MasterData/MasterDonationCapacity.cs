using System;

namespace MasterData {
/// <summary>
/// 리그에 따른 최대 기부 횟수 정보.
/// </summary>
[Serializable]
public class MasterDonationCapacity
{
    /// <summary>
    /// Donation limits by league.
    /// </summary>
    public uint LeagueID;   //리그의 진급 단계
    public uint Common;     //Common 기부 수용
    public uint Rare;       //Rare 기부 수용
}
}
