/// <summary>
/// Declares the enumerations and small value structs shared by game code: battle packets, effect
/// placement and triggers, weapon and car stats, UI state, zones and camera modes. Many enums end
/// in a MAX_COUNT or Count member one past their highest real value, for sizing tables or bounding
/// loops. Some enums split values into numeric bands with start and end marker members, and each
/// start marker shares the first real member's value. Enums whose first member is not zero have a
/// default(T) that lands on another member or on no named member at all.
/// </summary>
public enum ATTACH_TYPE
{
    ATTACH_FROME = 0,
    ATTACH_TO = 1,
}

public enum AdRewardType
{
    TV = 0,
    BOX_COOLTIME = 1,
    BOX_UPGRADE = 2,
}

public enum AdsState
{
    NotAvailable = 0,
    READY = 1,
    WAITING = 2,
    NO_FILL = 3,
}

/// <summary>
/// Packet ids start at 100 and leave 1 to 99 unused. MAX_COUNT (113) is one past END_CHAIN_OBJECT,
/// so an array indexed by packet id needs 113 slots.
/// </summary>
public enum BATTLEPACKETID
{
    NONE = 0,
    FIRE_STRAYBULLET = 100,
    FIRE_CHAIN_OBJECT = 110,
    MOVE_CHAIN_OBJECT = 111,
    END_CHAIN_OBJECT = 112,
    MAX_COUNT = 113,
}

public enum BATTLE_EFFECT_CONTROLLED_TYPE
{
    NONE = 0,
    BOTH = 1,
    ME = 2,
    OTHER = 3,
    MAX_COUNT = 4,
}

/// <summary>
/// A position falls in a band when it lies between that band's start and end markers, inclusive.
/// For example, GUN_MAGAZINE (120) lies in 100..199. Markers share values with real members, so
/// ToString on 100 may give either name.
/// </summary>
public enum BATTLE_EFFECT_POSITION_TYPE
{
    NONE = 0,
    __GUN_START__ = 100,
    GUN_MUZZLE = 100,
    GUN_BODY = 110,
    GUN_MAGAZINE = 120,
    __GUN_END__ = 199,
    __CHARACTER_START__ = 200,
    CHARACTER_HEAD = 200,
    CHARACTER_HEAD_UP = 201,
    CHARACTER_BODY = 210,
    CHARACTER_BODY_MULTI = 211,
    CHARACTER_HAND_R = 220,
    CHARACTER_HAND_L = 225,
    __CHARACTER_END__ = 299,
    __CAR_BODY_START__ = 300,
    CAR_BODY = 300,
    CAR_CENTER = 301,
    CAR_BODY_MULTI = 302,
    CAR_TRUNK = 305,
    CAR_ENGINE = 310,
    __CAR_BODY_END__ = 399,
    /// <summary>
    /// TUTORIAL_POSITION (9999) lies outside every marker band.
    /// </summary>
    TUTORIAL_POSITION = 9999,
    MAX_COUNT = 10000,
}

public enum BATTLE_EFFECT_TARGET_TYPE
{
    NONE = 0,
    SHOOTER = 100,
    DRIVER = 200,
    CAR = 300,
    GUN = 400,
    MAX_COUNT = 401,
}

/// <summary>
/// The bands overlap and end markers reuse member values. The gun band 100..600 ends at
/// RCV_HIT_GUN, so 610, 620 and 621 fall outside it. The value 2000 is SHOOTER_STAND,
/// CAR_DAMAGE_STATE01 and both band markers at once.
/// </summary>
public enum BATTLE_EVENT_TYPE
{
    NONE = 0,
    GUN_EVENT_START = 100,
    ALWAYS = 100,
    RELOAD = 200,
    FIRE = 300,
    HIT_ALL = 400,
    HIT_CAR = 410,
    HIT_SHOOTER = 420,
    HIT_HEAD = 430,
    HIT_ENGINE = 440,
    HIT_DAMAGE_FOR_SKILL = 550,
    RCV_HIT_GUN = 600,
    RCV_HITTED_BY_GUN = 610,
    RCV_DAMAGE_BY_BUN = 620,
    RCV_DAMAGED_BY_BUN = 621,
    GUN_EVENT_END = 600,
    UNIT_EVENT_START = 1000,
    DIE = 1000,
    UNIT_HP_CHANGED = 1010,
    UNIT_SE_CUSTOM_TRIGGER = 1020,
    SHOOTER_STAND = 2000,
    SHOOTER_CROUCH = 2010,
    SHOOTER_BUSY = 2020,
    UNIT_EVENT_END = 2020,
    CAR_DAMAGE_EVENT_START = 2000,
    CAR_DAMAGE_STATE01 = 2000,
    CAR_DAMAGE_STATE02 = 2001,
    CAR_DAMAGE_STATE03 = 2002,
    CAR_DAMAGE_EVENT_END = 2002,
    /// <summary>
    /// MAX_COUNT (2003) is one past CAR_DAMAGE_STATE03 and is the bound for tables indexed by event
    /// value.
    /// </summary>
    MAX_COUNT = 2003,
}

public enum BULLET_DAMAGE_TYPE
{
    NONE = 0,
    NORMAL = 1,
    STATUSEFFECT_CRITICAL = 2,
    MAX_COUNT = 3,
}

public enum BULLET_TYPE
{
    INIT = 0,
    USED = 1,
    NORMAL = 2,
    POWER_BULLET = 3,
    STATUS_EFFECT = 4,
    MAX_COUNT = 5,
}

public enum BackProcessType
{
    NONE = 0,
    CLOSE_CANCEL = 1,
    BACK_SCENE = 2,
    GAME_EXIT_433 = 3,
    CUSTOM = 4,
}

public partial struct BattleObjectIdSet
{
    /// <summary>
    /// Bundles the player, unit and gun ids that identify one battle object. As a struct it is
    /// copied on assignment.
    /// </summary>
    public int player_id;
    public int unit_id;
    public int gun_id;
}

public enum BattleStep
{
    MatchServer_Connecting = 0,
    MatchServer_Connected_Enter = 1,
    MatchServer_MatchRequest = 2,
    MatchServer_AI_MatchRequest = 3,
    MatchServer_Disconnect = 4,
    BattleServer_Connecting = 5,
    Was_GetUserInfo = 6,
    BattleServer_Join = 7,
}

public enum BeaconAgitCamera
{
    DefaultPos = 0,
    CharacterPos = 1,
    GunPos = 2,
    CarPos = 3,
    CostumePos = 4,
    CityBoardPos = 5,
    AgitWalkPos = 6,
}

public enum BeaconGunCategory
{
    Pistol = 0,
    Machine = 1,
    Shotgun = 2,
    Rifle = 3,
    Custom = 4,
}

public enum BeaconJackBarCamera
{
    DefaultPos = 0,
    JackPos = 1,
    SlotMachinePos = 2,
    BlackMarketPos = 3,
    MercenaryShopPos = 4,
}

public enum BeaconType
{
    AgitCamera = 0,
    JackBarCamera = 1,
    Gun = 2,
    GunSelect = 3,
}

public enum CameraAnimation
{
    None = 0,
    KnockBack = 1,
    GrenadeBoom = 2,
    Fire = 3,
    KnockBack_statusEffect = 4,
    Fire_Launcher = 5,
}

public struct CarBoxLocateInfo
{
    /// <summary>
    /// A default instance reads as not located with posSetIndex 0.
    /// </summary>
    public bool located;
    public int posSetIndex;
}

public enum CarDamageUIType
{
    Normal = 0,
    Critical = 1,
    Engine = 2,
    CriticalEngine = 3,
}

public enum CarInfoState
{
    CarInfo = 0,
    CarUpgrade = 1,
}

public enum CarSkinState
{
    UnLocked = 0,
    Locked = 1,
}

public enum CarStatType
{
    HP = 0,
    Armor = 1,
    Mobility = 2,
}

public enum ChallengeDisableType
{
    None = 0,
    Limit_Try = 1,
    Low_Level = 2,
    Notyet = 3,
    AreadyEnd = 4,
    Joined_Other = 5,
    Low_League = 6,
}

public enum ChallengeStatus
{
    /// <summary>
    /// None is -1, so default(ChallengeStatus) is Ready, not None.
    /// </summary>
    None = -1,
    Ready = 0,
    InProgress = 1,
    Reward = 2,
}

public enum ChapterLockType
{
    UNLOCK = 0,
    CLEAR_STEP_LOCK = 1,
    LEVEL_LOCK = 2,
}

public enum CharacterAccessorySlotNumber
{
    None = 0,
    Slot1 = 1,
    Slot2 = 2,
    Slot3 = 3,
}

public enum CharacterStatType
{
    HP = 0,
    HP_REGEN = 1,
    HP_REGEN_MAX_RATIO = 2,
    HP_REGEN_START_TIME = 3,
    ARMOR = 4,
    REDUCE_CRITICAL_MULTIPLIER = 5,
    REDUCE_HEAD_MULTIPLIER = 6,
}

public enum CharacterType
{
    Shooter = 0,
    Driver = 1,
}

public enum DamagedLevel
{
    /// <summary>
    /// NonDamaged is -1, so a zero-initialized field reads as Damaged1.
    /// </summary>
    NonDamaged = -1,
    Damaged1 = 0,
    Damaged2 = 1,
    Damaged3 = 2,
}

public enum EFFECT_STATE_TEST
{
    STOP = 0,
    START = 1,
    NONE = 2,
}

public enum ErrorCode_Buy_Prouct
{
    NOT_INIT = 0,
    INVALID_PRODUCT_ID = 1,
    FAILED_DURING_PURCHASE = 2,
    FAILED_DURING_RECEIPT = 3,
    FAILED_WAS_REQUEST = 4,
    FAILED_WAS_GETITEM = 5,
}

public enum PELVEDEX_PUSH_STATE
{
    /// <summary>
    /// The values are not consecutive: 3 and 0. The default of 0 therefore means BLOCK_RECEIVE.
    /// </summary>
    ALWAYS_RECEIVE = 3,
    BLOCK_RECEIVE = 0,
}

public enum GAME_ZONE_TYPE
{
    None = 0,
    Bootstrap = 1,
    Title = 2,
    Login = 3,
    NoticeBoard = 4,
    Lobby = 5,
    PVPBattleReady = 6,
    Battle = 7,
    Gun = 8,
    Car = 9,
    Story = 10,
    Shop = 11,
    SponsorBattleReady = 12,
    Character = 13,
    JobList = 14,
    Family = 15,
    MemberCollection = 16,
    Credit = 17,
    GunAddOnAndAccessory = 18,
    BattleList = 19,
    ChallengeModeList = 20,
    ChallengeMode = 21,
    AdvertismentReward = 22,
    FamilyBattle = 23,
    /// <summary>
    /// MAX_COUNT (24) is one past FamilyBattle and equals the number of zones, None included.
    /// </summary>
    MAX_COUNT = 24,
}

public enum GUN_ATTACK_TYPE
{
    NONE = 0,
    BULLET = 1,
    MISSILE = 2,
    THROW = 3,
    MAX_COUNT = 4,
}

public enum GUN_FIRE_TYPE
{
    NONE = 0,
    AUTO = 1,
    MANUAL = 2,
    MANUALZOOM = 3,
    CHARGING = 4,
    MAX_COUNT = 5,
}

public enum GUN_SELECT_POPUP_TYPE
{
    WILDCARD_GEM = 0,
    WILDCARD_FP = 1,
    DONATE = 2,
    CHANGE_GUN = 3,
    CHANGE_GUN_SPONSOR = 4,
    SELECT_GUN_ADD_ON = 5,
    WILDCARD_MAIL = 6,
    SELECT_GUN_SWAP = 7,
    CHALLENGE_GUN_POOL = 8,
}

public enum GUN_SELECT_TYPE
{
    ONLY_ONE = 0,
    MULTI = 1,
    NONE = 2,
}

public enum GUN_STAND_TYPE
{
    NONE = 0,
    FIXED = 1,
    MOVE = 2,
    MAX_COUNT = 3,
}

public enum GUN_TRIGGER_STATE
{
    NONE = 0,
    TRIGGER = 1,
    FIRE = 2,
    DETRIGGER = 3,
    ENDTRIGGER = 4,
    MAX_COUNT = 5,
}

public enum GlobalState
{
    Idle = 0,
    Wating = 1,
    Joining = 2,
    Playing = 3,
    Ready = 4,
}

public enum GoldBoxState
{
    IDLE = 0,
    PROGRESS = 1,
    REWARDED = 2,
    COOLTIME = 3,
}

public enum GridBaseEvent
{
    Select = 0,
}

public enum GridCellEvent
{
    Select = 0,
    UnSelect = 1,
    Equip = 2,
    UnEquip = 3,
    LevelUp = 4,
    Buy = 5,
    Sell = 6,
    Ready = 7,
    Run = 8,
    On = 9,
    Off = 10,
    OffAndOn = 11,
}

public enum GunAddOnSlotNumber
{
    /// <summary>
    /// Slots are numbered from 1, so default(GunAddOnSlotNumber) is 0 and names no slot. A
    /// zero-based array needs value minus 1 as its index.
    /// </summary>
    Slot1 = 1,
    Slot2 = 2,
    Slot3 = 3,
}

public enum GunAddOnStatNumber
{
    Stat1 = 1,
    Stat2 = 2,
    Stat3 = 3,
}

public enum GunCategory
{
    Pistol = 0,
    Machine = 1,
    Shotgun = 2,
    Rifle = 3,
    /// <summary>
    /// Count (4) equals the number of real categories. Casting BeaconGunCategory.Custom (4) to
    /// GunCategory gives Count.
    /// </summary>
    Count = 4,
}

public enum GunDamageType
{
    /// <summary>
    /// None is -1, so default(GunDamageType) is Normal. MAX_COUNT (2) counts only the non-negative
    /// members.
    /// </summary>
    None = -1,
    Normal = 0,
    Strong = 1,
    MAX_COUNT = 2,
}

public enum GunElementalType
{
    /// <summary>
    /// None is -1, so MAX_COUNT (4) counts Normal through Water and excludes None.
    /// </summary>
    None = -1,
    Normal = 0,
    Acid = 1,
    Fire = 2,
    Water = 3,
    MAX_COUNT = 4,
}

public enum GunGrade
{
    /// <summary>
    /// Grades start at 1 and Count is -1, so default(GunGrade) is 0, which names no grade.
    /// </summary>
    Common = 1,
    Rare = 2,
    Epic = 3,
    Legendary = 4,
    Count = -1,
}

public enum GunHandFireType
{
    NONE = 0,
    SingleFire = 1,
    DualFire = 2,
    MAX_COUNT = 3,
}

public enum GunInfoPopupTab
{
    SkillTab = 0,
    AddonTab = 1,
}

public enum GunInfoType
{
    Info = 0,
    Upgrade = 1,
}

public enum GunListSort
{
    Rarity = 0,
    RarityInverse = 1,
    Level = 2,
    LevelInverse = 3,
    Kinds = 4,
}

public enum GunMainStatType
{
    DAMAGE = 0,
    STABILITY = 1,
    MAGAZINE_SIZE = 2,
    FIRERATE = 3,
    PIERCING = 4,
    HEAD_SHOT_MULTIPLIER = 5,
    CRITICAL_MULTIPLIER = 6,
    CRITICAL_ODDS = 7,
    /// <summary>
    /// COUNT (8) is one past CRITICAL_ODDS because members start at 0.
    /// </summary>
    COUNT = 8,
}

public enum GunPartsGrade
{
    Normal = 0,
    Gold = 1,
}

public enum GunPowerBulletType
{
    None = -1,
    Normal = 0,
    PowerBullet = 1,
    MAX_COUNT = 2,
}

public enum GunReloadType
{
    Change_Magazine = 0,
    Add_Bullet = 1,
    Count = 2,
}

public enum GunSlot
{
    NONE = 0,
    Slot1 = 1,
    Slot2 = 2,
    SlotDriver = 3,
    /// <summary>
    /// Count (4) includes the NONE slot at 0 and SlotDriver at 3.
    /// </summary>
    Count = 4,
}

public enum GunStatType
{
    /// <summary>
    /// Members start at 1, so Count (26) sizes an array indexed directly by value, with slot 0
    /// unused.
    /// </summary>
    DAMAGE = 1,
    FIRERATE = 2,
    DECREMENT = 3,
    PIERCING = 4,
    ACCURACY = 5,
    CRITICAL_ODDS = 6,
    CRITICAL_MULTIPLIER = 7,
    HEAD_SHOT_MULTIPLIER = 8,
    ENGINE_MULTIPLIER = 9,
    CHARACTER_MULTIPLIER = 10,
    CAR_MULTIPLIER = 11,
    RELOAD_RATIO = 12,
    MAGAZINE_SIZE = 13,
    SIT_TIME = 14,
    STAND_TIME = 15,
    SWAP_TIME = 16,
    SWAP_IN_TIME = 17,
    SWAP_OUT_TIME = 18,
    DRIVER_MULTIPLIER = 19,
    REDUCE_CRITICAL_MULTIPLIER = 20,
    REDUCE_HEAD_MULTIPLIER = 21,
    CRITICAL_BULLET_ODDS = 22,
    MAX_RECOIL_RADIUS = 23,
    MAX_SPREAD_RADIUS = 24,
    ZOOM_TIME = 25,
    Count = 26,
}

public enum JukeBoxType
{
    Click = 0,
    CanNotClick = 1,
    Close = 2,
}

public enum MAGAZINE_CHANGE_BULLET_TYPE
{
    NONE = 0,
    CRI_3MULTIPE = 1,
    CRI_ALL = 2,
    MAX_COUNT = 3,
}

public enum MafiaAnimationType
{
    NONE = 0,
    BOSS_CAT_SKILL_01_CASTING = 100,
    BOSS_CAT_SKILL_01_FIRE = 101,
    BOSS_CAT_SKILL_01_FAIL = 102,
    BOSS_CAT_SKILL_02_CASTING = 110,
    BOSS_CAT_SKILL_02_FIRE = 111,
    BOSS_CAT_SKILL_02_FAIL = 112,
    BOSS_CAT_SKILL_03_CASTING = 120,
    BOSS_ICECREAM_SKILL_01_CAST = 200,
    BOSS_ICECREAM_SKILL_01_ACT = 201,
    BOSS_ICECREAM_SKILL_01_FAIL = 202,
    BOSS_ICECREAM_SKILL_02_FIRE = 210,
    BOSS_ICECREAM_SKILL_03_FIRE = 220,
    MIDDLEBOSS04_SKILL_01 = 900,
    MIDDLEBOSS03_SKILL_01_CASTING = 910,
    MIDDLEBOSS03_SKILL_01_FIRE = 920,
    MIDDLEBOSS03_SKILL_01_FAIL = 930,
    CHARACTER_SKILL_THROW_FIRE = 1000,
    CHARACTER_SKILL_02_STEP01 = 1010,
    CHARACTER_SKILL_02_STEP02 = 1011,
    CHARACTER_SKILL_02_STEP03 = 1012,
    CHARACTER_SKILL_GL = 1100,
    CHARACTER_SKILL_COMMON = 1200,
    Claus_Cut01 = 20000,
    Claus_Cut02 = 20001,
    Claus_Cut03 = 20002,
    GoldFinger_Cut01 = 20003,
    GoldFinger_Cut02 = 20004,
    GoldFinger_Cut03 = 20005,
    Claus_Cut04 = 20006,
    /// <summary>
    /// The skill values 19911 and 19921 sit below the cut range that starts at 20000. MAX_COUNT
    /// (20101) is one past Defeat_OppAction.
    /// </summary>
    Claus_Skill1 = 19911,
    Claus_Skill2 = 19921,
    Defeat_OppAction = 20100,
    MAX_COUNT = 20101,
}

public enum MafiaCameraType
{
    NormalCamera = 0,
    CustomCamera = 1,
}

/// <summary>
/// Each member is a distinct power of two, so modes combine by bitwise OR. For example,
/// CombatCamera | AgitCamera is 6, and HasFlag tests each bit.
/// </summary>
[System.Flags]
public enum MafiaCustomCameraType
{
    None = 0,
    FocusOutCamera = 1,
    CombatCamera = 2,
    AgitCamera = 4,
    JackBarCamera = 8,
    CityCamera = 16,
}
