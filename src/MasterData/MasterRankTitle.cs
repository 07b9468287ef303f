namespace MasterData
{
	/// <summary>
	/// [WAS 연동 안된 신규 마스터 파일 입니다.]
	/// [우선 T_League 의 확장성 영향을 배제하기 위해 신규 마스터 파일로 관리];
	/// 랭크 별 타이틀 정보
	/// </summary>
	[System.Serializable]
	public class MasterRankTitle
	{
        /// <summary>
        /// Thresholds such as 100, 1000 and 10000.
        /// </summary>
        public uint Rank; // Rank(정수형) 100 / 1000 / 10000
		public string Resource_Path; // 랭크 별 타이틀 파일 경로
	}
}
