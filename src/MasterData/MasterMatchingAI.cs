using System;

namespace MasterData
{
    /// <summary>
    /// 승급전 유저 매칭 타입 선택 (AI/User) 비율
    /// </summary>
	[Serializable]
    public class MasterMatchingAI
    {
        public uint StartFame; // 시작 명성
        public uint EndFame; // 끝 명성
        public uint MinLoseStreakCount; // 최소 연패횟수
        public uint MaxLoseStreakCount; // 최대 연패횟수
        public uint MatchingRate; // AI 매칭 비율

        /// <summary>
        /// Range gives an integer from 0 to 99. A MatchingRate of 30 gives a real user 70% of the
        /// time, and 100 or more always gives AI.
        /// </summary>
        public bool CheckPvpWithUser()
        {
            return (UnityEngine.Random.Range(0, 100) >= MatchingRate); // 실제 유저와 대전
        }
    }
}
