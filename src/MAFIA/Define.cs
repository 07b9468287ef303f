/*
 * Shared constants for the battle code: enums for stats, units, skills, status effects, materials,
 * targets and UI slots, plus delegate signatures for match and server replies. Most enums start at
 * NONE = 0 and end at MAX_COUNT, which is one more than the member before it. MAX_COUNT equals the
 * member count only when the values run densely from zero. The stat and target enums use explicit
 * blocks of codes instead, so there MAX_COUNT is an upper bound, not a count. Nothing here holds
 * state or runs.
 */
using UnityEngine;

using System.Security.Cryptography;


namespace MAFIA
{
	/// <summary>
	/// Gun stat codes run from 101 to 119, and ROTATION_X stands apart at 200. MAX_COUNT takes 201,
	/// one past ROTATION_X, so an array indexed by these values needs 201 slots.
	/// </summary>
	public enum GUN_STAT_TYPE
	{
		NONE = 0,

		STABILITY = 101,
		FIRERATE = 102,
		COVERTIME = 103,
		RELOADTIME = 104,
		RELOADTIME_CHECK_BULLETCOUNT = 105,

		DAMAGE_ALL = 106,
		DAMAGE_SHOOTER = 107,
		DAMAGE_DRIVER = 108,
		DAMAGE_CAR = 109,

		USAGE_BULLET_COUNT = 110,

		MULTIPLIER_ENGINE = 111,
		MULTIPLIER_HEAD = 112,

		INFINITE_MAGAZINE = 113,

		MAX_SPREAD_RADIOUS = 114,

		CRI_BULLET_ODDS = 115,
		PIERCING = 116,
		MULTIPLIER_CRI = 117,
		CRI_ODDS = 118,

		MAXRECOILRADIUS = 119,
		
		ROTATION_X = 200,			// 회전

		MAX_COUNT
	}

	/// <summary>
	/// Shooter stat codes fill their own block, 501 to 508, and MAX_COUNT is 509.
	/// </summary>
	public enum SHOOTER_STAT_TYPE
	{
		NONE = 0,

		ARMOR_SHOOTER = 501,
		HPREGEN_SHOOTER = 502,
		HPREGENMAX_SHOOTER = 503,
		ARMOR_PART = 504,	//파츠방어력

		SITSTANDTIME_SHOOTER = 505, //앉고 서는 시간 
		SWAPTIME_SHOOTER = 506, //무기 교체 시간
		RELOADTIME_SHOOTER = 507, //재장전 시간
		FIRERATE_SHOOTER = 508, //사격 딜레이
		
		MAX_COUNT
	}

	/// <summary>
	/// Bullet stat codes run from 201 to 205, and MAX_COUNT is 206.
	/// </summary>
	public enum BULLET_STAT_TYPE
	{
		NONE = 0,

		DAMAGE_ALL = 201,
		DAMAGE_MAGAZIN_INDEX = 202,
		DAMAGE_POWERBULLET = 203,
		RATE_POWERBULLET = 204,
		BONUS_MAGAZIN = 205,

		MAX_COUNT
	}

	/// <summary>
	/// Car stat codes run from 401 to 404, and MAX_COUNT is 405.
	/// </summary>
	public enum CAR_STAT_TYPE
	{
		NONE = 0,

		MOBILITY_CAR = 401,
		ARMOR_CAR = 402,
		WAITTIME_CAR = 403,
		REDUCE_MOBILITY_RATIO_DAMAGE01 = 404,

		MAX_COUNT
	}

	#region Battle 관련
	/// <summary>
	/// The car damage levels take 1 to 3 and the four skill buttons take 4 to 7. So the button for
	/// slot n is SKILL_BUTTON01_UI + (n - 1), and MAX_COUNT is 8.
	/// </summary>
	public enum INGAME_UI_TYPE
	{
		NONE = 0,

		CAR_DAMAGELEVEL01_UI = 1,
		CAR_DAMAGELEVEL02_UI,
		CAR_DAMAGELEVEL03_UI,
		
		SKILL_BUTTON01_UI,
		SKILL_BUTTON02_UI,
		SKILL_BUTTON03_UI,
		SKILL_BUTTON04_UI,

		MAX_COUNT
	}

	/// <summary>
	/// After NONE the members run from 1 to 6 in the listed order, and MAX_COUNT is 7. ToString
	/// returns the lower-case names exactly as written.
	/// </summary>
	public enum SOUND_CATEGORY
	{
		NONE = 0,

		master_vol,
		bgm_vol,
		sfx_vol,
		gun_vol,
		voice_vol,
		effect_vol,

		MAX_COUNT
	}

	public enum UNIT_HIT_TYPE
	{
		NONE = 0,

		HEAD,
		BODY,

		MAX_COUNT
	}

	public enum SHOOTER_TYPE
	{
		NONE = 0,

		ALL,
		DRIVER,
		SHOOTER,

		MAX_COUNT
	}

	public enum SHOOT_TARGET_TYPE
	{
		NONE = 0,

		CORE,
		BODY,

		MAX_COUNT
	}

	public enum CAR_HIT_TYPE
	{
		NONE = 0,

		HEAD,
		BODY,

		MAX_COUNT
	}

	public enum UNIT_TRANSFORM_TYPE
	{
		NONE = 0,

		UNIT_CORE,
		UNIT_BODY,

		MAX_COUNT
	}

	public enum SHOOTERAI_DATA_TYPE
	{
		NONE = 0,

		AGGRESSIVE,

		MAX_COUNT
	}

	public enum UNIT_AI_TYPE
	{
		NONE = 0,

		EMPTY_AI,

		SHOOTER_AI_NORMAL,
		SHOOTER_AI_TUTORIAL,

		DRIVER_AI_NORMAL,
		DRIVER_USER_AI_NORMAL,

		CAR_AI_NORMAL,

		BOSS_AI_AREA01,

		MAX_COUNT
	}

	public enum MAP_START_DIRECTION
	{
		NONE = 0,

		FRONT,
		BACK,

		MAX_COUNT
	}

	/// <summary>
	/// Zones are signed offsets around CENTER (0): back zones are negative and front zones
	/// positive, with matching magnitudes, so negating B_03 (-3) gives F_03 (3). B_MAX and B_09 are
	/// the same value, as are F_MAX and F_09. NONE at -10 lies one step outside the range, and
	/// MAX_COUNT is 10, one past F_MAX.
	/// </summary>
	public enum TRACK_POSITION_ZONE
	{
		NONE = -10,

		B_MAX = -9,
		B_09 = B_MAX,
		B_08 = -8,
		B_07 = -7,
		B_06 = -6,
		B_05 = -5,
		B_04 = -4,
		B_03 = -3,
		B_02 = -2,
		B_01 = -1,

		CENTER = 0,

		F_01 = 1,
		F_02 = 2,
		F_03 = 3,
		F_04 = 4,
		F_05 = 5,
		F_06 = 6,
		F_07 = 7,
		F_08 = 8,
		F_09 = 9,
		F_MAX = F_09,

		MAX_COUNT
	}

	/// <summary>
	/// DEFAULT is declared before the numbered members but holds 1000. MAX_COUNT follows
	/// ELECTRONIC_CRITICAL_BULLET, so it is 12, which is below DEFAULT, and a loop up to MAX_COUNT
	/// never reaches DEFAULT.
	/// </summary>
	public enum BULLET_MATERIAL_TYPE
	{
		NONE = 0,

		DEFAULT = 1000,

		NORMAL_BULLET = 1,
		NORMAL_CRITICAL_BULLET = 2,

		ELECTRONIC_BULLET = 10,
		ELECTRONIC_CRITICAL_BULLET = 11,
		

		MAX_COUNT
	}

	/// <summary>
	/// Codes are grouped by tens: human and box 1 to 4, metal 20, glass 30, tires 40 and 41, and
	/// road surfaces 100 to 120. DEFAULT is 1000 while MAX_COUNT is 121.
	/// </summary>
	public enum MATERIAL_TYPE
	{
		NONE = 0,

		DEFAULT = 1000,

		HUMAN_SKIN = 1,
		HUMAN_HEAD = 2,

		BOX_GOLD = 3,
		BOX_BLACKMONEY = 4,

		METAL_IRON = 20,
		GLASS_BOARD = 30,

		RUBBER_TIRE_F = 40,
		RUBBER_TIRE_B = 41,

		ROAD_DUST = 100,
		ROAD_ASPHALT = 110,
		ROAD_SNOW = 120,

		MAX_COUNT
	}

	/// <summary>
	/// A default DamageInfo has user_idx 0, target CharType.Car (value 0), damage 0, and zero force
	/// and hit position.
	/// </summary>
	public struct DamageInfo
	{
		int user_idx;
		CharType target;
		float damage;
		Vector3 force;
		Vector3 hitPos;
	}

	public enum FRIENDLY_BATTLE_CANCEL_REASON
	{
		ACCEPT = 0, //수락
		OFFLINE, //오프라인
		CANCEL, //취소
		BUSY //바쁨
	};

	public enum FRIENDLY_BATTLE_TYPE
	{
		FAMILY,
		FRIEND
	};

	/// <summary>
	/// Both match delegates return bool to whoever invokes them. RcvMatchReplyDelegate carries, in
	/// one call, both user ids, a room id, a server IP and port, a code and a match time.
	/// </summary>
	public delegate bool RcvMatchRegisterDelegate(ulong sReq_Time, int average_time);
	public delegate bool RcvMatchReplyDelegate(ulong user_id, ulong vs_user_id, string room_id, int type, string server_ip, int server_port, int code, ulong sMatch_Time);

	public delegate bool RcvAttachReplyDelegate();

	public delegate bool RcvCancelMatchReplyDelegate();

	public delegate bool RcvFriendlyMatchRequestDelegate(ulong match_idx);

	/// <summary>
	/// These void delegates take no arguments, so a handler only learns that the event happened and
	/// must read any results from elsewhere.
	/// </summary>
	public delegate void RcvJoinServerCompleteDelegate();

	public delegate void RcvWASGetAIBotInfoDelegate();

	public delegate void RcvWASGetUserInfoDelegate();

	public delegate void RcvWASMatchReplyDelegate();


	#endregion


	#region Unit 관련

	public enum PVE
	{
        None,
        TableBattle,
        Boss,
        Story_Minions,
        Event_Boss,
        Event_Minions,
        Event_Truck
	}

	

	/// <summary>
	/// Car is 0, Driver is 1 and the four shooters are 2 to 5. So Max is 6, the member count, and
	/// Shooter00 + i selects shooter i for i from 0 to 3.
	/// </summary>
	public enum CharType
	{
		Car = 0,
		Driver,
		Shooter00, Shooter01, Shooter02, Shooter03,
		Max,
	}

	public enum BATTLE_TEAM
	{
		NONE = 0,

		FRIENDLY,
		ENEMY,

		MAX_COUNT
	}

	public enum BATTLE_OBJECT_TYPE
	{
		NONE = 0,

		OBJ,
		GUN,
		UNIT,
		SHOOTER,
		DRIVER,
		CAR,
		GOLDTRUCK,
		UNITPROP,
		PROPBOX,

		MAX_COUNT
	}

	public enum BATTLE_PLAYER_TYPE
	{
		NONE = 0,

		USER,
		MINION,
		BOSS,

		MAX_COUNT
	}

	public enum BATTLE_USER_TYPE
	{
		NONE = 0,

		USER,
		AI,

		MAX_COUNT
	}

	public enum BATTLE_TRACK_MOVEMENT_TYPE
	{
		NONE = 0,

		PATH,
		GRAPH_PATH,
		SQUID,
		BOID,
		WAVE_IN,
		PVP_END,

		MAX_COUNT
	}

	public enum UNIT_PROP_TYPE
	{
		NONE = 0,

		LOCK,
		BLACK_BOX,
		GOLD_BOX,

		MAX_COUNT
	}

	public enum UNIT_BOX_SIZE_TYPE
	{
		NONE = 0,

		_01X01,
		_02X01,
		_01X02,
		_02X02,

		MAX_COUNT
	}

	public enum UNIT_BOX_CONTATIN_TYPE
	{
		NONE = 0,

		TYPE01,
		TYPE02,
		TYPE03,
		TYPE04,

		MAX_COUNT
	}

	public enum UNIT_PART
	{
		/// <summary>
		/// Shooter bones take 1 to 10 and car parts take 11 to 13. A value above NONE and below
		/// CAR_ENGINE is a shooter bone, and MAX_COUNT is 14.
		/// </summary>
		NONE = 0,

		// shooter
		SHOOTER_ROOTBONE,
		SHOOTER_HEADBONE,
		SHOOTER_RIGHTUPPERARM,
		SHOOTER_RIGHTFOREARM,
		SHOOTER_LEFTFOREARM,
		SHOOTER_SPINEBONE,
		SHOOTER_WEAPONBONE,
		SHOOTER_WEAPONPARTBONE,
		SHOOTER_WEAPONBONE_LEFT,
		SHOOTER_WEAPONPARTBONE_LEFT,

		// car
		CAR_ENGINE,
		CAR_TRUNK,
		CAR_BODY,


		MAX_COUNT
	}

	/// <summary>
	/// EVENT01 to EVENT10 take 1 to 10. The second block restarts at an explicit 100, leaving 11 to
	/// 99 unused, so MAX_COUNT becomes 111.
	/// </summary>
	public enum EVENT_AI_TYPE
	{
		NONE = 0,

		EVENT01,
		EVENT02,
		EVENT03,
		EVENT04,
		EVENT05,
		EVENT06,
		EVENT07,
		EVENT08,
		EVENT09,
		EVENT10,

		EVENT100 = 100,
		EVENT101 = 101,
		EVENT102 = 102,
		EVENT103 = 103,
		EVENT104 = 104,
		EVENT105 = 105,
		EVENT106 = 106,
		EVENT107 = 107,
		EVENT108 = 108,
		EVENT109 = 109,
		EVENT110 = 110,

		MAX_COUNT

	}

	#endregion

	#region Skill 관련

	/// <summary>
	/// As a const, the value is compiled into each assembly that reads it, so changing it means
	/// rebuilding those callers.
	/// </summary>
	public static class DefsConst
	{
		public const float driver_cool_reduce_magicNum = 60.0f;
	}

	public enum SKILL_ACTION_TYPE
	{
		NONE = 0,

		PASSIVE,
		ACTIVE,
		PASSIVE_ACTIVE,

		MAX_COUNT
	}

	/// <summary>
	/// Values run from 1 (DEACTIVATE) to 7 (END). The explicit 6 on STOP equals what counting would
	/// give anyway, and MAX_COUNT is 8.
	/// </summary>
	public enum SKILL_USAGE_STATE
	{
		NONE = 0,

		DEACTIVATE = 1,

		READY,

		USING,
		COOL,		

		INPUT_READY,
		STOP = 6,
		END,

		MAX_COUNT
	}

	/// <summary>
	/// NONE is -1, so the real types start at 0. MAX_COUNT is then 3, the number of real types, and
	/// the values can index an array of that size.
	/// </summary>
	public enum SKILL_COOL_TYPE
	{
		NONE = -1,

		NORMAL_CHARGE = 0,
		HIT_CHARGE,
		HIT_CHARGE_OWNERGUN,

		MAX_COUNT
	}

	public enum SKILL_SUB_COOL_TYPE
	{
		NONE = 0,

		HIT_CHARGE_COUNT_TARGET_CAR,
		HIT_CHARGE_COUNT_TARGET_SHOOTER,

		MAX_COUNT
	}

	public enum SKILL_CHARGE_METHOD
	{
		NONE = 0,

		REDUCE_HP_RATIO,
		
		MAX_COUNT
	}

	public enum SKILL_CHARGE_ACTIVATION_TYPE
	{
		NONE = 0,

		ACTIVATE,
		ACTIVATE_DEACTIVATE,

		MAX_COUNT
	}

	public enum SKILL_CHARGE_CONDITION
	{
		NONE = 0,

		ME_DAMAGE_GUN,
		ENEMY_DAMAGED_GUN,

		MAX_COUNT
	}

	public enum SKILL_CHARGE_TARGET
	{
		NONE = 0,

		SHOOTER,
		CAR,
		DRIVER,

		MAX_COUNT
	}

	public enum SKILL_SPAWN_SLOT_NUM
	{
		NONE = 0,

		SLOT01,
		SLOT02,
		SLOT03,

		MAX_COUNT
	}

	public enum SKILL_DAMAGE_SLOT_NUM
	{
		NONE = 0,

		SLOT01,
		SLOT02,
		SLOT03,

		MAX_COUNT
	}

	public enum SKILL_SE_SLOT_NUM
	{
		NONE = 0,

		SLOT01,
		SLOT02,
		SLOT03,

		MAX_COUNT
	}

	public enum NEXT_SE_SLOT
	{
		NONE = 0,

		NEXTSLOT01,
		NEXTSLOT02,
		NEXTSLOT03,
		NEXTSLOT04,
		NEXTSLOT05,

		MAX_COUNT
	}

	public enum SKILL_CONTROLLER_TYPE
	{
		NONE = 0,

		MANUAL,
		AUTO,
		RECEIVER,
		TEST,

		MAX_COUNT
	}

	public enum SKILL_STATE_DATA_TYPE
	{
		NONE = 0,

		UNITIDS,
		VARIABLES,
		GUNID,
		EVENT,

		MAX_COUNT
	}

	public enum SKILL_TARGET_TYPE
	{
		NONE = 0,

		SELECTED_TARGET,
		PLAYER,
		CAR,
		SHOOTER,
		DRIVER,
		
		MAX_COUNT
	}

	public enum SKILL_TARGET_GUN_TYPE
	{
		NONE = 0,

		SELECTED_GUN,
	}

	public enum SKILL_BEHAVIOUR_STATE_TYPE
	{
		NONE = 0,

		CASTING,
		ACTION,
		EXTING,

		MAX_COUNT
	}

	public enum SKILL_CAST_INTURRUPT_TYPE
	{
		NONE = 0,

		HP,
		COUNT,

		MAX_COUNT
	}

	public enum SKILL_END_TYPE
	{
		NONE = 0,

		ANIMATION_END_CALLBACK,
		TIME,

		MAX_COUNT
	}

	/// <summary>
	/// NONE and SHOOTER_NOTBUSY_GUN_IDLE both equal 0 and compare equal, so a switch cannot list
	/// both as cases. The rest run from 1 to 4, and MAX_COUNT is 5.
	/// </summary>
	public enum SKILL_USE_CONDITION
	{
		NONE = 0,

		SHOOTER_NOTBUSY_GUN_IDLE = 0,
		SHOOTER_SIT_GUN_IDLE,
		SHOOTER_STAND_GUN_IDLE,
		SHOOTER_ALL_GUN_IDLE,
		SHOOTER_ALL_GUN_ALL,

		MAX_COUNT
	}

	public enum StatusEffectTargetType
	{
		NONE = 0,

		UNIT,
		GUN,

		MAX_COUNT
	}

	public enum StatusEffectActionFuntionType
	{
		NONE = 0,

		ADD_GUN_STAT,
		ADD_BULLET_STAT,
		TICK_DAMAGE,
		ADD_CAR_STAT,
		ADD_SHOOTER_STAT,
		UTILITY,

		MAX_COUNT
	}

	/// <summary>
	/// PERCENTAGE through CHECK_GUN_STATE run from 1 to 7. CLIENT_PERCENTAGE jumps to 11, leaving 8
	/// to 10 unused, so MAX_COUNT is 12.
	/// </summary>
	public enum StatusEffectCondtionFuntionType
	{
		NONE = 0,

		PERCENTAGE,
		CHECK_HP,
		CHECK_STATE,
		INGAME,
		OUTGAME,
		TIMEOUT,
		CHECK_GUN_STATE,
		CLIENT_PERCENTAGE = 11,

		MAX_COUNT
	}

	/// <summary>
	/// INVINCIBLE shares 0 with NONE, so the two cannot be told apart at run time. BUFF is 1,
	/// DEBUFF is 2 and MAX_COUNT is 3.
	/// </summary>
	public enum StatusEffectBuffType
	{
		NONE = 0,

		INVINCIBLE = 0,
		BUFF,
		DEBUFF,

		MAX_COUNT
	}

	public enum HpEffectType
	{
		None,
		Heal,
		Remove_Hp_Regen,
	}
	#endregion

	#region Inequality

	/// <summary>
	/// One comparison per member, numbered 1 to 6 after NONE. MAX_COUNT is 7.
	/// </summary>
	public enum Inequality
	{
		NONE = 0,

		equals,
		notEquals,
		greaterThan,
		lessThan,
		greaterThanEqual,
		lessThanEqual,
		
		MAX_COUNT
	}
	#endregion

	#region Hp Gauge

	public enum HP_GAUGE_TYPE
	{
		NONE = 0,

		CAR_HP_GAUGE,
		DRIVER_HP_GAUGE,
		SHOOTER_HP_GAUGE,

		PROP_HP_GAUGE,

		MAX_COUNT
	}

	#endregion

	#region Equip1

	

	public enum STATUSEFFECT_MAP_TARGETTYPE
	{
		NONE = 0,
		
		Shooter,
		Car,
		
		ShooterGunSlot1,
		ShooterGunSlot2,
		ShooterGunAll,

		MAX_COUNT
	}

	public enum STATUSEFFECT_TARGET
	{
		NONE = 0,

		SHOOTER,
		CAR,
		GUN,

		MAX_COUNT
	}

	public enum STATUSEFFECT_EVENT_TYPE
	{
		NONE = 0,

		START_SE,

		MAX_COUNT
	}

	public enum SPAWN_WAVE_TYPE
	{
		NONE = 0,

		IMMEDIATE,
		DELAY,
		CHAIN,
		DELAY_CHAIN,

		MAX_COUNT
	}

	public enum SPAWN_DEATH_CONDITION
	{
		NONE = 0,

		PASSINGER1,
		CAR,

		MAX_COUNT
	}

	#endregion

	#region 총기정비 관련
	/// <summary>
	/// Target codes 201 to 205, target state codes 301 to 306 and the gun state code 701 sit in
	/// separate hundreds blocks, so these three enums share no values. Each MAX_COUNT is one past
	/// its last code: 206, 307 and 702.
	/// </summary>
	public enum TargetType
	{
		NONE = 0,

		SHOOTER_ATTACKER = 201,
		SHOOTER_TARGET = 202,
		CAR = 203, 
		DRIVER = 204,
		SHOOTER = 205,

		MAX_COUNT
	}

	public enum TargetStateType
	{
		NONE = 0,

		//Shooter
		SHOOTER_STAND = 301,
		SHOOTER_SIT = 302,
		CAR_MALFUNCTION_1 = 303,
		CAR_MALFUNCTION_2 = 304,
		CAR_MALFUNCTION_3 = 305,
		SHOOTER_TAKEASHOT = 306,

		MAX_COUNT
	}

	public enum TargetGunStateType
	{
		NONE = 0,
		
		RELOAD = 701,
		
		MAX_COUNT
	}

	#endregion

	#region 

	/// <summary>
	/// Potion is 0 here, while POTION is 1 in ConsumableItemType, so casting through int does not
	/// map one enum onto the other.
	/// </summary>
	public enum ClientSideItemType
	{
		Potion,
		Repair,
		Stimpack,
		Grenade,
		AcidGrenade,
		Molotov
	}

	#endregion

	#region

	public enum TEMP_SKILL_ID
	{
		NONE = 0,

		DRIVER_FIRE = 100,

		MAX_COUNT
	}

	#endregion

	#region Effect
	/// <summary>
	/// Front and back tire effects sit one apart (10 and 11, 20 and 21), so adding 1 to a front
	/// value gives its back value. MAX_COUNT is 22.
	/// </summary>
	public enum EFFECT_ACTION_TYPE
	{
		NONE = 0,

		FIRE_GUN = 1,
		RUN_TIRE_F = 10,
		RUN_TIRE_B = 11,
		DRITF_TIRE_F = 20,
		DRITF_TIRE_B = 21,

		MAX_COUNT
	}

	#endregion

	public enum AI_EVENT_TYPE
	{
		DAMEGE = 0,
		STAND,
		CROUCH,
		SHOOT,
		SKILL,
	}

	public enum BATTLE_EVENT
	{
		NONE = 0,
		SKILL_EVENT,
		STATUSEFFECT_ENABLE_EVENT,
		STATUSEFFECT_DISABLE_EVENT,
		DAMAGE,

		MAX_COUNT
	}

	public enum SCREEN_RESOLUTION_TYPE
	{
		NONE = 0,

		// 화면 질 - HighQuality
		ScreenType_HighQuality = 1,
		// 화면 질 - Quality
		ScreenType_Quality = 2,
		// 화면 질 - LowQuality
		ScreenType_LowQuality = 3,

		MAX_COUNT
	}

	public enum ShooterEvent
	{
		Add_StatusEffect = 0,
		Remove_StatusEffect = 1,
	}

	public enum PLAYER_BATTLE_EVENT
	{
		NONE = 0,

		PLAYER_ONSTART,

		MAX_COUNT
	}

	#region ListUi Boss Battle 정보
	public enum BattleListType
	{
		Story,
		Sponsor,
		Challenge
	}

	/// <summary>
	/// The enum is backed by uint, so casting to int or mixing with signed values needs an explicit
	/// conversion. S is 0 and D is 4.
	/// </summary>
	public enum BattleGrade : uint
	{
		S = 0,
		A,
		B,
		C,
		D
	}
	#endregion
}
