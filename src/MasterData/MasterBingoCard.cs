using System;

namespace MasterData {
/// <summary>
/// 빙고 카드 정보
/// </summary>
[Serializable]
public class MasterBingoCard
{
    /// <summary>
    /// Bingo card row.
    /// </summary>
    public uint     ID;
    public string   Icon_Rtexture;
    /// <summary>
    /// 빙고 아이콘 이미지를 받아온다.
    /// </summary>
    /// <returns>The bingo icon.</returns>
    public string GetBingoIcon()
    {
        // Returns the raw texture name. Nothing is loaded here.
        return Icon_Rtexture;
    }
}
}
