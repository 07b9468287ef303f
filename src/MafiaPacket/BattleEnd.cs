using System.Collections.Generic;

namespace MafiaPacket
{
    // 유닛 ID 관련 정보들
    public class UnitIDInfo
    {
        /// <summary>
        /// Identifies the player, the team and the spawned vehicle and units for one spawn. A new
        /// instance leaves every id at 0.
        /// </summary>
        public int player_id;    // player의 id
        public int team_id;
        public int car_id;       // 소환 차량 id
        public int driver_id;    // 차량에 소환된 유닛 id
        public int shooter_id;   // 유닛 id
        public int nPositionRandomValue;
    }

    // 배틀에 스폰된 유닛 또는 차량정보
    public class SpawnedContextInfo
    {
        public SpawnTypeEnum spawn_type;        // 소환 타입(차량, 유닛 ...)
        public ulong spawn_id;                  // 소환 요청 id(클라이언트에서 관리)
        public UnitIDInfo unit_id_info;
        /// <summary>
        /// spawn_id starts at 0 and unit_id_info is created up front, so readers never see a null
        /// unit_id_info. spawn_type keeps its enum default.
        /// </summary>
        public SpawnedContextInfo()
        {
            spawn_id = 0;
            unit_id_info = new UnitIDInfo();
        }
    }

    // 한 유저의 배틀안에서의 첫 소환 정보
    public class PlayerSpawnInfos
    {
        /// <summary>
        /// unit_count_ is kept separately from spawns_. Nothing here keeps the two in step, because
        /// spawns_ also holds linked vehicle entries.
        /// </summary>
        public int unit_count_;                 // 스폰된 유닛의 수
        public List<SpawnedContextInfo> spawns_;// 스폰된 정보 리스트(이어진 차량과 유닛이 같이 들어간다)
        public PlayerSpawnInfos()
        {
            unit_count_ = 0;
            spawns_ = new List<SpawnedContextInfo>();
        }
    }

    // 한 웨이브에 스폰된 유닛, 차량 정보
    public class SpawnInfo
    {
        public int spawn_table_id;              // 유닛 테이블 아이디
        public bool is_vip;                     // vip 여부
        public SpawnedContextInfo spawned_context_info;
        /// <summary>
        /// Only the context object is allocated. spawn_table_id starts at 0 and is_vip starts at
        /// false.
        /// </summary>
        public SpawnInfo()
        {
            spawned_context_info = new SpawnedContextInfo();
        }
    }

    // 한 웨이브에 속하는 정보
    public class WaveInfo
    {
        public int wave_index;                  // 해당 wave 인덱스
        public int spawn_count;                 // 해당 wave에 스폰된 유닛의 수
        public List<SpawnInfo> spawns;          // 해당 wave에 스폰된 정보 리스트
        public WaveInfo()
        {
            // -1 marks a wave whose index has not been assigned, since 0 is a valid first index.
            wave_index = -1;
            // spawn_count is tracked separately from spawns.Count. Callers that fill spawns must
            // update it themselves.
            spawn_count = 0;
            spawns = new List<SpawnInfo>();
        }
    }

    /// <summary>
    /// Has no constructor, so FromWhere takes its enum default and the numeric fields start at 0.
    /// </summary>
    public class LastDamageInfo
    {
        public EnumLastDamageInfo FromWhere;    // 어디서 맞아서 죽었는지 구분 (타만, 버프측 피해 등등)
        public int nId;                         // 범주별 아이디
        public int nType;                       // 타입(SpawnTable.TYPE)
        /// <summary>
        /// This value accumulates damage rather than holding a single hit.
        /// </summary>
        public float fDamage;                   // 누적 데미지
    }

    public class BattleEndInfo
    {
        public int winner_team_id;   // 승리팀의 팀 id
        public int loser_team_id;    // 패배팀의 팀 id
        public int EndState;                // 정상종료 / 방장 나가서 종료
        public LastDamageInfo l_d_info; // 마지막으로 맞은 데미지 정보
        /// <summary>
        /// This count is stored separately from BattleHistory_infos and is not derived from the
        /// list's Count.
        /// </summary>
        public int BattleHistory_infos_Count;
        public List<BattleHistory> BattleHistory_infos; // BattleHistory
        /// <summary>
        /// l_d_info and the history list are allocated up front, so they are never null on a new
        /// instance. Team ids and EndState start at 0.
        /// </summary>
        public BattleEndInfo()
        {
            l_d_info = new LastDamageInfo();
            BattleHistory_infos = new List<BattleHistory>();
        }
    }
}
