namespace MAFIA
{
    /// <summary>
    /// Central table of fixed text keys. Every value must match, character for character and case
    /// included, a name set elsewhere: an animator parameter, a transform name, a PlayMaker event
    /// or variable, a RAIN binding, a stored key or a localization label. A typo here compiles fine
    /// and only fails at run time. Because these are const, the value is copied into each calling
    /// assembly at compile time, so every assembly that uses one must be rebuilt after a change.
    /// </summary>
    public static class STRING
    {
        /// <summary>
        /// Web addresses opened from the game. Changing one only changes where the game sends the
        /// user; nothing else checks the value.
        /// </summary>
        public const string CM_TOS = "http://www.publisher.example/protocol/site/tos.html";
        public const string CM_Privacy = "http://www.publisher.example/protocol/site/privacy.html";
        public const string CM_ADChoice = "http://www.publisher.example/protocol/site/ad-choice.html";

        /// <summary>
        /// The value is the same as the identifier. Any code or plugin message that compares
        /// against it must use the same text.
        /// </summary>
        public const string NEED_READ_PHONE_STATE = "NEED_READ_PHONE_STATE";

        /// <summary>
        /// The name and the value differ. Callers match on the text "error", not on the identifier.
        /// </summary>
        public const string was_error = "error";

        #region Pref key

        /// <summary>
        /// PlayerPrefs keys. Renaming one orphans the value already stored under the old key on
        /// every installed device, so the game behaves as if it were never set.
        /// </summary>
        public const string Prefs_AssetBundle_A_Version = "AssetBundleVersion";
        /// <summary>
        /// Renaming this key makes devices that already saved it behave as if nothing was stored.
        /// </summary>
        public const string Prefs_SkipIntro = "SkipIntro";

        #endregion Pref key

        #region SaveData Key

        /// <summary>
        /// Save-data keys. As with the prefs keys, data already saved is found only under these
        /// exact strings. Renaming one reads as missing data for existing players. Two entries
        /// sharing a value would share the same stored slot.
        /// </summary>
        public const string SaveData_NewGun = "NewGun";
        public const string SaveData_League_Start = "LeagueStart";
        public const string SaveData_NewCharacter = "NewCharacter";
        public const string SaveData_NewCostume = "NewCostume";
        public const string SaveData_NewCar = "NewCar";
        public const string SaveData_NewCarSkin = "NewCarSkin";
        /// <summary>
        /// The stored text uses the casing "NewAddON", which differs from the identifier. Saved
        /// data depends on this exact casing.
        /// </summary>
        public const string SaveData_NewAddOn = "NewAddON";
        public const string SaveData_NewAccessory = "NewAccessory";
        public const string SaveData_NewMember = "NewMember";
        public const string SaveData_LastStory = "LastStory";
        public const string SaveData_NewAgit = "NewAgit";
        public const string SaveData_Sponsor = "Sponsor";
        public const string SaveData_SponsorLastPlay = "SponsorLastPlay";
        /// <summary>
        /// This key names stored table data; changing it makes the stored copy unreachable under
        /// the new name.
        /// </summary>
        public const string SaveData_MasterTable = "MasterTable";
        public const string SaveData_LastPlayMode = "LastPlayMode";
        public const string SaveData_LastLeagueRankList = "LastLeagueRankList";
        public const string SaveData_GameEnterCount = "GameEnterCount";

        /// <summary>
        /// A story identifier, not a save key, even though it sits inside the save-data region. Its
        /// value must match the name used for the first story entry.
        /// </summary>
        public const string IntroName = "Story_00";
        #endregion SaveData Key
        #region Animation

        /// <summary>
        /// A PlayMaker event name. Sending an event name that no FSM transition listens for does
        /// nothing, so a mismatch fails silently.
        /// </summary>
        public const string unit_damaged_fsm_event_damaged = "DAMAGED";

        #endregion Animation

        #region Shooter

        /// <summary>
        /// Transform names searched for on character models to attach weapons. Each must match the
        /// name in the model hierarchy.
        /// </summary>
        public const string weaponSocketName_Prefix = "Dummy_Weapon";
        /// <summary>
        /// The right-hand name "Dummy_Weapon" is a prefix of this left-hand name. A search that
        /// matches by prefix rather than by whole name can find either one.
        /// </summary>
        public const string weaponLSocketName_Prefix = "Dummy_WeaponL";
        /// <summary>
        /// Bone names in the "Bip001 ..." form, including the spaces, must match the skeleton
        /// exactly.
        /// </summary>
        public const string parentRightWeaponSocketName_Prefix = "Bip001 R Forearm";
        public const string parentLeftWeaponSocketName_Prefix = "Bip001 L Forearm";

        public const string rightWeaponSocketName_Prefix = "Dummy_WeaponHandR";
        public const string leftWeaponSocketName_Prefix = "Dummy_WeaponHandL";
        /// <summary>
        /// Holds the same text as parentLeftWeaponSocketName_Prefix. Changing one of them does not
        /// change the other.
        /// </summary>
        public const string leftParentWeaponSocketName_Prefix = "Bip001 L Forearm";


        /// <summary>
        /// Role names. These must stay equal to the names or tags they are compared with, so keep
        /// them unchanged unless those match too.
        /// </summary>
        public const string driver = "Driver";
        public const string shooter = "Shooter";
        public const string userShooter = "UserShooter";
        public const string enemyShooter = "EnemyShooter";

        /// <summary>
        /// The lock socket on the gold truck model. The value must match the transform name in that
        /// model.
        /// </summary>
        public const string goldTruckLockSocketName = "Dummy_Lock";

        /// <summary>
        /// 렉카 차량의 "흔들림" 애니메이션 명.
        /// </summary>
        public const string carAnimation_shake = "TrigShaking";

        /// <summary>
        /// 렉카 차량의 "파괴" 애니메이션 명.
        /// </summary>
        public const string carAnimation_death = "TrigDeath";

        /// <summary>
        /// 렉카 차량의 "보라 폭발" 애니메이션 명.
        /// </summary>
        public const string carAnimation_floatDeath = "FloatDeath";

        /// <summary>
        /// "열차" 타입의 이벤트에 출현하는 차량들(Ex: 레카 차량)의 PathRunner Component
        /// </summary>
        public const string carPathRunner = "CarPathRunner";

        /// <summary>
        /// Must match the object or tag name used for the player's own gun.
        /// </summary>
        public const string myGun = "MyGun";

        #region Gun

        /// <summary>
        /// 총기 타입 "샷건"
        /// </summary>
        public const string gun_Type_Shotgun = "Shotgun";

        /// <summary>
        /// 총기 타입 "소총"
        /// </summary>
        public const string gun_Type_Rifle = "Rifle";

        /// <summary>
        /// 총기 타입 "권총"
        /// </summary>
        public const string gun_Type_Pistol = "Pistol";

        /// <summary>
        /// 총기 애니메이션 동작 "꺼내기"
        /// </summary>
        public const string gunAnimator_TrigSwapOut = "TrigSwapOut";

        /// <summary>
        /// 총기 애니메이션 동작 "재장전 종료"
        /// </summary>
        public const string gunAnimator_TrigReloadLoopEnd = "TrigReloadLoopEnd";

        /// <summary>
        /// 총기 스킬 FSM
        /// </summary>
        public const string gun_SkillFsm = "SkillFsm";

        #endregion Gun

        /// <summary>
        /// 카메라 연출 명 "PVP"
        /// </summary>
        public const string cameraAnimation_pvp = "PVP_Intro";

        /// <summary>
        /// 카메라 연출 명 "강탈"
        /// </summary>
        public const string cameraAnimation_Robbery = "Robbery_Intro";
        /// <summary>
        /// 카메라 연출 명 "이벤트_열차"
        /// </summary>
        public const string cameraAnimation_Event_Truck = "Event_Truck_Intro";

        /// <summary>
        /// 카메라 연출 명 "이벤트_보스1 : 황제"
        /// </summary>
        public const string cameraAnimation_Event_Boss1 = "Event_Boss1_Intro";

        /// <summary>
        /// 카메라 연출 명 "이벤트_보스2 : 여왕"
        /// </summary>
        public const string cameraAnimation_Event_Boss2 = "Event_Boss2_Intro";

        /// <summary>
        /// 카메라 연출 명 "이벤트_보스3 : 악마"
        /// </summary>
        public const string cameraAnimation_Event_Boss3 = "Event_Boss3_Intro";
        /// <summary>
        /// 클로즈 컷씬 카메라 01
        /// </summary>
        public const string cameraAnimation_Claus_Cut01_Cam = "Claus_Cut01_Cam";
        /// <summary>
        /// 클로즈 컷씬 카메라 02
        /// </summary>
        public const string cameraAnimation_Claus_Cut02_Cam = "Claus_Cut02_Cam";
        /// <summary>
        /// 클로즈 컷씬 카메라 03
        /// </summary>
        public const string cameraAnimation_Claus_Cut03_Cam = "Claus_Cut03_Cam";
        /// <summary>
        /// 클로즈 컷씬 카메라 04
        /// </summary>
        public const string cameraAnimation_Claus_Cut04_Cam = "Claus_Cut04_Cam";
        /// <summary>
        /// 골드 핑거 컷씬 카메라 01
        /// </summary>
        public const string cameraAnimation_GoldFinger_Cut01_Cam = "GoldFinger_Cut01_Cam";
        /// <summary>
        /// 골드 핑거 컷씬 카메라 02
        /// </summary>
        public const string cameraAnimation_GoldFinger_Cut02_Cam = "GoldFinger_Cut02_Cam";
        /// <summary>
        /// 골드 핑거 컷씬 카메라 03
        /// </summary>
        public const string cameraAnimation_GoldFinger_Cut03_Cam = "GoldFinger_Cut03_Cam";
        /// <summary>
        /// 컷 신 카메라 01
        /// </summary>
        public const string cameraAnimation_Cut01_Cam = "Cut01_Cam";
        /// <summary>
        /// 컷 신 카메라 02
        /// </summary>
        public const string cameraAnimation_Cut02_Cam = "Cut02_Cam";
        /// <summary>
        /// 컷 신 카메라 03
        /// </summary>
        public const string cameraAnimation_Cut03_Cam = "Cut03_Cam";
        /// <summary>
        /// 컷 신 카메라 04
        /// </summary>
        public const string cameraAnimation_Cut04_Cam = "Cut04_Cam";
        /// <summary>
        /// 컷 신 카메라 05
        /// </summary>
        public const string cameraAnimation_Cut05_Cam = "Cut05_Cam";
        /// <summary>
        /// 컷 신 카메라 06
        /// </summary>
        public const string cameraAnimation_Cut06_Cam = "Cut06_Cam";
        /// <summary>
        /// 컷 신 카메라 07
        /// </summary>
        public const string cameraAnimation_Cut07_Cam = "Cut07_Cam";
        /// <summary>
        /// 디펫트 컷씬
        /// </summary>
        public const string cameraAnimation_Defeat_OppAction_Cam = "Defeat_OppAction_Cam";

        /// <summary>
        /// 카메라 연출 명 "이벤트_잭더리퍼"
        /// </summary>
        public const string cameraAnimation_Event_Jack_Intro = "Event_Jack_Intro";

        /// <summary>
        /// 카메라 연출 명 "이벤트_보스1 : 여우"
        /// </summary>
        public const string cameraAnimation_Event_ACDC_Boss_1_Intro = "Event_ACDC_Boss_1_Intro";

        /// <summary>
        /// 카메라 연출 명 "이벤트_보스1 : 늑대"
        /// </summary>
        public const string cameraAnimation_Event_NW_Boss_1_Intro = "Event_NW_Boss_1_Intro";

        /// <summary>
        /// 카메라 연출 명 "이벤트_보스1 : 독수리"
        /// </summary>
        public const string cameraAnimation_Event_CRA_Boss_1_Intro = "Event_CRA_Boss_1_Intro";

        /// <summary>
        /// 카메라 연출 명 "이벤트_보스1 : 전갈"
        /// </summary>
        public const string cameraAnimation_Event_SV_Boss_1_Intro = "Event_SV_Boss_1_Intro";

        /// <summary>
        /// 연권 중간 보스 1 "난쟁이"
        /// </summary>
        public const string cameraAnimation_Event_MiddleBoss_1_Intro = "Event_MiddleBoss_1_Intro";
        
        /// <summary>
        /// 연권 중간 보스 2 "드래곤"
        /// </summary>
        public const string cameraAnimation_Event_MiddleBoss_2_Intro = "Event_MiddleBoss_2_Intro";

        /// <summary>
        /// 연권 중간 보스 3 "프레데터"
        /// </summary>
        public const string cameraAnimation_Event_MiddleBoss_3_Intro = "Event_MiddleBoss_3_Intro";

        /// <summary>
        /// 연권 중간 보스 4 "세뇌"
        /// </summary>
        public const string cameraAnimation_Event_MiddleBoss_4_Intro = "Event_MiddleBoss_4_Intro";

        /// <summary>
        /// 연권 중간 보스 5 "프랑켄슈타인"
        /// </summary>
        public const string cameraAnimation_Event_MiddleBoss_5_Intro = "Event_MiddleBoss_5_Intro";

        /// <summary>
        /// 연권 중간 보스 6 "닌자"
        /// </summary>
        public const string cameraAnimation_Event_MiddleBoss_6_Intro = "Event_MiddleBoss_6_Intro";

        /// <summary>
        /// 카메라 연출 명 "이벤트_트럭"
        /// </summary>
        public const string camearAnimation_Event_GoldTruck_Intro = "Event_GoldTruck_Intro";

        /// <summary>
        /// 카메라 연출 명 "이벤트_승리"
        /// </summary>
        public const string camearAnimation_Event_Win = "Event_Win";

        /// <summary>
        /// 카메라 연출 명 "이벤트_패배"
        /// </summary>
        public const string camearAnimation_Event_Lose = "Event_Lose";

        /// <summary>
        /// 카메라 연출 명 "필드"
        /// </summary>
        public const string camearAnimation_PVE_Intro = "PVE_Intro";

        /// <summary>
        /// 캐릭터 혹은 미니언 슈터가 가지는 애니메이터의 DamageLayer
        /// </summary>
        public const string commonAnimator_Layer_Damage = "DamageLayer";

        /// <summary>
        /// 캐릭터 혹은 미니언 공통 애니메이터의 Idle동작 Trigger
        /// </summary>
        public const string commonAnimator_TrigIdle = "TrigIdle";

        /// <summary>
        /// 캐릭터 혹은 미니언 공통 애니메이터의 KnockBack동작 Trigger
        /// </summary>
        public const string commonAnimator_TrigKnockBack = "TrigKnockBack";

        /// <summary>
        /// 캐릭터 혹은 미니언 공통 애니메이터의 Shot동작 Trigger
        /// </summary>
        public const string commonAnimator_TrigShot = "TrigShot";

        /// <summary>
        /// 캐릭터 혹은 미니언 공통 애니메이터의 Reload동작 Trigger
        /// </summary>
        public const string commonAnimator_TrigReload = "TrigReload";

        /// <summary>
        /// 캐릭터 혹은 미니언 공통 애니메이터의 Shot동작 - R power Trigger
        /// </summary>
        public const string commonAnimator_TrigShotR = "TrigShot_R";

        /// <summary>
        /// 캐릭터 혹은 미니언 공통 애니메이터의 Shot동작 - L power Trigger
        /// </summary>
        public const string commonAnimator_TrigShotL = "TrigShot_L";

        /// <summary>
        /// 캐릭터 혹은 미니언 공통 애니메이터의 Damage동작 - Trigger
        /// </summary>
        public const string commonAnimator_TrigDamage = "TrigDamage";

        /// <summary>
        /// 캐릭터 혹은 미니언 공통 애니메이터의 Damage동작 - Direction Parameter
        /// </summary>
        public const string commonAnimator_DamageRatio = "DamageRatio";

        /// <summary>
        /// 캐릭터 혹은 미니언 공통 애니메이터의 Damage BlendTree
        /// </summary>
        public const string commonAnimator_DamageBlendTree = "Damage Blend Tree";

        /// <summary>
        /// 캐릭터 혹은 미니언 공통 애니메이터의 Crouch상태 - Boolean Parameter (Crouch : true , Stand : false)
        /// </summary>
        public const string commonAnimator_IsCrouch = "IsCrouch";

        /// <summary>
        /// 캐릭터 혹은 미니언 공통 애니메이터의 무기 교체 - Trigger
        /// </summary>
        public const string commonAnimator_TrigGunChange = "TrigGunChange";

        /// <summary>
        /// 캐릭터 혹은 미니언 공통 애니메이터의 무기 스왑 spped 커지는 비율
        /// </summary>
        public const string commonAnimator_ChangeGunSpeedRatio = "SwapSpeedRatio";

        /// <summary>
        /// 캐릭터 혹은 미니언 공통 애니메이터의 무기 리로드 spped 커지는 비율
        /// </summary>
        public const string commonAnimator_ReloadSpeedRatio = "ReloadSpeedRatio";

        /// <summary>
        /// 캐릭터 혹은 미니언 공통 애니메이터의 무기 장전 중 속도 조절
        /// </summary>
        public const string commonAnimator_ReloadLoopSpeedRatio = "ReloadLoopSpeedRatio";

        /// <summary>
        /// 캐릭터 혹은 미니언 공통 애니메이터의 무기 커스텀 애니메이션 Trigger
        /// </summary>
        public const string commonAnimator_TrigStartCustomAnimation = "TrigStartCustomAnimation";

        /// <summary>
        /// 캐릭터 혹은 미니언 공통 애니메이터의 무기 커스텀 애니메이션 종료 Trigge
        /// </summary>
        public const string commonAnimator_TrigEndCustomAnimation = "TrigEndCustomAnimation";

        /// <summary>
        /// 캐릭터 혹은 미니언 공통 애니메이터의 무기 커스텀 애니메이션 시작 Trigge
        /// </summary>
        public const string commonAnimator_TrigStartCutsceneAnimation = "TrigStartCutsceneAnimation";

        /// <summary>
        /// 캐릭터 혹은 미니언 공통 애니메이터의 무기 커스텀 애니메이션 종료 Trigger
        /// </summary>
        public const string commonAnimator_TrigEndCutsceneAnimation = "TrigEndCutsceneAnimation"; 

        /// <summary>
        /// 캐릭터 혹은 미니언 공통 애니메이터의 커스텀 애니메이션 번호 Int
        /// </summary>
        public const string commonAnimator_IntCustomAnimationNum = "IntCustomAnimationNum"; 

        /// <summary>
        /// 캐릭터 혹은 미니언 공통 애니메이터의 PVP 준비 동작
        /// </summary>
        public const string commonAnimator_TrigReadyOpp = "TrigReadyOpp";

        /// <summary>
        /// 캐릭터 혹은 미니언 공통 애니메이터의 Knock back 상태
        /// </summary>
        public const string commonAnimator_State_KnockBack = "KnockBack";

        /// <summary>
        /// 미니언 공통  애니메이터의 상점 비주얼 Idle 동작 Trigger
        /// </summary>
        public const string minionAnimator_TrigShopIdle = "TrigShopIdle";

        /// <summary>
        /// 미니언 공통  애니메이터의 상점 비주얼 획득 연출 Trigger
        /// </summary>
        public const string minionAnimator_TrigShopChoosen = "TrigShopChoosen";

        /// <summary>
        /// 캐릭터 애니메이터의 Face Layer 명
        /// </summary>
        public const string characterAnimator_Layer_Face = "FaceLayer";

        /// <summary>
        /// 캐릭터 애니메이터의 "짜증 표정"효과 애니메이션 트리거
        /// </summary>
        public const string characterAnimator_TrigFacialHard = "TrigFacialHard";

        /// <summary>
        /// 캐릭터 애니메이터의 "도발 동작"효과 애니메이션 트리거
        /// </summary>
        public const string characterAnimator_TrigProvoke = "TrigProvoke";

        /// <summary>
        /// 캐릭터 애니메이터의 "도발 종료 동작"효과 애니메이션 트리거
        /// </summary>
        public const string characterAnimator_TrigProvokeEnd = "TrigProvokeEnd";

        /// <summary>
        /// 캐릭터 애니메이터의 Hide->Idle 상태 전이 키
        /// </summary>
        public const string characterAnimator_HideToIdleTransition = "HideToIdleTransition";

        /// <summary>
        /// 캐릭터 애니메이터의 GunType 파라미터 키
        /// </summary>
        public const string characterAnimator_GunType = "GunType";

        /// <summary>
        /// 캐릭터 애니메이터의 FacialHardTransition 파라미터 키
        /// </summary>
        public const string characterAnimator_FacialHardTransition = "FacialHardTransition";

        /// <summary>
        /// 캐릭터 애니메이터의 TrigDeath 파라미터 키
        /// </summary>
        public const string characterAnimator_TrigDeath = "TrigDeath";

        /// <summary>
        /// 캐릭터 애니메이터의 TrigReloadLoopEnd 파라미터 키
        /// </summary>
        public const string characterAnimator_TrigReloadLoopEnd = "TrigReloadLoopEnd";

        /// <summary>
        /// 캐릭터 애니메이터의 TrigGrenade 파라미터 키
        /// </summary>
        public const string characterAnimator_TrigGrenade = "TrigGrenade";

        /// <summary>
        /// 캐릭터 애니메이터의 TrigReady 파라미터 키
        /// </summary>
        public const string characterAnimator_TrigReady = "TrigReady";

        /// <summary>
        /// 캐릭터 애니메이터의 TrigSearch 파라미터 키
        /// </summary>
        public const string characterAnimator_TrigSearch = "TrigSearch";

        /// <summary>
        /// 캐릭터 애니메이터의 TrigZoom 파라미터 키
        /// </summary>
        public const string characterAnimator_TrigZoom = "TrigZoom";

        /// <summary>
        /// 캐릭터 애니메이터의 TrigZoomOff 파라미터 키
        /// </summary>
        public const string characterAnimator_TrigZoomOff = "TrigZoomOff";

        /// <summary>
        /// 캐릭터 애니메이터의 CombatStateMachine 파라미터 키
        /// </summary>
        public const string characterAnimator_CombatStateMachine = "Combat StateMachine";

        /// <summary>
        /// 캐릭터 애니메이터의 TrigCostume
        /// </summary>
        public const string characterAnimator_TrigCostume = "TrigCostume";

        /// <summary>
        /// 캐릭터 애니메이터의 TrigLevelUp
        /// </summary>
        public const string characterAnimator_TrigLevelUp = "TrigLevelUp";

        /// <summary>
        /// 캐릭터 애니메이터의 걸어 나옴
        /// </summary>
        public const string characterAnimator_TrigWalkAgit = "TrigAgitAppear";

        /// <summary>
        /// 운전자 애니메이터의 TrigStand
        /// </summary>
        public const string driverAnimator_TrigStand = "TrigStand";

        /// <summary>
        /// 운전자 애니메이터의 TrigSit
        /// </summary>
        public const string driverAnimator_TrigSit = "TrigSit";

        /// <summary>
        /// 운전자 애니메이터의 IsBack
        /// </summary>
        public const string driverAnimator_IsBack = "IsBack";

        /// <summary>
        /// 운전자 애니메이터의 애니메이션의 Blend TX 값.
        /// </summary>
        public const string driverAnimator_RiderTurnRatio = "RiderTurnRatio";
        #endregion Shooter

        #region 차량

        /// <summary>
        /// 차량의 "승객" 소켓 명 Prefix
        /// </summary>
        public const string car_Socket_Passenger_Prefix = "Socket_Passenger";

        /// <summary>
        /// 차량의 "운전자" 소켓 명 Prefix
        /// </summary>
        public const string car_Socket_Driver_Prefix = "Socket_Driver";

        /// <summary>
        /// 차량의 바디 명 Prefix
        /// </summary>
        public const string car_Body_Prefix = "Body";

        /// <summary>
        /// 차량 타이어 명 Prefix
        /// </summary>
        public const string car_Tire_Prefix = "Tire";

        /// <summary>
        /// 차량 전면 타이어 명 Prefix
        /// </summary>
        public const string car_Front_Tire_Prefix = "Tire_F";

        /// <summary>
        /// 차량 후면 타이어 명 Prefix
        /// </summary>
        public const string car_Back_Tire_Prefix = "Tire_B";

        /// <summary>
        /// 차량 전면 연기 타이어 명 Prefix
        /// </summary>
        public const string car_Front_Effect_Tire_Prefix = "EFF_Tire_F";

        /// <summary>
        /// 차량 불판 타이어 명 Prefix
        /// </summary>
        public const string car_Back_Effect_Tire_Prefix = "EFF_Tire_B";

        /// <summary>
        /// 차량의 앞 덮개 명 Prefix
        /// </summary>
        public const string car_Bonnet_Prefix = "Bonnet";

        /// <summary>
        /// 차량의 뒷 덮개 명 Prefix
        /// </summary>
        public const string car_Trunk_Prefix = "Trunk";

        /// <summary>
        /// 차량의 충돌 명 Prefix
        /// </summary>
        public const string car_Hit_Prefix = "HitBox";

        /// <summary>
        /// 차량의 스페어타이어 명 Prefix
        /// </summary>
        public const string car_SpareTire_Prefix = "SpareTire";

        /// <summary>
        /// 차량의 범퍼B 명 Prefix
        /// </summary>
        public const string car_Bumper_B_Prefix = "Bumper_B";

        /// <summary>
        /// 차량의 범퍼F 명 Prefix
        /// </summary>
        public const string car_Bumper_F_Prefix = "Bumper_F";
        #endregion 차량

        #region 이벤트 오브젝트

        /// <summary>
        /// "렉카 차량" 애니메이터의 "충돌" 트리거 명.
        /// </summary>
        public const string goldTruck_Animator_TrigHit = "TrigHit";

        /// <summary>
        /// "렉카 차량" 애니메이터의 "파괴" 트리거 명.
        /// </summary>
        public const string goldTruck_Animator_TrigBreak = "TrigBreak";

        /// <summary>
        /// "장애물" 애니메이터의 "파괴" 트리거 명.
        /// </summary>
        public const string propAnimator_TrigBreak = "TrigBreak";
        #endregion 이벤트 오브젝트

        #region AI 키 값 글로벌 이벤트 명 등 위치 고정되는 명칭들

        #region Event

        /// <summary>
        /// 맵에서 발생한 이벤트의 type명
        /// </summary>
        public const string ai_event_type = "ai_event_type";

        /// <summary>
        /// 맵에서 발생한 이벤트의 적 명
        /// </summary>
        public const string ai_event_enemy = "ai_event_enemy";

        #endregion Event

        #region Action

        /// <summary>
        /// Stand Up 동작 명
        /// </summary>
        public const string shooter_ai_action_standup = "standup";

        /// <summary>
        /// Sit Down 동작 명
        /// </summary>
        public const string shooter_ai_action_sitdown = "sitdown";

        /// <summary>
        /// Use Skill 동작 명
        /// </summary>
        public const string shooter_ai_action_useskill = "useskill";

        #endregion Action

        #region BT에서 사용되는 바인드 값 명

        /// <summary>
        /// 스킬01 사용 조건 명
        /// </summary>
        public const string shooter_ai_bt_bind_skill_01 = "bind_skill_01";

        /// <summary>
        /// 스킬02 사용 조건 명
        /// </summary>
        public const string shooter_ai_bt_bind_skill_02 = "bind_skill_02";

        /// <summary>
        /// 스킬03 사용 조건 명
        /// </summary>
        public const string shooter_ai_bt_bind_skill_03 = "bind_skill_03";

        /// <summary>
        /// 스킬04 사용 조건 명
        /// </summary>
        public const string shooter_ai_bt_bind_skill_04 = "bind_skill_04";

        /// <summary>
        /// 스킬05 사용 조건 명
        /// </summary>
        public const string shooter_ai_bt_bind_skill_05 = "bind_skill_05";

        /// <summary>
        /// 총기 교체 1 BT 바인드 문자열
        /// </summary>
        public const string shooter_ai_bt_bind_gun_swap_01 = "bind_gun_swap_01";

        /// <summary>
        /// 총기 교체 2 BT 바인드 문자열
        /// </summary>
        public const string shooter_ai_bt_bind_gun_swap_02 = "bind_gun_swap_02";

        #endregion BT에서 사용되는 바인드 값 명

        #endregion AI 키 값 글로벌 이벤트 명 등 위치 고정되는 명칭들

        #region UI_Ingame 관련 텍스트 리소스

        /// <summary>
        /// 총기 잠금 스프라이트 명
        /// </summary>
        public const string gun_option_lock_sprite = "Icon_perkLock";

        /// <summary>
        /// 총기 슬롯 스프라이트 명 Prefix
        /// </summary>
        public const string ui_gun_slot_sprite_name_prefix = "Icon_Slot_";

        /// <summary>
        /// 업그레이드 능력치 강화 색상
        /// </summary>
        public const string ui_upgrade_stat_color = "D12B43";

        /// <summary>
        /// 강탈에서 상대 정보 창을 클릭할 때 출력되는 아이콘 ui 프리팹명
        /// </summary>
        public const string ui_robbery_caricon_prefab = "RobberyCarUI";

        /// <summary>
        /// 전투 시작 이미지 명
        /// </summary>
        public const string ui_battle_start = "BattleStart_";

        /// <summary>
        /// 전투 승리 이미지 명
        /// </summary>
        public const string ui_battle_victory = "Victory_";

        /// <summary>
        /// 소모품 효과 이펙트 "포션" 프리팹 명 Prefix
        /// </summary>
        public const string item_consumeable_potion_effect = "Heal";

        /// <summary>
        /// 소모품 효과 이펙트 "수리 키트" 프리팹 명 Prefix
        /// </summary>
        public const string item_consumeable_repairkit_effect = "fx_repair_01";

        /// <summary>
        /// 소모품 효과 이팩트 "스팀팩" 프리팹 명 Prefix
        /// </summary>
        public const string item_consumeable_stimpack_effect = "fx_rage";

        /// <summary>
        /// 아이템 상점 전용 카테고리 리소스의 명
        /// </summary>
        public const string item_shop_category_potion = "Potion";

        /// <summary>
        /// 아이템 상점 전용 카테고리 리소스의 명
        /// </summary>
        public const string item_shop_category_repair = "Repair";

        /// <summary>
        /// 아이템 상점 전용 카테고리 리소스의 명
        /// </summary>
        public const string item_shop_category_stimpack = "Stimpack";



        /// <summary>
        /// 아이템 상점 전용 카테고리 리소스의 명
        /// </summary>
        public const string item_shop_category_grenade = "Grenade";


        /// <summary>
        /// 아이템 상점 전용 카테고리 리소스의 명
        /// </summary>
        public const string item_shop_category_acidGrenade = "AcidGrenade";

        /// <summary>
        /// 아이템 상점 전용 카테고리 리소스의 명
        /// </summary>
        public const string item_shop_category_flashbang = "Flashbang";

        /// <summary>
        /// 아이템 상점 전용 카테고리 리소스의 명
        /// </summary>
        public const string item_shop_category_molotov = "Molotov";

        /// <summary>
        /// PVP AI 전투 전용 InGame ResourceID
        /// </summary>
        public const string map_pvp_ai_battle_name = "DuelG";

        /// <summary>
        /// PVP 전투 전용 InGame ResourceID
        /// </summary>
        public const string map_pvp_battle_name = "DuelG";

        /// <summary>
        /// 강탈 전투 전용 InGame ResourceID
        /// </summary>
        public const string map_robbery_battle_name = "DuelG";

        /// <summary>
        /// 이벤트 전투 전용 InGame ResourceID
        /// </summary>
        public const string map_truck_battle_name = "Truck_G";
        #endregion UI_Ingame 관련 텍스트 리소스


        /// <summary>
        /// Category names shared by several systems; changing one alters every lookup that uses it.
        /// </summary>
        public const string Car = "Car";
        public const string Character = "Character";
        public const string Costume = "Costume";

        /// <summary>
        /// 사운드 그룹 "SFX"
        /// </summary>
        public const string sound_group_SFX = "SFX";

        /// <summary>
        /// 사운드 그룹 "BGM"
        /// </summary>
        public const string sound_group_BGM = "BGM";

        /// <summary>
        /// 사운드 그룹 "Gun"
        /// </summary>
        public const string sound_group_GUN = "Gun";

        /// <summary>
        /// 사운드 그룹 "Voice"
        /// </summary>
        public const string sound_group_VOICE = "Voice";

        /// <summary>
        /// 사운드 그룹 "Effect"
        /// </summary>
        public const string sound_group_EFFECT = "Effect";

        /// <summary>
        /// 사운드 그룹 "UI_Sound"
        /// </summary>
        public const string sound_group_UISOUND = "UI_Sound";

        /// <summary>
        /// A child-object name. Lookups by name return nothing when no object has it, so callers
        /// get no result if models do not use this exact name.
        /// </summary>
        public const string model = "Model";

        /// <summary>
        /// The name of the aim-line object on guns. The value is lowercase and must match in case
        /// too.
        /// </summary>
        public const string gunDirLine = "line";

        /// <summary>
        /// Prefix for portrait sprite names. The full name is built from this prefix plus a suffix
        /// added by callers, so the trailing underscore must stay.
        /// </summary>
        public const string potraitPreFix = "ICO_Ingame_";

        /// <summary>
        /// A marker string compared against data. Every place it is written and compared must use
        /// this exact text.
        /// </summary>
        public const string deleted = "deleted";

        /// <summary>
        /// Localization label keys. The value is the key, and the table must hold an entry under
        /// this name.
        /// </summary>
        public const string Label_Restart_Info_Desc = "Label_Restart_Info_Desc";

        /// <summary>
        /// A static array, so unlike the constants it is mutable and shared by all callers. Entries
        /// are picked by position, so reordering or inserting entries changes which sprite each
        /// index shows.
        /// </summary>
        public static string[] ui_sprite_currency = 
        { 
            "BlackMoney_Ico", 
            "Money_Ico", 
            "Cash_Ico" 
        };

        /// <summary>
        /// Popup and label keys looked up in the localization table. The identifier and the value
        /// must stay identical to the table entry.
        /// </summary>
        public const string Purchase_Failed = "Purchase_Failed";

        public const string Popup_Info_Cupon_Reward = "Popup_Info_Cupon_Reward";

        /// <summary>
        /// These three restriction popups match the Restrict login FSM events further down.
        /// </summary>
        public const string Popup_Info_Account_Unlimit_Restrict = "Popup_Info_Account_Unlimit_Restrict";
        public const string Popup_Info_Account_Period_Restrict = "Popup_Info_Account_Period_Restrict";
        public const string Popup_Info_Account_Sleep_Restrict = "Popup_Info_Account_Sleep_Restrict";


        /// <summary>
        /// A stored key. Renaming it loses the value already saved under the old name.
        /// </summary>
        public const string HighestUserID = "HighestUserID";

        /// <summary>
        /// Five sprite names. Entries are picked by index, so the order and the count matter to
        /// callers.
        /// </summary>
        public static string[] ui_sprite_smart = 
        { 
            "Font_S", 
            "Font_M", 
            "Font_A", 
            "Font_R", 
            "Font_T" 
        };

        #region 총기 관련 스탯

        /// <summary>
        /// 총기 스탯 아이콘 스프라이트
        /// </summary>
        public static string[] ui_sprite_gun_stat =
        {
            /// <summary>
            /// 공격력
            /// </summary>
            "UI_TapDamageGray",
            /// <summary>
            /// 발사 속도
            /// </summary>
            "UI_TapFirerateGray",
            /// <summary>
            /// 안정성
            /// </summary>
            "UI_TapStabilityGray",
            /// <summary>
            /// 장전 속도
            /// </summary>
            "UI_TapReloadGray",
            /// <summary>
            /// 관통
            /// </summary>
            "UI_TapPiercingGray"
        };

        #endregion 총기 관련 스탯

        #region 차량 강화 스탯

        /// <summary>
        /// 차량 강화 스탯 아이콘 스프라이트
        /// </summary>
        public static string[] ui_sprite_car_stat =
        {
            /// <summary>
            /// 체력
            /// </summary>
            "UI_TapCarHPGray",
            /// <summary>
            /// 차체 방어력
            /// </summary>
            "UI_TapCarArmorGray",
            /// <summary>
            /// 엔진 방어력
            /// </summary>
            "UI_TapCarcoreArmorGray",
            /// <summary>
            /// 기동성
            /// </summary>
            "UI_TapMobilityGray"
        };

        #endregion 차량 강화 스탯

        #region FSM Event 명

        #region Character / Minion

        /// <summary>
        /// "캐릭터 혹은 미니언 Die" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Shooter_Die = "cmd_Shooter_Die";

        /// <summary>
        /// "캐릭터 혹은 미니언 Crouch" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Shooter_Crouch = "cmd_Shooter_Crouch";

        /// <summary>
        /// "캐릭터 혹은 미니언 Stand" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Shooter_Stand = "cmd_Shooter_Stand";

        /// <summary>
        /// "캐릭터 혹은 미니언 Crouch 강제" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Shooter_ForceCrouch = "cmd_Shooter_ForceCrouch";

        /// <summary>
        /// "캐릭터 혹은 미니언 Stand 강제" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Shooter_ForceStand = "cmd_Shooter_ForceStand";

        /// <summary>
        /// "캐릭터 혹은 미니언 Idle" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Shooter_Idle = "cmd_Shooter_Idle";

        /// <summary>
        /// "캐릭터 혹은 미니언 Idle 강제" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Shooter_Idle_Force = "cmd_Shooter_Idle_Force";

        /// <summary>
        /// "캐릭터 혹은 미니언 Skill" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Shooter_Skill = "cmd_Shooter_Skill";

        /// <summary>
        /// "캐릭터 혹은 미니언 Skill 강제" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Shooter_Skill_Force = "cmd_Shooter_Skill_Force";

        #endregion Character / Minion

        #region 특수 커맨드들

        /// <summary>
        /// "캐릭터 혹은 미니언 Crouch" 이벤트 FSM Event 명
        /// </summary>
        public const string FSM_On_Shooter_Crouch = "OnCrouch";

        /// <summary>
        /// "캐릭터 혹은 미니언 Stand" 이벤트 FSM Event 명
        /// </summary>
        public const string FSM_On_Shooter_Stand = "OnStand";

        #endregion 특수 커맨드들

        #region Gun

        /// <summary>
        /// "총기 Idle" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Gun_Idle = "cmd_Gun_Idle";

        /// <summary>
        /// "총기 Idle 강제" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Gun_Idle_Force = "cmd_Gun_Idle_Force";

        /// <summary>
        /// "총기 Pack" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Gun_Pack = "cmd_Gun_Pack";

        /// <summary>
        /// "총기 Pack 강제" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Gun_Pack_Force = "cmd_Gun_Pack_Force";

        /// <summary>
        /// "총기 Reload" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Gun_Reload = "cmd_Gun_Reload";

        /// <summary>
        /// "총기 Reload 강제" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Gun_Reload_Force = "cmd_Gun_Reload_Force";

        /// <summary>
        /// "총기 ReloadBreak" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Gun_ReloadBreak = "cmd_Gun_ReloadBreak";

        /// <summary>
        /// "총기 ReloadBreak 강제" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Gun_ReloadBreak_Force = "cmd_Gun_ReloadBreak_Force";

        /// <summary>
        /// "총기 Reload Break에서 전환시 Fire" 커맨드 FSM Event 명
        /// </summary>
        public const string cmd_Gun_ReloadBreak_Fire = "cmd_Gun_ReloadBreak_Fire";

        /// <summary>
        /// "총기 Trigger" 커맨드 FSM 이벤트 명
        /// </summary>
        public const string FSM_cmd_Gun_Trigger = "cmd_Gun_Trigger";

        /// <summary>
        /// "총기 Trigger 강제" 커맨드 FSM 이벤트 명
        /// </summary>
        public const string FSM_cmd_Gun_Trigger_Force = "cmd_Gun_Trigger_Force";

        /// <summary>
        /// "총기 Detrigger" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Gun_Detrigger = "cmd_Gun_Detrigger";

        /// <summary>
        /// "총기 Detrigger 강제" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Gun_Detrigger_Force = "cmd_Gun_Detrigger_Force";

        /// <summary>
        /// "총기 Unpack" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Gun_Unpack = "cmd_Gun_Unpack";

        /// <summary>
        /// "총기 Unpack 강제" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Gun_Unpack_Force = "cmd_Gun_Unpack_Force";

        /// <summary>
        /// "총기 Die 강제" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Gun_Die_Force = "cmd_Gun_Die_Force";

        /// <summary>
        /// "총기 Fire" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Gun_Fire = "cmd_Gun_Fire";

        /// <summary>
        /// "총기 Fire 강제" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Gun_Fire_Force = "cmd_Gun_Fire_Force";

        /// <summary>
        /// "총기 발사 취소" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Gun_Cancle_Fire = "cmd_Gun_Cancle_Fire";

        /// <summary>
        /// "총기 Zoom In" 커맨드 FSM 이벤트 명
        /// </summary>
        public const string FSM_cmd_Gun_Zoom_In = "cmd_Gun_Zoom_In";

        /// <summary>
        /// "총기 Zoom In 강제" 커맨드 FSM 이벤트 명
        /// </summary>
        public const string FSM_cmd_Gun_Zoom_In_Force = "cmd_Gun_Zoom_In_Force";

        /// <summary>
        /// "총기 Zoom Out" 커맨드 FSM 이벤트 명
        /// </summary>
        public const string FSM_cmd_Gun_Zoom_Out = "cmd_Gun_Zoom_Out";

        /// <summary>
        /// "총기 Zoom Out 강제" 커맨드 FSM 이벤트 명
        /// </summary>
        public const string FSM_cmd_Gun_Zoom_Out_Force = "cmd_Gun_Zoom_Out_Force";

        #endregion Gun

        #region Gun Variables

        /// <summary>
        /// "총기 Reload 후 전이 대상 판단 FSM bool 변수" 변수 명
        /// </summary>
        public const string FSM_Var_Gun_CheckReload = "CheckReload";

        /// <summary>
        /// "총기 Swap후 전이 대상 판단 FSM bool 변수" 변수 명
        /// </summary>
        public const string FSM_Var_Gun_CheckSwap = "CheckSwap";

        /// <summary>
        /// "총기 UnpackGunID 판단 FSM int 변수" 변수 명
        /// </summary>
        public const string FSM_Var_Gun_UnpackGunId = "UnpackGunID";

        #endregion Gun Variables

        #region Skill

        /// <summary>
        /// "액티브 Skill Cool" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Skill_Cool = "cmd_Skill_Cool";

        /// <summary>
        /// "액티브 Skill Cool 강제" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Skill_Cool_Force = "cmd_Skill_Cool_Force";

        /// <summary>
        /// "액티브 Skill CoolReady" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Skill_CoolReady = "cmd_Skill_CoolReady";

        /// <summary>
        /// "액티브 Skill Coolready 강제" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Skill_CoolReady_Force = "cmd_Skill_CoolReady_Force";

        /// <summary>
        /// "액티브 Skill Ready" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Skill_Ready = "cmd_Skill_Ready";

        /// <summary>
        /// "액티브 Skill Ready 강제" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Skill_Ready_Force = "cmd_Skill_Ready_Force";

        /// <summary>
        /// "액티브 Skill DoSkill" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Skill_DoSkill = "cmd_Skill_DoSkill";

        /// <summary>
        /// "액티브 Skill DoSkill 강제" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Skill_DoSkill_Force = "cmd_Skill_DoSkill_Force";

        /// <summary>
        /// "액티브 Skill Coolready 중지" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Skill_Cancle_CoolReady = "cmd_Skill_Cancle_CoolReady";

        /// <summary>
        /// "액티브 Skill Coolready 중지 강제" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Skill_Cancle_CoolReady_Force = "cmd_Skill_Cancle_CoolReady_Force";

        /// <summary>
        /// "액티브 Cancle_Ready" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Skill_Cancle_Ready = "cmd_Skill_Cancle_Ready";

        /// <summary>
        /// "액티브 Cancle_Ready 강제" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Skill_Cancle_Ready_Force = "cmd_Skill_Cancle_Ready_Force";

        /// <summary>
        /// "액티브 Skill End" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Skill_End = "cmd_Skill_End";

        /// <summary>
        /// "액티브 Skill End 강제" 커맨드 FSM Event 명
        /// </summary>
        public const string FSM_cmd_Skill_End_Force = "cmd_Skill_End_Force";

        /// <summary>
        /// "Shooter Stand 전이 FSM bool 변수" 변수 명
        /// </summary>
        public const string FSM_Var_Shooter_ToStand = "toStand";

        #endregion Skill

        #endregion FSM Event 명

        #region UI
        /// <summary>
        /// 손상된 이미지 명 - 앞범퍼
        /// </summary>
        public const string UI_DamageCar_destroy01_OBJ_Name = "DamageCar_destroy01(Clone)";
        /// <summary>
        /// 손상된 이미지 명 - 뒷범퍼
        /// </summary>
        public const string UI_DamageCar_destroy02_OBJ_Name = "DamageCar_destroy02(Clone)";
        /// <summary>
        /// 손상된 이미지 명 - 전체
        /// </summary>
        public const string UI_DamageCar_destroy03_OBJ_Name = "DamageCar_destroy03(Clone)";

        #endregion UI

        /// <summary>
        /// Names of scene objects or components. These must match the objects' names exactly.
        /// </summary>
        public const string ingameCameraManager = "InGameCameraManager";
        public const string ingameMainCamera = "InGameMainCamera";
        /// <summary>
        /// The identifier spells it "sinematic", while the value is "CinematicCamera". Matching
        /// uses the value.
        /// </summary>
        public const string sinematicCamera = "CinematicCamera";
        public const string cityCamera = "CityCamera";


        /// <summary>
        /// Prefab and component names for the skill and status-effect system. They must match the
        /// asset names that are loaded.
        /// </summary>
        public const string skillbase = "SkillBasePrefab";
        public const string statusEffectBase = "StatusEffectBase";

	    /// <summary>
	    /// This line is indented with a tab, unlike the rest; the value is unaffected.
	    /// </summary>
	    public const string statusEffectAction = "StatusEffectAction";
        public const string statusEffectCondition = "StatusEffectCondition";

        /// <summary>
        /// A status-effect action name. It must match the name the status-effect system looks up.
        /// </summary>
        public const string SE_Action = "SE_Action";

        /// <summary>
        /// Start, Update and End name the three condition phases. Each value must match its phase
        /// name in the status-effect assets.
        /// </summary>
        public const string SE_Condition_Start = "SE_Condition_Start";
        public const string SE_Condition_Update = "SE_Condition_Update";
        public const string SE_Condition_End = "SE_Condition_End";

        /// <summary>
        /// Condition names used by status-effect scripts. These values do not repeat the
        /// identifier, for example Scr_HeadCri maps to "HitMyheadCri", with a lowercase "h" in
        /// "head".
        /// </summary>
        public const string Scr_HitMyShooter = "HitMyShooter";
        public const string Scr_HitMyCar = "HitMyCar";
        public const string Scr_LowHP = "LowHP";
        public const string Scr_HeadCri = "HitMyheadCri";

        #region Battle FSM Event 명

        /// <summary>
        /// FSM 내의 myPlayer 변수에 내 플레이어를 저장하기 위한 키워드
        /// </summary>
        public const string FSM_MyPlayer = "myPlayer";

        /// <summary>
        /// FSM 내의 oppPlayer 변수에 상대 플레이어를 저장하기 위한 키워드
        /// </summary>
        public const string FSM_OppPlayer = "oppPlayer";

        /// <summary>
        /// FSM 내의 BattleCutscene  FSM 명
        /// </summary>
        public const string FSM_BattleCutscene = "BattleCutscene";

        /// <summary>
        /// FSM 내의 승자 랭크 정보를 위해 사용하는 키워드
        /// </summary>
        public const string FSM_EndBattle_WinnerPlayer = "WinnerPlayer";

        /// <summary>
        /// FSM 내의 패자 랭크 정보를 위해 사용하는 키워드
        /// </summary>
        public const string FSM_EndBattle_LoserPlayer = "LoserPlayer";

        /// <summary>
        /// 배틀 승자의 TeamNum 정보가 들어가 있다. 0,1 이면 유저팀 2,3 이면 상대팀
        /// </summary>
        public const string FSM_EndBattle_WinnerTeamNum = "WinnerTeamNum";

        /// <summary>
        /// 배틀 패자의 TeamNum 정보가 들어가 있다. 0,1 이면 유저팀 2,3 이면 상대팀
        /// </summary>
        public const string FSM_EndBattle_LoserTeamNum = "LoserTeamNum";

        /// <summary>
        /// Enum BattleEndType 을 Int parse 하여 집어넣은 값.
        /// </summary>
        public const string FSM_EndBattle_BattleEndType = "BattleEndType";


        /// <summary>
        /// 이벤트 연출 "승리" FSM 이벤트 명
        /// </summary>
        public const string FSM_Event_WinType = "WIN_TYPE";

        /// <summary>
        /// 이벤트 연출 "패배" FSM 이벤트 명
        /// </summary>
        public const string FSM_Event_LoseType = "LOSE_TYPE";

        /// <summary>
        /// 이벤트 연출 "도주" FSM 이벤트 명
        /// </summary>
        public const string FSM_Event_RunAway = "RUNAWAY_TYPE";

        /// <summary>
        /// 이벤트 연출 "딜레이 끊김" FSM 이벤트 명
        /// </summary>
        public const string FSM_Event_DisconnectDelay = "DISCONNECT_DELAY_TYPE";

        /// <summary>
        /// PlayerCutscene 실행용 
        /// </summary>
        public const string PlayerCutscene_Normal = "PlayerCutscene_Normal";

        /// <summary>
        /// GameManager_Battle 에 넣어지는 FSM Owner Key - OwnerPlayer
        /// </summary>
        public const string FSM_OwnerPlayer = "OwnerPlayer";

        /// <summary>
        /// FSM Beacon 명
        /// </summary>
        public const string CBT_PlayerCutscene_beacon = "PlayerCutscene_beacon";

        #endregion Battle FSM Event 명

        #region CBT

        /// <summary>
        /// 만족도 조사를 위한 url
        /// </summary>
        public const string CBT_Survey_URL = "https://survey.example/forms/cbt";

        #endregion CBT

        #region FSM Login 내부

        /// <summary>
        /// 내부 처리에 실패한 경우.
        /// </summary>
        public const string FSM_LoginPrepare_Event_Fail = "FAIL";

        /// <summary>
        /// 내부 처리에 실패한 경우.
        /// </summary>
        public const string FSM_Login_Event_Fail = "FAIL";

        /// <summary>
        /// 게임 센터에 로그인하지 못한 경우.
        /// </summary>
        public const string FSM_Login_Event_GameCenterFail = "FAIL_GAMECENTER";

        /// <summary>
        /// 계정 정보로 로그인이 가능한 경우.
        /// </summary>
        public const string FSM_Login_Event_AutoLoginType = "AUTO_LOGIN";

        /// <summary>
        /// 계정 정보가 없어 플랫폼 확인 버튼을 누르는 동작이 필요한 경우.
        /// </summary>
        public const string FSM_Login_Event_ManualLoginType = "MANUAL_LOGIN";

        /// <summary>
        /// 유저 정보가 없는 경우.
        /// </summary>
        public const string FSM_Login_Event_NeedAccount = "NEED_ACCOUNT";

        /// <summary>
        /// 게임 센터 로그인이 필요한 경우.
        /// </summary>
        public const string FSM_Login_Event_NeedGamecenterAccount = "NEED_GAMECENTER_ACCOUNT";

        /// <summary>
        /// FB 계정을 생성하지 못하는 계정단계에서 load
        /// </summary>
        public const string FSM_Login_Event_CannotCreateFBAccount = "CANNOT_CREATE_FB_ACCOUNT";

        /// <summary>
        /// 계정 제재 - 기간 정지.
        /// </summary>
        public const string FSM_Login_Event_RestrictPeriod = "ACCOUNT_RESTRICTION_PERIOD";

        /// <summary>
        /// 계정 제재 - 영구 정지.
        /// </summary>
        public const string FSM_Login_Event_RestrictUnlimit = "ACCOUNT_RESTRICTION_UNLIMIT";

        /// <summary>
        /// 계정 제재 - 수면 시간.
        /// </summary>
        public const string FSM_Login_Event_RestrictSleep = "ACCOUNT_RESTRICTON_SLEEP";

        /// <summary>
        /// 회원 탈퇴 - 기간 정지.
        /// </summary>
        public const string FSM_Login_Event_WithdrawPeriod = "ACCOUNT_WITHDRAWAL_PERIOD";

        /// <summary>
        /// 취소
        /// </summary>
        public const string FSM_Login_Event_Cancle = "CANCLE";

        /// <summary>
        /// 회원 탈퇴 취소
        /// </summary>
        public const string FSM_Login_Event_Cancle_Withdrawal = "CANCLE_WITHDRAWAL";

        /// <summary>
        /// Sleep 알림
        /// </summary>
        public const string FSM_Login_Event_Cancle_Sleep = "CANCLE_SLEEP";

        /// <summary>
        /// "다시 로그인 해주세요!"
        /// </summary>
        public const string Popup_Info_Relogin_Platform = "Popup_Info_Relogin_Platform";

        /// <summary>
        /// "계정 연동 오류 혹은 사용자 취소 -> 게임종료"
        /// </summary>
        public const string Popup_Info_EndGame_Platform = "Popup_Info_EndGame_Platform";

        /// <summary>
        /// FSM Login 에 입력할 platform 값
        /// </summary>
        public const string FSM_Login_Platform = "LOGINPLATFORM";

        /// <summary>
        /// Label_Platform_Google
        /// </summary>
        public const string Label_Platform_Google = "Label_Platform_Google";

        /// <summary>
        /// Label_Platform_Gamecenter
        /// </summary>
        public const string Label_Platform_Gamecenter = "Label_Platform_Gamecenter";

        /// <summary>
        /// Label_Platform_Facebook
        /// </summary>
        public const string Label_Platform_Facebook = "Label_Platform_Facebook";

        #endregion FSM Login 내부

        #region 계정 이전 FSM Event 명

        /// <summary>
        /// 이전 대상 계정이 없는 경우
        /// </summary>
        public const string FSM_MoveAccount_Event_Empty_TargetAccount = "EMPTY_TARGET_ACCOUNT";

        /// <summary>
        /// 이전 대상으로 지정한 계정에 이미 계정 정보가 존재하는 경우
        /// </summary>
        public const string FSM_MoveAccount_Event_Exist_TargetAccount = "EXIST_TARGET_ACCOUNT";

        /// <summary>
        /// 실패한 경우
        /// </summary>
        public const string FSM_MoveAccount_Event_Fail = "FAIL";

        /// <summary>
        /// 페이스북으로 계정 이전을 시도하는 경우
        /// </summary>
        public const string FSM_MoveAccount_Event_Move_Facebook = "MOVE_FACEBOOK";

        /// <summary>
        /// 게임센터로 계정 이전을 시도하는 경우
        /// </summary>
        public const string FSM_MoveAccount_Event_Move_GameCenter = "MOVE_GAMECENTER";

        /// <summary>
        /// 구글로 계정 이전을 시도하는 경우
        /// </summary>
        public const string FSM_MoveAccount_Event_Move_Google = "MOVE_GOOGLE";

        /// <summary>
        /// 이전 대상 계정의 레벨
        /// </summary>
        public const string FSM_MoveAccount_Variable_TargetAccount_Lv = "TargetAccountLv";

        /// <summary>
        /// 이전 대상 계정의 닉네임
        /// </summary>
        public const string FSM_MoveAccount_Variable_TargetAccount_NickName = "TargetAccountNickName";

        /// <summary>
        /// 이전할 플랫폼
        /// </summary>
        public const string FSM_MoveAccount_Variable_TargetPlatform = "TargetPlatform";

        #endregion 계정 이전 FSM Event 명

        #region 계정 이전 Desc 설명 문구

        /// <summary>
        /// "계정 이전" 구글
        /// </summary>
        public const string Label_Account_MoveAccount_Google = "Label_Account_MoveAccount_Google";

        /// <summary>
        /// "계정 이전" 게임센터
        /// </summary>
        public const string Label_Account_MoveAccount_GameCenter = "Label_Account_MoveAccount_GameCenter";

        /// <summary>
        /// "계정 이전" 페이스북
        /// </summary>
        public const string Label_Account_MoveAccount_Facebook = "Label_Account_MoveAccount_Facebook";

        /// <summary>
        /// "이전할 계정을 확인해 주세요." 구글
        /// </summary>
        public const string Label_Account_InterLocked_Google = "Label_Account_InterLocked_Google";

        /// <summary>
        /// "이전할 계정을 확인해 주세요." 게임센터
        /// </summary>
        public const string Label_Account_InterLocked_GameCenter = "Label_Account_InterLocked_GameCenter";

        /// <summary>
        /// "이전할 계정을 확인해 주세요." 페이스북
        /// </summary>
        public const string Label_Account_InterLocked_Facebook = "Label_Account_InterLocked_Facebook";

        /// <summary>
        /// "이전할 계정 정보 확인" 팝업 - 이미 계정 정보가 존재하는 경우
        /// </summary>
        public const string Popup_Info_Interlock_Already_Exist_Acctout = "Popup_Info_Interlock_Already_Exist_Acctout";

        /// <summary>
        /// "이전할 계정 정보 확인" 팝업 - 계정 정보가 없는 경우
        /// </summary>
        public const string Popup_Info_Interlock_Complete_Acctout = "Popup_Info_Interlock_Complete_Acctout";

        /// <summary>
        /// "계정 이전 완료" 팝업
        /// </summary>
        public const string Popup_info_Complete_InterLock = "Popup_info_Complete_InterLock";

        /// <summary>
        /// "계정 이전 실패" 팝업
        /// </summary>
        public const string Popup_info_InterLock_Platform_Login_Fail = "Popup_info_InterLock_Platform_Login_Fail";

        /// <summary>
        /// "iOS 게임센터 연동 계정으로 이전하는 경우 Cloud Save가 초기화 됩니다." 팝업
        /// </summary>
        public const string Popup_warning_Mapping_To_IOSGuestAccount = "Popup_warning_Mapping_To_IOSGuestAccount";

        /// <summary>
        /// "이미 연동한 게임 계정이 존재합니다." 팝업
        /// </summary>
        public const string Popup_Info_Already_Exist_GameCenter_Acctout = "Popup_Info_Already_Exist_GameCenter_Acctout";

        #endregion 계정 이전 Desc 설명 문구

        /// <summary>
        /// 에물레이터에서 유저 정보만 공룩 할 시 (PVP) 쓰일 텍스트
        /// </summary>
        public const string Popup_Info_Emulator_Cannot_Pvp = "Popup_Info_Emulator_Cannot_Pvp";
    }
}
