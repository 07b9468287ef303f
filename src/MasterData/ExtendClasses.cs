/*
 * Holds records whose fields mirror server payload names, and adds computed properties that
 * resolve ids against other game state. Master-table ids are turned into records through
 * MasterTable.Instance. Global limits come from GlobalValue, current holdings from LocalUserData,
 * and time checks use Util.GetServerTime. Member, WASObjectLeague and WasObject_LeaguePvPBox cache
 * their master record on first access, and BaseReward.Order and WASObject_SponsorInfo.EndTime
 * cache their derived values. Changing the id or date behind any of these cached values later does
 * not refresh it. MasterTable and the singletons must be loaded before any computed property is
 * read.
 */
using System;

namespace MasterData{

	/// <summary>
	/// Record for one owned member; the raw fields come from the server and the properties derive
	/// upgrade state, display name and prices from them.
	/// </summary>
	public class Member
	{
		public ulong account_idx;
		public uint member_master_id;
		public uint member_level;
		public uint member_count;
		public uint member_status;
		public string member_grade;
		public uint member_max_count;
		public uint member_need_dm;
		public uint member_bingo_card_master_id1;
		public uint member_bingo_card_master_id2;
		public uint member_bingo_card_master_id3;
		public uint member_job_reward_gold_per_hour;

		/// <summary>
		/// Cache for Master; null means not yet looked up.
		/// </summary>
		MasterMember masterData = null;
		/// <summary>
		/// Looks up the master record by member_master_id on first read and keeps it, so a later
		/// change to member_master_id still returns the old record.
		/// </summary>
		public MasterMember Master
		{
			get
			{
				if(null == masterData)
				{
					masterData = MasterTable.Instance.GetMasterMember(member_master_id);
				}
				return masterData;
			}
		}

		/// <summary>
		/// 승급 가능 여부
		/// </summary>
		public bool IsUpgradable
		{
			get
			{
				// Both parts must hold: enough copies collected and level still below the global
				// cap. For example, with member_max_count 10, member_count 12, level 4 and a cap
				// of 5, the result is true; at level 5 it is false whatever the count.
				return member_max_count <= member_count && member_level < Singleton.Singleton<GlobalValue>.Instance.member_max_level;
			}
		}

		/// <summary>
		/// 이름 (레벨 포함)
		/// </summary>
		public string MemberName
		{
			get
			{
				// Goes through Master, so it triggers the cached master lookup.
				return DefsString.ToLevelAndNameString(member_level, Master.MemberName);
			}
		}
		public DefsMember.MemberGrade MemberGrade
		{
			get
			{
				return Master.MemberGrade;
			}
		}
		public uint GoldPerHour
		{
			get
			{
				// Just exposes the raw gold-per-hour field; SyncInfo reads it from the local copy
				// through this property.
				return member_job_reward_gold_per_hour;
			}
		}
		public uint LevelUpPrice
		{
			get
			{
				// The level-up price is the raw member_need_dm field.
				return member_need_dm;
			}
		}
		public bool IsMaxLevel
		{
			get
			{
				// Uses >=, so a level above the global cap also counts as max.
				return member_level >= Singleton.Singleton<GlobalValue>.Instance.member_max_level;
			}
		}

		/// <summary>
		/// Refreshes this record from the copy LocalUserData holds for the same member_master_id.
		/// Only level, count, max count, gold per hour and level-up price are copied. Status,
		/// grade, bingo card ids and the cached Master are left as they are. If the local copy is
		/// missing, nothing changes.
		/// </summary>
		public void SyncInfo()
		{
			Member _targetData = Singleton.Singleton<LocalUserData>.Instance.GetMemberInfo(this.member_master_id);

			if (_targetData != null)
			{
				this.member_level = _targetData.member_level;
				this.member_count = _targetData.member_count;
				this.member_max_count = _targetData.member_max_count;
				this.member_job_reward_gold_per_hour= _targetData.GoldPerHour;
				this.member_need_dm = _targetData.LevelUpPrice;
			}
		}
	}

	/// <summary>
	/// Collection entry; its master record is resolved by collection_master_id.
	/// </summary>
	public class WASObject_MemberCollection
	{
		public ulong account_idx;
		public uint collection_master_id;
		public uint collection_group;
		public uint collection_level;

		public MasterMemberCollection MasterData
		{
			get
			{
				// Not cached; each read performs a new master-table lookup.
				return MasterTable.Instance.GetMasterMemberCollection(collection_master_id);
			}
		}
	}

	/// <summary>
	/// One player's league entry. The master league record is cached, and the display group name is
	/// built from three name ids.
	/// </summary>
	public class WASObjectLeague
	{
		public uint season;
		public ulong account_idx;
		public uint user_fame;
		public uint league_group_idx;
		public uint play_count;
		public uint user_level;
		public string user_nickname;

		/// <summary>
		/// 데이터 캐시용
		/// </summary>
		public uint league_master_id;
		/// <summary>
		/// Cache for MasterLeague; null until first read.
		/// </summary>
		MasterLeagueInfo loadedMasterInfo = null;

		public uint league_group_name_master_id1;
		public uint league_group_name_master_id2;
		public uint league_group_name_master_id3;

		public uint league_group_rank;
		public uint godfather_win_count;
		public uint season_win_count;
		public uint season_lose_count;

		/// <summary>
		/// Fetches once by league_master_id and keeps the result, so a later change to
		/// league_master_id is not reflected.
		/// </summary>
		public MasterLeagueInfo MasterLeague
		{
			get
			{
				if (loadedMasterInfo == null)
				{
					loadedMasterInfo = MasterTable.Instance.GetMasterLeagueInfo(league_master_id);
				}

				return loadedMasterInfo;
			}
		}

		public string LeagueGroupName
		{
			get
			{
				// MasterTable combines all three name ids into one group name, and the order of
				// the ids is passed as stored.
				return MasterTable.Instance.GetMasterLeagueGroupNameInfo(this.league_group_name_master_id1, this.league_group_name_master_id2, this.league_group_name_master_id3);
			}
		}

		public uint SeasonPlayCount
		{
			get
			{
				// Derived from season wins plus losses, not from play_count, so the two can
				// differ.
				return season_win_count + season_lose_count;
			}
		}
	}

	/// <summary>
	/// Ranking list for one league group; the array holds the entries in the order the payload
	/// gives.
	/// </summary>
	public class WASObjectLeagueGroupRanking
	{
		public uint league_group_idx;
		public WASObjectLeague[] ranking;
	}

	public class WASObjectSeasonTopRanking
	{
		public ulong account_idx;
		public uint user_fame;
		public uint user_level;
		public string user_nickname;
		public uint user_rank;
	}

	/// <summary>
	/// Hall of fame for a single season, holding its top-ranking entries.
	/// </summary>
	public class WASObjectLeagueHallOfFame
	{
		public uint season;
		public WASObjectSeasonTopRanking[] season_top_ranking;
	}

	public class WASObject_LeagueHistory
	{
		public uint season;
		public ulong account_idx;
		public uint user_fame;
		public string user_nickname;
		public uint league_master_id;
		public uint play_count;
		public uint get_reward;
		public uint rank;
	}

	public class WASObject_LeagueSchedule
	{
		public DateTime start_datetime;
		public DateTime end_datetime;
		public uint season;
	}

	/// <summary>
	/// Story progress record. The fields with default 1 are documented as not to be filled.
	/// </summary>
	public class WASObject_Story
	{
		/// <summary>
		/// 스토리 스팟 인덱스
		/// WASObject_Story에 있는 story_spot_master_id(스토리 스팟)를 사용할 것
		/// </summary>
		public uint story_idx = 0;

		/// <summary>
		/// 계정정보
		/// </summary>
		public ulong account_idx = 0;

		/// <summary>
		/// 스토리 스팟
		/// </summary>
		public uint story_spot_master_id = 0;

		public uint story_condition = 0;

		/// <summary>
		/// 언락된 마지막 챕터가 몇 스팟까지 열려야 하는지 (story_spot_master_id로 판단)
		/// </summary>
		public uint story_level_required = 0;

		/// <summary>
		/// 불필요, 넣지 말 것
		/// </summary>
		public uint story_difficulty = 1;

		/// <summary>
		/// 불필요, 넣지 말 것
		/// </summary>
		public uint story_chapter = 1;

		/// <summary>
		/// 불필요, 넣지 말 것
		/// </summary>
		public uint story_spot = 1;

		/// <summary>
		/// 불필요, 넣지 말 것
		/// </summary>
		public uint story_step = 1;
	}

	/// <summary>
	/// Story box state: stars collected and the time of the last opening.
	/// </summary>
	public class WASObject_StoryBox
	{
		public ulong account_idx;
		public uint story_box_star;
		public DateTime story_box_last_open_datetime;
	}

	public class WASObject_GunCompanyTicket
	{
		public ulong account_idx;
		public uint gun_company_ticket_1;
		public uint gun_company_ticket_2;
		public uint gun_company_ticket_3;
	}

	public class WASObject_GunCompanyFriendship
	{
		public ulong account_idx;
		public uint gun_company_friendship_1;
		public uint gun_company_friendship_2;
		public uint gun_company_friendship_3;
	}
	/// <summary>
	/// Family record with join rules, fame and level progress; the computed flags compare against
	/// globals and FamilyJoinType values.
	/// </summary>
	public class WASObject_Family
	{
		public ulong family_idx;
		public string family_name;
		public string family_desc;
		public uint family_mark_master_id;
		public string family_tag;
		public string family_local;

		/// <summary>
		/// 패밀리 명성
		/// </summary>
		public uint family_fame;

		/// <summary>
		/// 멤버 수
		/// </summary>
		public uint family_member_count;

		/// <summary>
		/// 패밀리 팀장 ID Index
		/// </summary>
		public ulong family_owner_account_idx;
		
		/// <summary>
		/// 1 : 일반
		/// 2 : 클로즈
		/// 3 : 로컬
		/// </summary>
		public uint family_join_type;

		/// <summary>
		///     패밀리 가입제한명성
		/// </summary>
		public uint family_join_fame;

		/// <summary>
		/// 패밀리 가입허용조건
		/// </summary>
		public uint family_join_available;

		/// <summary>
		/// 패밀리 레벨
		/// </summary>
		public uint family_level;

		/// <summary>
		/// 패밀리 경험치
		/// </summary>
		public uint family_exp;

		/// <summary>
		/// 패밀리 최대 경험치
		/// </summary>
		public uint family_max_exp;

		public bool IsMaxLevel
		{
			get
			{
				// Uses exact equality with the global family cap, unlike Member.IsMaxLevel, which
				// uses >=.
				return family_level == Singleton.Singleton<GlobalValue>.Instance.family_max_level;
			}
		}
		public bool IsClosedFamily
		{ 
			get 
			{ 
				// family_join_type uses the FamilyJoinType values, 1 normal, 2 closed and 3 local
				// according to the field doc.
				return family_join_type == (uint)MAFIA.Family.FamilyJoinType.Closed ? true : false;} 
		}
		public bool IsLocalFamily
		{
			get
			{
				// Compares with the Limit_Local enum member, which corresponds to join type 3 per
				// the field doc.
				return family_join_type == (uint)MAFIA.Family.FamilyJoinType.Limit_Local? true : false;
			}
		}
	}

	/// <summary>
	/// One member of a family. The grade is stored as a raw number and exposed as FamilyGrade, with
	/// localized labels and clamped promote/demote targets.
	/// </summary>
	public class WASObject_FamilyMember
	{
		public ulong family_idx;
		public ulong account_idx;
		/// <summary>
		/// 유저명성
		/// </summary>
		public uint user_fame;
		/// <summary>
		/// 기여명성
		/// </summary>
		public uint family_fame;
		/// <summary>
		/// 유저레벨
		/// </summary>
		public uint user_level;
		/// <summary>
		/// 유저닉네임
		/// </summary>
		public string user_nickname;

		/// <summary>
		/// 패밀리 내 등급
		/// </summary>
		public uint family_member_grade;

		/// <summary>
		/// 총기 기부 포인트
		/// 패밀리 상점에서 기부 화폐로 사용
		/// </summary>
		public uint season_donation;

		public MAFIA.Family.FamilyGrade Grade
		{
			get
			{
				// A plain cast, so any stored number becomes an enum value, even one that has no
				// named member.
				return (MAFIA.Family.FamilyGrade)family_member_grade;
			}
		}

		public string LocalGrade
		{
			get
			{
				// Each named grade maps to its localization key; any other value gives an empty
				// string rather than a label.
				switch (Grade)
				{
					case MAFIA.Family.FamilyGrade.Leader:
						return Localization.Get("Label_Family_Leader");
					case MAFIA.Family.FamilyGrade.CoLeader:
						return Localization.Get("Label_Family_CoLeader");
					case MAFIA.Family.FamilyGrade.Elder:
						return Localization.Get("Label_Family_Elder");
					case MAFIA.Family.FamilyGrade.Member:
						return Localization.Get("Label_Family_Member");
					default:
						return string.Empty;
				}
			}
		}

		public MAFIA.Family.FamilyGrade PromoteGrade
		{
			get
			{
				// Next grade up, clamped into 1..3. For example, grade 2 gives 3, and grade 3
				// gives 4, which is clamped back to 3.
				return (MAFIA.Family.FamilyGrade)UnityEngine.Mathf.Clamp(family_member_grade + 1, 1f, 3f);
			}
		}

		public MAFIA.Family.FamilyGrade DemoteGrade
		{
			get
			{
				// Next grade down, clamped into 1..3. For example, grade 2 gives 1, and grade 1
				// gives 0, which is clamped back to 1.
				return (MAFIA.Family.FamilyGrade)UnityEngine.Mathf.Clamp(family_member_grade - 1, 1f, 3f);
			}
		}

		public uint CurrentFamilyFame
		{
			get
			{
				// Sum of personal fame and contributed fame, added as uint.
				return user_fame + family_fame;
			}
		}
	}

	//가족 채팅
	public class WASObject_FamilyChat
	{
		/// <summary>
		/// Chat entry. Besides the text, it carries fields for grade-change notices, gun requests
		/// and battle results, selected by family_chat_type.
		/// </summary>
		public ulong family_chat_idx;
		public ulong family_idx;
		public ulong account_idx;
		public string user_nickname;
		public uint user_fame;
		/// <summary>
		/// 타입
		/// </summary>
		public uint family_chat_type;
		public string family_chat_msg;
		public string change_grade_user_nickname;
		public uint change_grade;

		public uint family_chat_gun_master_id;
		public uint family_chat_gun_request_cnt;
		public uint family_chat_gun_recv_cnt;
		public uint family_chat_gun_send_cnt;

		public ulong family_chat_battle_account_idx;
		public string family_chat_battle_user_nickname;
		public uint family_chat_battle_result;

		/// <summary>
		/// 보여줄지 말지 유무
		/// </summary>
		public uint family_chat_visible;
		public string family_chat_datetime;
	}

	//가족 공지
	public class WASObject_FamilyNotice
	{
		public uint family_notice_idx;
		public uint family_idx;
		public string family_notice_user_nickname;
		public string family_notice_subject;
		public string family_notice_text;
		public string family_notice_datetime;
	}

	/// <summary>
	/// Family shop product entry with reward type pair, amount, purchase unit and FP unit price.
	/// </summary>
	public class WASObject_FamilyShopProduct
	{
		//가족상점처리용 인덱스
		public uint family_shop_idx;
		public ulong account_idx;
		public uint family_shop_master_id;
		
		public uint type1;
		public uint type2;
		
		public uint amount;
		
		//구매수량
		public uint buy_unit;
		
		//FP
		public uint unit_fp;
		
		public uint buy_amount;
		
		public string shop_datetime;
	}
	public class WASObject_Talent
	{
		/// <summary>
		/// Values compared with the master talent's Type in CheckTalentType.
		/// </summary>
		public enum TalentType
		{
			AttackType = 1,
			CharacterType = 2,
			CarType = 3
		};

		public ulong account_idx;
		public uint talent_page;
		public uint talent_master_id;
		public uint talent_point;
		public uint talent_row;
		public uint need_point;
		public uint talent_max_point;

		public bool CheckTalentType(TalentType talentType)
		{
			// Looks up the master talent by talent_master_id on every call and compares its Type
			// with the numeric value of the enum member, so AttackType matches Type 1.
			return MasterTable.Instance.GetMasterTalent(talent_master_id).Type == (uint)talentType;
		}
	}

	public class WASObject_Agit
	{
		public ulong account_idx;
		public uint agit_master_id;
	}

	/// <summary>
	/// One bingo row: five card ids, each with its own done flag, plus the row's reward data.
	/// </summary>
	public class WASObject_BingoRow
	{
		public uint bingo_idx;
		public ulong account_idx;
		public uint bingo_row_number;
		public uint bingo_card_master_id1;
		public uint bingo_card_master_id2;
		public uint bingo_card_master_id3;
		public uint bingo_card_master_id4;
		public uint bingo_card_master_id5;
		public uint bingo_card_master_id1_done;
		public uint bingo_card_master_id2_done;
		public uint bingo_card_master_id3_done;
		public uint bingo_card_master_id4_done;
		public uint bingo_card_master_id5_done;
		public uint bingo_get_reward;
		public uint bingo_reward_type1;
		public uint bingo_reward_type2;
		public uint bingo_reward_ratio;
		public uint bingo_reward_amount;
		public uint bingo_get_all_reward;
	}

	public class WASObject_Mail
	{
		public uint mailbox_idx;
		public uint sender_idx;
		public ulong account_idx;
		public string mailbox_subject;
		public string mailbox_comment;
		public DateTime mailbox_receive_limit_datetime;
		public uint mailbox_type1;
		public uint mailbox_type2;
		public uint mailbox_amount;
	}

	/// <summary>
	/// Generic reward triple. type1 is the reward category, type2 the id within it and amount the
	/// quantity. Gacha results, quests and mail use the same layout.
	/// </summary>
	[Serializable]
	public class BaseReward
	{
		public uint type1;
		public uint type2;
		public uint amount;
		/// <summary>
		/// RewardType 정렬하려고 사용
		/// </summary>
		uint _order = UInt32.MaxValue;

		public BaseReward()
		{
		}

		public BaseReward(uint type_1, uint type_2, uint _amount)
		{
			this.type1 = type_1;
			this.type2 = type_2;
			this.amount = _amount;
		}

		/// <summary>
		/// Same as the uint constructor, but takes the category as a RewardType.
		/// </summary>
		public BaseReward(DefsReward.RewardType rewardType, uint subType, uint rewardAmount)
		{
			this.type1 = (uint)rewardType;
			this.type2 = subType;
			this.amount = rewardAmount;
		}

		/// <summary>
		/// RewardType 정렬하려고 사용
		/// </summary>
		public uint Order
		{
			get
			{
				// Loaded lazily from the reward master by (type1, type2). If the master's Order is
				// itself UInt32.MaxValue, the sentinel stays and the lookup repeats on every read.
				if (_order == UInt32.MaxValue)
				{
					_order = MasterTable.Instance.GetMasterRewardInfo(this.type1, this.type2).Order;
				}

				return _order;
			}
		}

		public DefsReward.RewardType RewardType
		{
			get
			{
				return (DefsReward.RewardType)type1;
			}
		}

		/// <summary>
		/// 처음 획득 했는지
		/// </summary>
		public bool IsFirstEarn
		{
			get
			{
				// Reads the player's current holdings from LocalUserData. For guns, members, gun
				// add-ons and accessories, the result is true only when that item is at level 1
				// and its owned count equals this reward's amount. For example, a reward of 3
				// copies with the local record at level 1 and count 3 gives true, while a count of
				// 5 gives false. A missing local record gives false.
				switch (this.RewardType)
				{
					case DefsReward.RewardType.GUN:
						{
							WAS_GunInfo info = Singleton.Singleton<LocalUserData>.Instance.GetGunInfo(this.type2);
							if (info != null && info.gun_level == 1 && info.gun_count == this.amount)
							{
								return true;
							}
						}
						return false;
					case DefsReward.RewardType.MEMBER:
						{
							Member info = Singleton.Singleton<LocalUserData>.Instance.GetMemberInfo(this.type2);
							if (info != null && info.member_level == 1 && info.member_count == this.amount)
							{
								return true;
							}
						}
						return false;
					case DefsReward.RewardType.GUN_ADDON:
						{
							WAS_GunAddOn info = Singleton.Singleton<LocalUserData>.Instance.GetGunAddOn(this.type2);
							if (info != null && info.gun_addon_level == 1 && info.gun_addon_count == this.amount)
							{
								return true;
							}
						}
						return false;
					case DefsReward.RewardType.ACCESSORY:
						{
							WAS_CharacterAcc info = Singleton.Singleton<LocalUserData>.Instance.GetCharacterAccessory(this.type2);
							if (info != null && info.acc_level == 1 && info.acc_count == this.amount)
							{
								return true;
							}
						}
						return false;
					case DefsReward.RewardType.CAR:		// 획득 차량, 치장은 처음인지 판단하지 않음
					case DefsReward.RewardType.CAR_SKIN:
					case DefsReward.RewardType.COSTUME:
					case DefsReward.RewardType.CHARACTER:
						// These four categories always count as a first earn without checking
						// holdings, as the inline note says for cars and cosmetics.
						return true;
				}

				// Any reward category not listed above is never a first earn.
				return false;
			}
		}

		public WasObject_GachaGunInfo ToGachaGunInfo()
		{
			// Uses type2 as the gun id and amount as the count without checking that type1 is GUN.
			return new WasObject_GachaGunInfo(this.type2, this.amount);
		}

		public WasObject_GachaMemberInfo ToGachaMemberInfo()
		{
			// Uses type2 as the member id and amount as the count without checking that type1 is
			// MEMBER.
			return new WasObject_GachaMemberInfo(this.type2, this.amount);
		}
	}

	public class WASObject_ShopPurchaseLimit
	{
		public uint type1;
		public uint type2;
		public uint purchase_count;
		public uint max_count;
	}

	public class WASObject_Trophy
	{
		public uint Bronze;
		public uint Silver;
		public uint Gold;
		public uint Platinum;

		public uint StreetBoss;
		public uint UnderBoss;
		public uint GodFather;
	}

	/// <summary>
	/// Daily sponsor battle entry. Entry rules use owned guns and user level, and its end time is
	/// the last second of play_datetime's date.
	/// </summary>
	public class WASObject_SponsorInfo
	{
		public uint sponsor_idx;
		public ulong account_idx;
		public DateTime play_datetime;
		public string day_of_week;
		public uint challenge_master_id;	// 후원 이벤트 마스터 아이디
		public uint gun_company_master_id;
		public uint gun_master_id1;
		public uint gun_master_id2;
		public uint gun_master_id3;
		public uint unlock_user_level;
		public uint difficulty;				// 난이도 최대 3
		public uint reward_master_id;
		public uint reward_status;			// 0 : NONE, 1 : 일일보상 수령.
		public uint map_id;

		/// <summary>
		/// DateTime.MinValue marks that EndTime has not been computed yet.
		/// </summary>
		DateTime _endTime = DateTime.MinValue;

		public MasterSponsorEvent MasterData
		{
			get
			{
				// Resolved by day of week together with the event id, and looked up again on every
				// read.
				return MasterTable.Instance.GetMasterSponsorEvent(this.day_of_week, this.challenge_master_id);
			}
		}

		public bool IsEnterable
		{
			get
			{
				// When IsAllGunDay holds, entry skips the ownership check below.
				if( IsAllGunDay )
				{
					// 이시간대 무기 사장 이벤트는 언제나 입장 가능
					return true;
				}

				uint ownedCount = (uint)Singleton.Singleton<LocalUserData>.Instance.GetCompanyGunCount(this.gun_company_master_id);
				// Otherwise the player needs at least three guns of this sponsor's company,
				// counted by LocalUserData. For example, owning 2 gives false and owning 3 gives
				// true.
				if (ownedCount < 3)
				{
					return false;
				}
				return true;
			}
		}

		public bool IsAllGunDay
		{
			get
			{
				// The company id 99 case is treated separately from normal companies by
				// IsEnterable.
				return this.gun_company_master_id == 99;
			}
		}

		public bool IsLock
		{
			get
			{
				// Locked while the player's current level is below unlock_user_level; reaching the
				// level exactly unlocks it.
				return Singleton.Singleton<LocalUserData>.Instance.user_level < this.unlock_user_level;
			}
		}

		public bool HasReward
		{
			get
			{
				// Only status 1 counts as a reward; every other value, including 0, is false.
				return reward_status == 1;
			}
		}

		public bool IsGunReady
		{
			get
			{
				// All three slots must hold a nonzero gun id; a single empty slot makes it false.
				return gun_master_id1 > 0 && gun_master_id2 > 0 && gun_master_id3 > 0;
			}
		}

		public bool IsExpired
		{
			get
			{
				// Expired from 23:59:59 of the play date onward, compared with server time.
				return this.EndTime <= Util.GetServerTime();
			}
		}

		/// <summary>
		/// When expired, shows an OK info popup with the expiry label and passes callBackExpired to
		/// it, then returns false. Otherwise it returns true without any UI.
		/// </summary>
		public bool CheckSponsorScheduleValid(Action callBackExpired)
		{
			if (this.IsExpired)
			{
				PopupManager.Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.OK, Localization.Get("Label_Sponsor_Battle_Expire"), callBackExpired));
				return false;
			}

			return true;
		}

		/// <summary>
		/// 해당 후원전에서 지정한 슬롯에 있는 총기의 ID 얻기
		/// </summary>
		/// <param name="gunIdx"></param>
		/// <returns></returns>
		public uint GetGunID(int gunIdx)
		{
			// Slot indexes 0..2 map to the three gun fields; any other index returns 0, the same
			// value as an empty slot.
			switch (gunIdx)
			{
				case 0:
					{
						return gun_master_id1;
					}

				case 1:
					{
						return gun_master_id2;
					}

				case 2:
					{
						return gun_master_id3;
					}

				default:
					return 0;
			}
		}

		public DateTime EndTime
		{
			get
			{
				// Built once from the date part of play_datetime. For example, a play_datetime at
				// 14:30 gives 23:59:59 of that same day. Later changes to play_datetime are not
				// picked up.
				if (_endTime == DateTime.MinValue)
				{
					_endTime = new DateTime(play_datetime.Year, play_datetime.Month, play_datetime.Day, 23, 59, 59);
				}

				return _endTime;
			}
		}

		public GunSlot GetEquippedSlot(uint gunID)
		{
			// The first matching field wins, and the third field maps to SlotDriver. If gunID is 0
			// and a slot is empty, that slot matches.
			if (gun_master_id1 == gunID)
			{
				return GunSlot.Slot1;
			}
			else if (gun_master_id2 == gunID)
			{
				return GunSlot.Slot2;
			}
			else if (gun_master_id3 == gunID)
			{
				return GunSlot.SlotDriver;
			}

			return GunSlot.NONE;
		}

		public float RemainTotalSec
		{
			get
			{
				// Becomes negative once server time passes EndTime; callers get the signed value,
				// not one clamped at zero.
				TimeSpan remain = EndTime - Util.GetServerTime();
				return (float)remain.TotalSeconds;
			}
		}
	}

	public class WASObject_SponsorshipRewardInfo
	{
		public uint sponsor_reward_idx;
		public ulong account_idx;
		public DateTime play_datetime;
		public uint get_count;
		public uint max_count;
	}

	/// <summary>
	/// Family donation record; gun_rarity is exposed through a GunGrade cast.
	/// </summary>
	public class WASObject_Donation
	{
		public ulong family_donation_idx;
		public ulong family_chat_idx;
		public ulong account_idx;
		public uint family_donation_type;
		public uint family_donation_count;
		public string family_donation_datetime;
		public uint gun_rarity;

		public GunGrade Rarity
		{
			get { return (GunGrade)gun_rarity; }
		}
	}

    public class WASObject_CouponResult
	{
		public uint errno;
		public string message;
	}

	/// <summary>
	/// Attendance schedule progress; whether the schedule still applies depends on whether its
	/// master defines a period.
	/// </summary>
	public class WASObject_LoginReward
	{
		public ulong account_idx;
		public uint login_reward_schedule_master_id;

		public uint current_day;
		public DateTime last_reward_get_datetime;
		public uint max_day;

		/// <summary>
		/// 현재 출석부 보유중인지 여부 반환
		/// </summary>
		public bool IsBeingHeld
		{
			get
			{
				MasterLoginRewardSchedule tempInfo = MasterTable.Instance.GetMasterLoginRewardSchedule(login_reward_schedule_master_id);

				// Without a master schedule, the player is treated as not holding it.
				if (tempInfo == null) return false;

				if (tempInfo.IsPeriodUnlimited)
				{
					// Schedules without a time limit last until the day counter reaches max_day.
					// Timed ones ignore the counter here and follow the master's period check.
					return current_day < max_day;
				}
				else
				{
					return tempInfo.IsInPeriod;
				}
			}
		}

		/// <summary>
		/// 현재 출석부 보상 받을 수 있는지 여부 반환
		/// </summary>
		public bool IsReceivable
		{
			get
			{
				// Claimable when the last claim was on a different day-of-year number than the
				// server's current date and days remain. For example, a claim on day 45 while now
				// is day 46, with current_day 3 of 7, gives true.
				return last_reward_get_datetime.DayOfYear != Util.GetServerTime().DayOfYear && current_day < max_day;
			}
		}
	}

	/// <summary>
	/// 오류 시 받는 정보
	/// </summary>
	public class WASObject_Error
	{
		public uint errno;
		public string errmessage;
		public uint type;
	}

	/// <summary>
	/// Donation receipt entry; show_check of 0 marks it as not yet seen.
	/// </summary>
	public class WasObject_DonationRecvInfo
	{
		/// <summary>
		/// 기부한 유저 닉네임
		/// </summary>
		public string user_nickname;
		/// <summary>
		/// 기부받은 개수
		/// </summary>
		public uint count;
		/// <summary>
		/// 총기 기부 받은거 본적 있는지
		/// </summary>
		public uint show_check;

		public bool isNew
		{
			get
			{
				return show_check == 0 ? true : false;
			}
		}
	}

	/// <summary>
	/// League star box state. The difference between total stars and last_get_star gives the newly
	/// earned stars.
	/// </summary>
	public  class WasObject_LeagueStarBox
	{
		public uint league_star_box_idx;
		public ulong account_idx;
		public DateTime league_star_box_datetime;
		public uint league_star_box_star_count;
        public uint league_star_box_open_count;
		public uint last_get_star;

		public uint LastStarCount
		{
			get
			{
				// Stars gained since the last claim. For example, 12 total with 9 at the last
				// claim gives 3.
				return league_star_box_star_count - last_get_star;
			}
		}

		public void SaveStarCount()
		{
			// Writes the box's total star count into the global value, overwriting whatever was
			// stored there.
			Singleton.Singleton<GlobalValue>.Instance.last_star_count = league_star_box_star_count;
		}
	}

	/// <summary>
	/// League PvP reward box in a slot. Its master record is cached, and whether it can be opened
	/// depends on status and the openable time.
	/// </summary>
	public class WasObject_LeaguePvPBox
	{
		public uint league_pvp_box_idx;
		public ulong account_idx;
		public uint league_pvp_box_slot;
		public uint league_pvp_box_order;
		public uint league_pvp_box_grade;
		public uint league_pvp_box_master_id;
		public uint league_pvp_box_status;
		public uint league_pvp_box_upgrade_ad_count;
		public DateTime league_pvp_box_openable_datetime;

		/// <summary>
		/// Cache for MasterData; null until first read.
		/// </summary>
		MasterLeaguePvPBox _master_data;

		public MasterLeaguePvPBox MasterData
		{
			get
			{
				if( _master_data == null )
				{
					// Looked up once by league_pvp_box_master_id; later id changes are not
					// reflected.
					_master_data = MasterTable.Instance.GetMasterLeaguePvPBox(league_pvp_box_master_id);
				}

				return _master_data;
			}
		}

		public bool IsOpenableBox()
		{
			if( league_pvp_box_status == 0 )
			{
				// 비어있으면 열수 없다
				return false;
			}

			// A non-empty box is openable once the time difference Util reports for
			// league_pvp_box_openable_datetime is zero or less.
			return (Util.GetTimeDiffFromServer(league_pvp_box_openable_datetime).TotalSeconds <= 0);
		}
	}

	/// <summary>
	/// Progress on one league PvP mission, compared against an earlier snapshot to detect change.
	/// </summary>
	public class WasObject_LeagueBattleMission
	{
		public uint league_pvp_mission_idx;
		public ulong account_idx;
		public uint league_pvp_mission_master_id;
		public uint complete_count;
		public uint need_count;
		public DateTime league_pvp_mission_datetime;
		public uint reward_count;
        public uint league_pvp_mission_condition_master_id;
        public uint mission;
        public uint condition1;
        public uint condition2;
		
		/// <summary>
		/// 같은 pvp미션의 진행도가 갱신됐는지 체크
		/// </summary>
		/// <param name="lastMisstion"></param>
		/// <returns></returns>
		public bool IsUpdated( WasObject_LeagueBattleMission lastMisstion )
		{
			// A missing snapshot, a different mission instance or a different master id all mean
			// there is nothing to compare, so the result is false.
			if( lastMisstion == null )
			{
				return false;
			}

			if( this.league_pvp_mission_idx != lastMisstion.league_pvp_mission_idx )
			{
				return false;
			}

			if( this.league_pvp_mission_master_id != lastMisstion.league_pvp_mission_master_id )
			{
				return false;
			}

            // Any change in complete_count counts as an update, whether it goes up or down.
            if(this.complete_count == lastMisstion.complete_count)
            {
                return false;
            }
			
			return true;
		}
	}

	public class WasObject_Account
	{
		public uint account_idx;
		public string user_nickname;
		public uint account_type;
		public uint sms_alarm;
		public uint push_alarm;
		public uint nickname_change_count;
	}

	/// <summary>
	/// Gacha gun result. It converts to a BaseReward with category GUN; BaseReward.ToGachaGunInfo
	/// goes the other way.
	/// </summary>
	[Serializable]
	public class WasObject_GachaGunInfo
	{
		public uint gun_master_id;
		public uint count;

		public WasObject_GachaGunInfo()
		{
		}

		public WasObject_GachaGunInfo(uint gunID, uint cnt)
		{
			gun_master_id = gunID;
			count = cnt;
		}

		public MasterGunInfo Master
		{
			get
			{
				// Not cached; each read looks up the gun master again.
				return MasterTable.Instance.GetMasterGunInfo(gun_master_id);
			}
		}

		public BaseReward ToBaseRewardInfo()
		{
			// The reverse of BaseReward.ToGachaGunInfo: the gun id goes into type2 and the count
			// into amount.
			return new BaseReward((uint)DefsReward.RewardType.GUN, gun_master_id, count);
		}
	}

	/// <summary>
	/// Gacha member result, built from BaseReward.ToGachaMemberInfo.
	/// </summary>
	public class WasObject_GachaMemberInfo
	{
		public uint member_master_id;
		public uint count;

		public WasObject_GachaMemberInfo()
		{
		}

		public WasObject_GachaMemberInfo(uint memberID, uint cnt)
		{
			member_master_id = memberID;
			count = cnt;
		}
	}

	public class WasObject_BuyPackages
	{
		public uint package_master_id;
		public uint limit_group_id;
		public uint count;
	}

	public class WasObject_Popup_Packages
	{
		public uint package_master_id;
		public DateTime popup_datetime;
	}

	/// <summary>
	/// Free box state; the cooldown end comes from the last opening plus the global cooldown.
	/// </summary>
	public class WasObject_Freebox
	{
		public DateTime freebox_last_open_datetime;

		#region Property

		/// <summary>
		/// Last opening time plus freebox_cooltime seconds from GlobalValue. For example, 3600
		/// after an opening at 10:00 gives 11:00.
		/// </summary>
		public DateTime end_cooltimes { get { return freebox_last_open_datetime.AddSeconds(Singleton.Singleton<GlobalValue>.Instance.freebox_cooltime); } }
		#endregion
	}

	/// <summary>
	/// Weekly challenge entry. mode selects whether its settings come from the event master or the
	/// normal master. It also carries the loadout used for the challenge and twelve per-step reward
	/// flags.
	/// </summary>
	public class WASObject_ChellengeInfo
	{
		public uint challenge_idx;
		public uint account_idx;
		public uint year_week;

		public uint challenge_master_id;
		public uint mode;			//1:normal 2:event
		public uint mode_id;
		public string mode_type;
		public uint reward_id;

		public DateTime start_datetime;
		public DateTime end_datetime;

		public uint count;
		public uint limit_count;
		public uint free_count;

		public uint status;			//0:NONE 1:RUN 2:WIN 3:LOSE 4:DICE
		public uint win;
		public uint lose;
		public uint dice;

		public uint[] gun_pool;
		public WAS_ChallengeGunInfo[] gun_pool_client;
		public WASObject_CharacterInfo challenge_character;
		public WASObject_CharacterInfo challenge_driver;
		public CostumeInfo[] challenge_costume;
		public WAS_CarInfo challenge_car;
		public WASObject_CarSkin[] challenge_car_skin;
		public WAS_GunAddOn[] challenge_gun_addon;

		public uint gun_id1;
		public uint gun_id2;
		public uint driver_gun_id;
		public uint gun_setting;
		public uint reward_status1;
		public uint reward_status2;
		public uint reward_status3;
		public uint reward_status4;
		public uint reward_status5;
		public uint reward_status6;
		public uint reward_status7;
		public uint reward_status8;
		public uint reward_status9;
		public uint reward_status10;
		public uint reward_status11;
		public uint reward_status12;
		public uint lock_gun1;
		public uint lock_gun2;
		public uint lock_driver_gun;

		#region PROPERTY

		//노멀, 이벤트 다른 마스터를 참조함
		public bool IsEvent { get { return this.mode == 2; } }

		//총기 선택 했는지 유무
		public bool IsAlreadyGunSelection { get { return this.gun_setting == 1; } }

		//레벨제한
		public uint RequireLevel
		{
			get
			{
				// Each property below repeats this branch and looks up the master again on every
				// read. The entry for challenge_master_id must exist in the selected table, or
				// reading the result throws.
				if (this.IsEvent)
				{
					MasterChallengeEvent info = MasterTable.Instance.GetMasterChallengeEvent(this.challenge_master_id);
					return info.RequireLevel;
				}
				else
				{
					MasterChallengeNormal info = MasterTable.Instance.GetMasterChallengeNormal(this.challenge_master_id);
					return info.RequireLevel;
				}
			}
		}
		//최소 리그 신청 요건
		public uint RequireMinLeague
		{
			get
			{
				if (this.IsEvent)
				{
					MasterChallengeEvent info = MasterTable.Instance.GetMasterChallengeEvent(this.challenge_master_id);
					return info.LeagueCondition;
				}
				else
				{
					MasterChallengeNormal info = MasterTable.Instance.GetMasterChallengeNormal(this.challenge_master_id);
					return info.LeagueCondition;
				}
			}
		}
		//대전 매칭ID
		public uint MatchQueueID
		{
			get
			{
				if (this.IsEvent)
				{
					MasterChallengeEvent info = MasterTable.Instance.GetMasterChallengeEvent(this.challenge_master_id);

					return info.MatchID;
				}
				else
				{
					MasterChallengeNormal info = MasterTable.Instance.GetMasterChallengeNormal(this.challenge_master_id);

					return info.MatchID;
				}
			}
		}
		//전장 path 구성
		public uint MapPathGroupID
		{
			get
			{
				if (this.IsEvent)
				{
					MasterChallengeEvent info = MasterTable.Instance.GetMasterChallengeEvent(this.challenge_master_id);
					return info.MapPathGroupID;
				}
				else
				{
					MasterChallengeNormal info = MasterTable.Instance.GetMasterChallengeNormal(this.challenge_master_id);
					return info.MapPathGroupID;
				}

			}
		}
		//승리 조건
		public uint MaxWinCount
		{
			get
			{
				if (this.IsEvent)
				{
					MasterChallengeEvent info = MasterTable.Instance.GetMasterChallengeEvent(this.challenge_master_id);

					return info.MaxWinCount;
				}
				else
				{
					MasterChallengeNormal info = MasterTable.Instance.GetMasterChallengeNormal(this.challenge_master_id);

					return info.MaxWinCount;
				}
			}
		}
		public uint Order
		{
			get
			{
				if (this.IsEvent)
				{
					MasterChallengeEvent info = MasterTable.Instance.GetMasterChallengeEvent(this.challenge_master_id);

					return info.Order;
				}
				else
				{
					MasterChallengeNormal info = MasterTable.Instance.GetMasterChallengeNormal(this.challenge_master_id);

					return info.Order;
				}
			}
		}

		/// <summary>
		/// A plain cast of status, using the numbering given in the status field comment.
		/// </summary>
		public ChallengeStatus Status { get { return (ChallengeStatus)this.status; } }

		//진행중? 종료됨?
		public bool IsEnded
		{
			get
			{
				// Ends only when the server time is strictly past end_datetime; at the exact end
				// time it still counts as running.
				TimeSpan period = this.end_datetime - Util.GetServerTime();
				if (0 > period.TotalSeconds)
				{
					return true;
				}
				return false;
			}
		}
		#endregion
	}
	public class WASObject_SeasonPass
	{
		public uint account_idx;
		public DateTime start_datetime;
		public DateTime end_datetime;
	}

	public class WASObject_SeasonPassReward
	{
		public uint day;
		public uint season_pass_get_reward;
	}

	/// <summary>
	/// Per-day ad viewing counters; the remaining counts are derived from global daily limits.
	/// </summary>
	[Serializable]
	public class WASObject_Advertisement
	{
		public uint account_idx;
		public DateTime ads_datetime;

		// tv
		public uint tv_count;
		public uint tv_chance;

		// 라이트닝 보상
		public uint tv_mileage;
		public uint tv_mileage_step;

		// 깽판
		public uint box_cooltime_count;

		public uint remain_tv_count
		{
			get
			{
				// Remaining views never drop below zero. For example, a limit of 5 with 3 views
				// gives 2, and 7 views gives 0.
				return Singleton.Singleton<GlobalValue>.Instance.ad_tv_daily_limit_count <= tv_count ? 0 : Singleton.Singleton<GlobalValue>.Instance.ad_tv_daily_limit_count - tv_count;
			}
		}

		public bool is_double_reward_chance
		{
			get
			{
				return tv_chance == 1;
			}
		}

		public uint mileage_reward_step
		{
			get
			{
				return tv_mileage_step;
			}
		}

		public uint remain_mileage_count
		{
			get
			{
				// The mileage target comes from ADManager for the current tv_mileage_step. For
				// example, a target of 10 with 4 mileage leaves 6, and 12 mileage leaves 0.
				uint need_mileage = Singleton.Singleton<ADManager>.Instance.GetMileageData(tv_mileage_step).NeedMileage;
				return need_mileage <= tv_mileage ? 0 : need_mileage - tv_mileage;
			}
		}

		public uint remain_box_cooltime_count
		{
			get
			{
				// Same saturating subtraction as remain_tv_count, using the box cooldown limit.
				return Singleton.Singleton<GlobalValue>.Instance.ad_box_cooltime_limit_count <= box_cooltime_count ? 0 : Singleton.Singleton<GlobalValue>.Instance.ad_box_cooltime_limit_count - box_cooltime_count;
			}
		}
	}

	/// <summary>
	/// Daily quest entry implementing IQuest. WASObject_QuestWeekly repeats the same members and
	/// logic, so a change to one usually applies to the other.
	/// </summary>
	public class WASObject_QuestDaily : IQuest, ICloneable
	{
		public uint quest_idx;						//퀘스트 인덱스
		public uint account_idx;					//계정
		public uint quest_master_id;				//퀘스트 마스터 아이디
		public uint type;							//퀘스트 타입
		public uint group_id;						//퀘스트 그룹 아이디
		public uint day;							//퀘스트 기간 (현재 주간 데일리)
		public uint ui_type;						//진행 타입
		public uint slot;							//1,2,3 슬롯 (데일리)
		public uint mission_id;						//퀘스트 미션 id
		public uint condition1;						//퀘스트 완료 조건
		public uint condition2;						//퀘스트 추가 조건
		public uint quest_point;					//퀘스트 point
		public uint quest_reward_type1;				//1/장비,캐릭터 ... 12/장비,캐릭터 스킨
		public uint quest_reward_type2;				//RewardType 1/장비,캐릭터 ... 13/장비,캐릭터 스킨
		public uint quest_reward_amount;			//RewardData.Puzzle = 15
		public uint count1;							//진행 횟수
		public uint count2;							//진행 횟수
		public uint complete;						//진행 여부 (0/1)
		public DateTime insert_datetime;			//DB시간 기준
		public object Clone()
		{
			// Every field is a value type or DateTime, so the shallow copy shares no mutable state
			// with the original.
			return MemberwiseClone();
		}
		public bool IsClear()
		{
			// Clear means progress count1 has reached the target condition1 while complete is
			// still 0. Once complete becomes 1, the quest reports complete instead of clear.
			return this.condition1 <= this.count1 && this.complete == 0;
		}

		public bool IsComplete()
		{
			return this.complete == 1;
		}

		public uint GetQuestPoint()
		{
			return this.quest_point;
		}

		public string GetQuestName()
		{
			MasterQuestList info = MasterTable.Instance.GetMasterQuestListInfo(this.quest_master_id);
			if (info == null)
			{
				// A missing master entry is reported through the designer error helper, and the
				// method then returns null, so callers get no name.
				Util.ShowErrorForDesigner(string.Format("퀘스트 정보를 못찾아요 QuestList ID : {0}", this.quest_master_id));
				return null;
			}
			return info.QuestName;
		}

		public string GetQeustDesc()
		{
			// The description is built from the mission id and both condition values, not from the
			// quest master.
			return DefsQuest.QuestStaticFunc.GetQuestMissionDesc(this.mission_id, this.condition1, this.condition2);
		}
	}
	/// <summary>
	/// Weekly quest entry with the same fields and IQuest logic as WASObject_QuestDaily.
	/// </summary>
	public class WASObject_QuestWeekly : IQuest, ICloneable
	{
		public uint quest_idx;						//퀘스트 인덱스
		public uint account_idx;					//계정
		public uint quest_master_id;				//퀘스트 마스터 아이디
		public uint type;							//퀘스트 타입
		public uint group_id;						//퀘스트 그룹 아이디
		public uint day;							//퀘스트 기간 (현재 주간 데일리)
		public uint ui_type;						//진행 타입
		public uint slot;							//1,2,3 슬롯 (데일리)
		public uint mission_id;						//퀘스트 미션 id
		public uint condition1;						//퀘스트 완료 조건
		public uint condition2;						//퀘스트 추가 조건
		public uint quest_point;					//퀘스트 point
		public uint quest_reward_type1;				//1/장비,캐릭터 ... 12/장비,캐릭터 스킨
		public uint quest_reward_type2;				//RewardType 1/장비,캐릭터 ... 13/장비,캐릭터 스킨
		public uint quest_reward_amount;			//RewardData.Puzzle = 15
		public uint count1;							//진행 횟수
		public uint count2;							//진행 횟수
		public uint complete;						//진행 여부 (0/1)
		public DateTime insert_datetime;			//DB시간 기준
		public object Clone()
		{
			return MemberwiseClone();
		}
		public bool IsClear()
		{
			// Same rule as the daily quest: target reached and reward not yet taken.
			return this.condition1 <= this.count1 && this.complete == 0;
		}

		public bool IsComplete()
		{
			return this.complete == 1;
		}

		public uint GetQuestPoint()
		{
			return this.quest_point;
		}

		public string GetQuestName()
		{
			MasterQuestList info = MasterTable.Instance.GetMasterQuestListInfo(this.quest_master_id);
			if (info == null)
			{
				// As in the daily quest, a missing master entry is reported and the method returns
				// null.
				Util.ShowErrorForDesigner(string.Format("퀘스트 정보를 못찾아요 QuestList ID : {0}", this.quest_master_id));
				return null;
			}
			return info.QuestName;
		}

		public string GetQeustDesc()
		{
			return DefsQuest.QuestStaticFunc.GetQuestMissionDesc(this.mission_id, this.condition1, this.condition2);
		}
	}
}
