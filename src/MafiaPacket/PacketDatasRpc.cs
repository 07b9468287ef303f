/*
 * Shared battle codes for attack and defense kinds, end states, errors, match results, battle
 * types, buffs, last-damage sources, game modes and spawn kinds.
 */
namespace MafiaPacket
{
    public enum AttackTypeEnum
    {
        AtkInitial = 0,
        AtkNormal = 10,
        AtkCritical = 20
    }

    public enum BattleEndState
    {
        Normal = 0,
        /// <summary>
        /// Disconnect and Disconnect_Delay take 1 and 2 implicitly after Normal.
        /// </summary>
        Disconnect,
        Disconnect_Delay
    }

    /// <summary>
    /// Errors group by thousand: room and connection codes in the 1000s, user and status codes in
    /// the 2000s, battle info at 3001.
    /// </summary>
    public enum BattleErrorCode
    {
        ErrorOK = 0,
        ErrorJoinRoomID = 1001,
        ErrorReadyRoomID = 1002,
        ErrorPlayerID = 1003,
        ErrorRMIID = 1004,
        ErrorRedisConnection = 1100,
        ErrorReadBattleUserInfo = 2001,
        ErrorJoinStatus = 2002,
        ErrorReadyStatus = 2003,
        ErrorIngameStatus = 2004,
        ErrorPVEInit = 2005,
        ErrorOverWaiting = 2006,
        ErrorBattleInfo = 3001,
    };
    
	/// <summary>
	/// Values are sparse, so they cannot serve as a contiguous index; NONE is -1.
	/// </summary>
	public enum BattleType
    {
        NONE = -1,
        Tutorial = 0,
        PVP_User = 1,
        PVP_AI = 4,
        PVE_TableBattle = 7,
        PVP_FamilyBattle = 8,
        PVP_Friendlybattle = 9,
        PVE_Story = 10,
        PVE_Sponsor = 101,
        Normal_AI = 200,
        PVP_Challenge = 201,
        PVP_Challenge_AI = 220,
        PVP_AI_Test = 1000,
        PVP_CoOp = 1001,
        PVE_Test = 2001,
        PVE_Local_Test = 3000,
    }
    
	public enum BuffType
    {
        Motolov = 1,
        Acid = 2,
        Stimpack = 3,
        TestDoT = 20,
    }

    /// <summary>
    /// Defense codes group by hundred: 100s shooter parts, 200 driver, 300s car parts, 400 critical
    /// body, 999 shield.
    /// </summary>
    public enum DefenseTypeEnum
    {
        DefInitial = 0,
        DefShooterHead = 100,
        DefShooterBody = 110,
        DefDriver = 200,
        DefCarEngine = 300,
        DefCarBody = 310,
        DefCriticalBody = 400,
        DefShield = 999
    }

	public enum EnumLastDamageInfo
	{
		/// <summary>
		/// Later members number 1 to 6 in order, so LDI_DRIVER is 5.
		/// </summary>
		LDI_NONE = 0,
		LDI_GUN,
		LDI_SKILL,
		LDI_STATUSEFFECT,
		LDI_ENGINFIRE,
		LDI_DRIVER,
		LDI_TIMEOVER
	}

    /// <summary>
    /// Implicit numbering makes PVP_FRIEND 10, and values differ from BattleType: PVP_AI is 2 here
    /// but 4 there.
    /// </summary>
    public enum GameMode
    {
        GAME_NONE = 0,
        PVP,
        PVP_AI,
        PVP_SPONSOR,
        PVP_FAMILY_FRIEND,
        PVE,
        PVE_SPONSOR,
        Normal_AI,
        PVP_CHALLENGE,
        PVP_CHALLENGE_AI,    //챌린지 PVP 테스트용
        PVP_FRIEND
    };

    public enum MatchErrorCode
    {
        ErrorOK = 0,
        FriendMatch_BattleType_Fail = 1000,
        FriendMatch_No_Room = 1001,
        FriendMatch_Already_Room_Exist = 1002
    }

    public enum SpawnTypeEnum
    {
        SpawnInitial = 0,
        User = 10,
        User_dressup = 11,
        User_ai = 12,
        Minion = 20
    }
}
