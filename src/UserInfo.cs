/*
 * Base MonoBehaviour that holds a player's battle and profile state. It covers identity, record
 * counters, equipped master IDs, wildcard and coupon counts, timestamps, and the selected car,
 * guns and characters. Most members are plain public fields. user_exp notifies RadioStation on
 * every write, and small helpers work out whether the player can rejoin a family, whether they are
 * at max level, and how many wildcards they hold for a gun grade.
 */
using UnityEngine;
using System.Collections.Generic;
using MAFIA;
using MasterData;

public class UserInfo : MonoBehaviour 
{
	public bool localUser;					// 이게 로컬 유저의 정보인가
	public bool localHost = true;			// 이 유저가 호스트인가
	public MAFIA.BATTLE_TEAM team;			// 팀정보
	public string testCarPrefabName;			// 테스트할 차량 프리팹 이름

	// 유저 정보
	public ulong account_idx;
	public uint user_level;

    protected uint exp;

    public uint user_exp
    {
        get { return exp; }
        // Writing through user_exp calls RadioStation.ExpUpdated(false) even when the value is
        // unchanged; writing exp directly skips the notification.
        set
        {
            exp = value;
            RadioStation.ExpUpdated(false);
        }
    }

	public uint user_win;
	public uint user_lose;

    public uint normal_win;
    public uint normal_lose;
    public uint challenge_victory;

	public uint user_win_streak;
	public uint user_lose_streak;
	public uint user_highest_fame;
	public uint user_highest_league_master_id;
    public uint league_last_season_rank;

	public uint character_master_id;			// 캐릭터 infomation
	public uint gun_master_id1;
	public uint gun_master_id2;
	public uint car_master_id;						// 자동차 infomation
	public uint driver_master_id;					// 운전수 infomation
	public uint driver_gun_master_id;			// 운전수 총 infomation
	public uint agit_master_id;						// 아지트 infomation
	public uint user_talent_page;						// 선택한 재능 페이지 (0:공격, 1:방어)

    public uint user_job_level;
    public uint user_job_exp;
	
	public string   bingo_start_datetime;
    public System.DateTime family_donation_request_datetime;
    public System.DateTime family_leave_datetime;
	public string user_last_login_datetime;
	public string user_join_market;
	public string user_platform_type;
	public int user_platform_idx;					// 플랫폼이 만들어 내는 ID(구글 계정, FB계정)
	public int user_type;							// 0 : 실제 유저, 1,...,1000 : 테스트 유저, 9000 ~ 9999 : AI (1,000명 )

    public uint gun_level_swap_coupon = 0;
        
    public uint wildcard_common_count = 0;
    public uint wildcard_rare_count = 0;
    public uint wildcard_epic_count = 0; 
    public uint wildcard_legend_count = 0;

    public uint lobby_count = 0;
	public System.DateTime lobby_count_datetime;

	public uint user_max_exp;
	public uint user_job_max_exp;

	public MasterData.WAS_CarInfo selectedCar;		// 고른 차
	public MasterData.WAS_GunInfo selectedShooterGun1;	// 고른 총1
	public MasterData.WAS_GunInfo selectedShooterGun2;	// 고른 총2
	public MasterData.WAS_GunInfo selectedDriverGun;	// 운전수 총

	public MasterData.WASObject_CharacterInfo selectedShooter;	// 운전수
	public MasterData.DriverInfo selectedDriver;	// 운전수

    public bool AvailableRejoinFamily
    {
        get {
            // Rejoining is allowed only once server time is strictly past one day after leaving.
            // Leaving at 10:00 allows it after 10:00 the next day, and exactly 24 hours later
            // still returns false.
            var diff = Util.GetServerTime() - this.family_leave_datetime.AddDays(1);
            if (0 < diff.TotalSeconds)
            {
                return true;
            }

            return false;
        }
    }

    public bool IsMaxLevel
    {
        // True only when user_level equals the global user_max_level.
        get { return Singleton.Singleton<GlobalValue>.Instance.user_max_level == user_level; }
    }

    public uint GetWildCard(GunGrade grade)
    {
        switch (grade)
        {
            case GunGrade.Common: return wildcard_common_count;
            case GunGrade.Rare: return wildcard_rare_count;
            case GunGrade.Epic: return wildcard_epic_count;
            case GunGrade.Legendary: return wildcard_legend_count;
        }

        // Any grade without a case above yields zero wildcards.
        return 0;
    }

	// 네트워크 전, 게임룸에서 사용
	public HashSet<int> internalNewGuns = new HashSet<int>();
}
