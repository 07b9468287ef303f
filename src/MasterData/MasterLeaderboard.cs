namespace MasterData
{
    /// <summary>
    /// Leaderboard 목표 하나에 대한 정보.
    /// </summary>
    [System.Serializable]
    public class MasterLeaderboard // T_Leaderboard
    {
        public uint ID;
        public string Leaderboard; // 업적 타입 (Sample : "리그 승급전 승리")

        public string iOS; // reward_name = ""
        public string Android; // reward_name = "<leaderboard-id>"

        /// <summary>
        /// 업적 타입의 아이디 스트링을 가져옵니다.
        /// </summary>
        public string LeaderBoardID
        {
            // Always the Android ID, whatever the platform.
            get { return this.Android; }
        }
    }
}
