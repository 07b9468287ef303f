using System;
namespace MasterData
{
    /// <summary>
    /// 업적 승리수 별 보상 뱃지 파일 정보
    /// </summary>
	[Serializable]
    public class MasterChallengeBadge
    {
        public uint WinCount; // 승리수
        public string Resource_Path; // 업적 승리수 별 보상 뱃지 파일 경로
    }
}
