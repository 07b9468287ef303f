using System;

namespace MasterData {
/// <summary>
/// 무기 등급에 따른 친밀도 지급 포인트 정보
/// </summary>
[Serializable]
public class MasterGunFriendshipPoint
{
    /// <summary>
    /// Friendship points granted by rarity.
    /// </summary>
    public uint Rarity_TGunRarity_ID;   //어떤 등급의 무기인지
    public uint Points;                 //지급할 친밀도 포인트
} 
}
