using UnityEngine;

public class DefsScenario {
    // 시나리오 진행 상태 정의.    
    public enum CompleteType
    {
        NONE = 0,
        FAME = 1,		// Fame
        BATTLE = 2,		// 인게임
        USER_LEVEL = 3,	// 레벨
        JOIN_SPONSOR = 4,	// 후원 획수
        GUN_LEVEL = 5,	// 총 레벨
        TUTORIAL = 6,		// 튜토리얼
    }

    // 시나리오 진행 상태 정의.
    public enum EpisodeStatus
    {
        /// <summary>
        /// Values after the first are implicit, 1 to 4, so adding or reordering members changes the
        /// numbers of the ones that follow.
        /// </summary>
        LOCk_BY_CHAPTER = 0,	// 챕터와 하위의 모든 에피소드 진입 불가.
        LOCK_BY_EPISODE_STEP,
        PLAYING,                // 해당 에피소드에 할일이 먼저 있음
        REWARDED,
        LOCK_BY_LEVEL,	// 해당 에피소드의 진입 조건이 충족되지 않음
    }



    //---------------------------------------------------------

    public enum ChapterStatus
    {
        /// <summary>
        /// No member is 0, so default(ChapterStatus) matches no named status.
        /// </summary>
        AVAILABLE_CHAPTER = 1,
        UPDATE_CHAPTER = 2,
        END_CHAPTER = 3
    }

    // Common이 기본 Type이었으나 NONE으로 변경 
    public enum StepType {
        None = 0, 
        CutScene = 1,
        Job = 2,
        Dialog = 3,
        Battle = 4,
        BossBattle = 5,
        Tutorial = 6
    }
}
