using UnityEngine;
using MAFIA;
#region Definitions

/// <summary>
/// 스킬/버프에서 사용하는 타입형
/// </summary>
namespace MAFIA
{
	/// <summary>
	/// 유틸리티 타입
	/// </summary>
	public enum UTILITY_TYPE
	{
		NONE						= 0,		// 없음

		/// <summary>
		/// Values are explicit codes in the 601+ range and are not in declaration order, so new
		/// entries must take an unused number rather than rely on position.
		/// </summary>
		HP_STEAL					= 601,		// 체력흡혈
		ELECTRIC_SHOCK				= 602,		// 감전
		ADJUST_SKILLCOOLSEC_SKILLGROUP_HITSHOOTER	= 603,	// 스킬 그룹 쿨 타임 조절(사수피격)
		ADJUST_SKILLCOOLSEC_SKILLGROUP_HITSHOOTERHEAD = 625,	// 스킬 그룹 쿨 타임 조절(사수머리피격)
		ADJUST_SKILLCOOLSEC_SKILLGROUP_HITCAR	 = 626,	// 스킬 그룹 쿨 타임 조절(차량피격)
		ADJUST_SKILLCOOLSEC_SKILLGROUP_HITCARENGINE = 627,	// 스킬 그룹 쿨 타임 조절(차량엔진피격)
		CHARGING_SHOT				= 604,		// 차징샷: 차징 총에서 발사하는 파편에게 준다
		REMOVE_HPREGEN				= 605,		// 체력재생 삭제
		REMOVE_BUFFS				= 606,		// 버프 삭제
		KNOCKBACK					= 607,		// 넉백
		DAMAGE						= 608,		// 데미지
		ZOMBIE						= 609,		// 좀비
		GOD							= 610,		// 데미지 0(체력 한계치내에서)
		ADJUST_SKILLCOOLRATIO_SKILLTYPE = 611,		// 스킬 종류별 쿨타임 비율 조절
		ADJUST_SKILLCOOLRATIO_SKILLGROUP = 612,		// 스킬 그룹별 쿨타임 비율 조절
		ABSORBER					= 613,		// 그로기 게이지 흡수
		DAMAGE_FROM_STRAYBULLET		= 614,		// 유탄 데미지(장갑 관통)
		DAMAGE_FROM_GRENADE_SHOOTER		= 615,		// 유탄건 데미지(장갑 관통)
		DAMAGE_FROM_ENGINEFIRE		= 616,		// 엔진화재 데미지 변경(기존 8% -> 새로운 유틸리티의 %)
		RELOAD_POWERBULLET_GAPCOUNT	= 617,		// 장전 시 강화탄으로 x%를 장전한다
		RELOAD_ONLY_POWERBULLET_GAPCOUNT = 619,		// 장전 시 강화탄으로 x%/탄창꽉참을 장전한다. 일반탄은 장전되지 않는다
		FIRE_STRAY_BULLET			= 618,		// 일정확률로 유탄 발사
		ADJUST_CARPANELTY_MOBILITY	= 621,		// 크리티컬 엔진 공격의 이동력 감소량 조절(0~1)
		DAMAGE_FROM_OFFENSIVESKILLS	= 622,		// 상대가 스킬을 발동하는 순간 일정확률로 데미지(단, 크치는 발생하지 않음)
		MAGAZINE_TO_ZERO			= 623,		// 강탈. 징벌의철퇴에서 뺏을 탄창수가 못뺏는 경우 이용(x%는 0~1)
		FIRE_CHAIN_OBJECT			= 624,  	// 전기 톤파, 폭발물의 경우 만드는 오브젝트를 이용해야 함
		RESET_RECOIL				= 628,		// 반동 초기화
		ADD_HPREGEN					= 630,		// 체력 재생 추가
		REDUCE_SKILL_COOLTIMEMAX_RATIO = 631,		// 스킬의 쿨타임 % 감소(0~1)
		ADJUST_CRITICAL_MAGAZINE_SIZE = 632,		// 탄약 조절. 적용비율 기준으로 탄약을 0.5~0.999사이에서 조절한다
		/// <summary>
		/// MAX_COUNT follows 632 and so equals 633; it is not the number of entries, so it cannot
		/// size an array indexed by entry count.
		/// </summary>
		MAX_COUNT
	}

	/// <summary>
	/// x%데이터 값에 대한 데이터 타입
	/// </summary>
	public enum ValueDataType
	{
		/// <summary>
		/// NONE is zero so a default-initialised field reads as unset; VALUE and PERCENTAGE follow
		/// as 1 and 2.
		/// </summary>
		NONE = 0,
		VALUE,
		PERCENTAGE,
		MAX_COUNT
	}

	/// <summary>
	/// void 스킬 델리게이트
	/// </summary>
	public delegate void VoidDefault();

	/// <summary>
	/// void 스킬 델리게이트(int 하나)
	/// </summary>
	public delegate void VoidInt(int value1);
}
#endregion
