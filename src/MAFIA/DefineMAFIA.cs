/*
 * Enums for battle flow, login platform codes, match groups, startup states and mercenaries; they
 * hold values only.
 */
using UnityEngine;

namespace MAFIA
{
	public enum BattleState
	{
		None,
		Loading,
		LoadEnd,
		ReadyToGo,
		BattleStart,
		Duel,
		End,
	}

	public enum PELVEDEX_PLATFORM_CODE
	{
		/// <summary>
		/// None is 99, not 0, so a default(PELVEDEX_PLATFORM_CODE) of 0 matches no member.
		/// </summary>
		None = 99,

		forKaKao = 1,
		withNaver = 2,
		Facebook = 4,
		OneAccount = 5,
		GameCenter = 6,
		GooglePlay = 7,
	}

	public enum MATCH_GROUP
	{
		/// <summary>
		/// GROUP_1 is 0, so GROUP_n has value n - 1, and MAX_COUNT (10) equals the number of
		/// groups.
		/// </summary>
		GROUP_1 = 0,
		GROUP_2,
		GROUP_3,
		GROUP_4,
		GROUP_5,
		GROUP_6,
		GROUP_7,
		GROUP_8,
		GROUP_9,
		GROUP_10,

		MAX_COUNT
	}

	public enum MailTiltleState
	{
		/// <summary>
		/// Values rise in declaration order, from CheckPermission at 1 to Loading at 13, so ordered
		/// comparisons follow the listed sequence.
		/// </summary>
		None = 0,

		CheckPermission,
		LoadLocalData,
		CheckUDW,
		CheckMasterData,
		DownloadMasterData,
		DownloadMasterCDNData,
		DecompressMasterData,
		LoadMasterData,
		CheckAssetBundle,
		StartDownloadAssetBundle,
		PlatformLogin,
		WasLogin,
		Loading,
	}

	public enum MaxLevelState
	{
		CommonLevel,
		MaxLevel,
	}

	public enum MecenaryGrade
	{
		NONE = 0,

		NORMAL,
		SPECIAL,

		MAX_COUNT
	}

	public enum MecenaryStatus
	{
		MERCENARY_STATUS_AVAILABLE = 0,
		MERCENARY_STATUS_WORKING,
		MERCENARY_STATUS_CAPTURED,
		MERCENARY_STATUS_INJURED,

		MAX_COUNT
	}

	public enum MercenarySmart
	{
		Mercenary_S,
		Mercenary_M,
		Mercenary_A,
		Mercenary_R,
		Mercenary_T,
	}

	public enum ROBBERY_REWARD_TYPE
	{
		NONE = 0,

		/// <summary>
		/// DIRTYMONEY shares 0 with NONE, so GOLD is 1 and MAX_COUNT is 2.
		/// </summary>
		DIRTYMONEY = 0,
		GOLD,

		MAX_COUNT
	}
}//MAFIA
