/*
 * Holds the master tables as public arrays on one shared, lazily created instance and answers
 * lookups over them. Loading takes two steps. GetParsedMasterData reads a CSV file and parses it
 * into an array whose element type comes from the field named by the caller. LoadMasterFile then
 * stores that array into the same field by reflection. Every other method scans one or more of
 * these arrays linearly, by ID, by a key pair or by a numeric range, and returns the first match,
 * all matches, a sum or a fallback row. Lookups read whatever the fields hold at call time, so a
 * table that has not been loaded is null and behaves as each method's null handling allows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using MafiaDebug;
using MasterObject;
using Singleton;

[Serializable]
public class MasterTable
{
    /// <summary>
    /// Backing field for Instance. It stays null until Instance is first read or until a value is
    /// assigned through the setter.
    /// </summary>
    private static MasterTable _instance = null;
    /// <summary>
    /// The getter builds an empty MasterTable, with every array null, on first access. The setter
    /// swaps in a different object, and every later lookup through Instance reads that object's
    /// arrays.
    /// </summary>
    public static MasterTable Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MasterTable();
            }
            return _instance;
        }

        set { _instance = value; }
    }

	/// <summary>
	/// Each public array is one table. LoadMasterFile and the GetShop/GetStore helpers find these
	/// arrays with GetField, which matches public fields by exact, case-sensitive name, so the
	/// field name is the key callers must pass. Every array stays null until it is loaded.
	/// </summary>
	public MasterData.MasterAccEffect[] master_acc_effects;
	public MasterData.MasterAccLevel[] master_acc_level;
	public MasterData.MasterAccRarity[] master_acc_rarity;
	public MasterData.MasterAccSlot[] master_acc_slot;
	public MasterData.MasterAcc[] master_acc;
	public MasterData.MasterAchievement[] master_achievement;
    public MasterData.MasterAgit[] master_agit;
    public MasterData.MasterAIPoolInfo[] master_ai_pool;
    public MasterData.MasterAttDefScore[] master_attdefscore;
    public MasterData.MasterAttDefScoreBuff[] master_attdefscore_buff;
    public MasterData.MasterAttDefScoreDifficulty[] master_attdefscore_difficulty;
    public MasterData.MasterBattleMap[] master_battle_map;
    public MasterData.MasterBattleWaveInfo[] master_battle_wave;
	public MasterData.MasterBingoCard[] master_bingo_card;
	public MasterData.MasterBGMlData[] master_bgm;
    public MasterData.MasterCarSkinInfo[] master_car_skin;
    /// <summary>
    /// The _client and _npc_client arrays share an element type. The car, character and gun lookups
    /// below read only the _client arrays.
    /// </summary>
    public MasterData.MasterCarInfo[] master_car_client;
	public MasterData.MasterCarInfo[] master_car_npc_client;
	public MasterData.MasterCharacterInfo[] master_character_client;
	public MasterData.MasterCharacterInfo[] master_character_npc_client;
	public MasterData.MasterCharacterCostumeInfo[] master_costume;
	public MasterData.MasterContentsGuide[] master_contents_guide;
	public MasterData.MasterCutSceneDialogueInfo[] master_dialogue;
	public MasterData.MasterEmoji[] master_emoji;
	public MasterData.MasterDriver[] master_driver;
	public MasterData.MasterFamilyBuff[] master_family_buff;
	public MasterData.MasterDonationCapacity[] master_family_gun_request;
	public MasterData.MasterFamilyMark[] master_family_mark;
	public MasterData.MasterJobBackground[] master_job_background;
	public MasterData.MasterGachaOption[] master_gacha_option;
	public MasterData.MasterGachaOptionCompany[] master_gacha_option_company;
	public MasterData.MasterGunCompanyFriendShip[] master_gun_company_friendship;
	public MasterData.MasterGunFriendshipPoint[] master_gun_friendship_point;
	public MasterData.MasterGunCompany[] master_gun_company;
	public MasterData.MasterSponsorCompany[] master_sponsor_company;
	public MasterData.MasterGunLevelInfo[] master_gun_level;
	public MasterData.MasterGunRarity[] master_gun_rarity;
	public MasterData.MasterGunScoreInfo[] master_gun_score;
	public MasterData.MasterGunScoreLeagueScoreInfo[] master_gun_score_league_score;
    public MasterData.MasterGunStatsUI[] master_gun_stats_ui;
    public MasterData.MasterGunInfo[] master_gun_client;
	public MasterData.MasterGunInfo[] master_gun_npc_client;
	public MasterData.MasterGunAddOnLevel[] master_gunaddon_level;
	public MasterData.MasterGunAddOnRarity[] master_gunaddon_rarity;
	public MasterData.MasterGunAddOnSlot[] master_gunaddon_slot;
	public MasterData.MasterGunAddOn[] master_gunaddon;
	public MasterData.MasterGunAIInfo[] master_gunai;
	public MasterData.MasterGunTier[] master_gun_tier;
    public MasterData.MasterLeaderboard[] master_leaderboard;
    public MasterData.MasterLeagueGroupName[] master_league_group_name;
	public MasterData.MasterLeaguePvPBox[] master_league_pvp_box;
	public MasterData.MasterLeaguePvPMission[] master_league_pvp_mission;
	public MasterData.MasterLeaguePvPMissionCondition[] master_league_pvp_mission_condition;
	public MasterData.MasterLeagueInfo[] master_league;
	public MasterData.MasterLeagueSeasonReward[] master_league_season_reward;
	public MasterData.MasterLeagueStarBoxReward[] master_league_star_box_reward;
	public MasterData.MasterLeagueDummy[] master_leaguedummy;
	public MasterData.MasterLoadingPage[] master_loadingpage;
	public MasterData.MasterLoadingPageImage[] master_loadingpageimage;
	public MasterData.MasterLoadingPageTip[] master_loadingpagetip;
	public MasterData.MasterLocalPushMessage[] master_local_push_message_client;
    public MasterData.MasterLoginReward[] master_login_reward;
	public MasterData.MasterLoginRewardSchedule[] master_login_reward_schedule;
    public MasterData.MasterMapInfo[] master_map;
	public MasterData.MasterMemberLevel[] master_member_level;
	public MasterData.MasterMember[] master_member;
	public MasterData.MasterMemberCollection[] master_member_collection;
	public MasterData.MasterPlayerInfo[] master_player;
	public MasterData.MasterSkill[] master_skill;
	public MasterData.MasterSkillCharging[] master_skill_charging;
	public MasterData.MasterSkillStatusEffect[] master_skill_status_effect;
	public MasterData.MasterSkillStatusEffectCondition[] master_skill_condition;
	public MasterData.MasterSkillDamage[] master_skill_damage;
	public MasterData.MasterSkillSpawn[] master_skill_spawn;
	public MasterData.MasterSpawnTypeInfo[] master_spawn_type;
	public MasterData.MasterTutorialData[] master_tutorial;
	public MasterData.MasterPerformanceIcon[] master_pvp_performance;
	public MasterData.MasterPerformanceGrade[] master_pvp_performance_grade;
	public MasterData.MasterDefeatDialogue[] master_pvp_result_desc;
    public MasterData.MasterRewardTable[] master_reward_type;
	public MasterData.MasterSponsorEvent[] master_sponsor_event;
	public MasterData.MasterSponsorReward[] master_sponsor_reward;
	public MasterData.MasterStoryCutSceneInfo[] master_story_cutscene;
	public MasterData.MasterDialogueData[] master_story_dialog;
	public MasterData.MasterStoryChapterInfo[] master_story_chapter;
	public MasterData.MasterStoryEpisodeInfo[] master_story_episodes;
	public MasterData.MasterStorySpotInfo[] master_story_spot;
	public MasterData.MasterStoryStepInfo[] master_story_step;
	public MasterData.MasterStoryBoxInfo[] master_story_box;
	public MasterData.MasterStoryBoxPoolInfo[] master_story_box_pool;
	public MasterData.MasterTalent[] master_talent;
	public MasterData.MasterSpawnInfo[] master_spawn;
	public MasterData.MasterUserLevelExp[] master_user_level_exp;
	public MasterData.MasterShopInfo[] master_shop;
	public MasterData.MasterShop_Box[] master_shop_box;
	public MasterData.MasterShop_Gold[] master_shop_gold;
	public MasterData.MasterShop_Gem[] master_shop_gem;
	public MasterData.MasterShop_GunWildCard[] master_shop_wildcard;
	public MasterData.MasterShop_Car[] master_shop_car;
    public MasterData.MasterShop_CarSkin[] master_shop_car_skin;
    public MasterData.MasterShop_Character[] master_shop_character;
	public MasterData.MasterShop_Costume[] master_shop_costume;
	public MasterData.MasterShopPackageItem[] master_shop_item;
	public MasterData.MasterShopPackageItem[] master_shop_item_detail;
	public MasterData.MasterShopPackageBase[] master_shop_package;
	public MasterData.MasterShopProduct_Android[] master_shop_product_android;
	public MasterData.MasterShopProduct_iOS[] master_shop_product_ios;
	public MasterData.MasterMailCategory[] master_reward_mail_category;
	public MasterData.MasterSystemAlarm[] master_system_alarm;
	public MasterData.MasterGameResult[] master_game_result;
	public MasterData.MasterCharacterPortrait[] master_loadingpage_character;
	public MasterData.MasterMatchingAI[] master_matching_ai;
	public MasterData.MasterChallengeEvent[] master_challenge_event;
	public MasterData.MasterChallengeNormal[] master_challenge_normal;
	public MasterData.MasterChallengeReward[] master_challenge_reward;
	public MasterData.MasterChallengeRewardBox[] master_challenge_reward_box;
	public MasterData.MasterChallengeGunPool[] master_challenge_gunpool;
	public MasterData.MasterChallengeMode[] master_challenge_mode;
	public MasterData.MasterEvent[] master_event;
	public MasterData.MasterEventPrefab[] master_event_prefab;
	public MasterData.MasterGachaBox[] master_gachabox;
	public MasterData.MasterFamilyRegion[] master_family_local;
	public MasterData.MasterAdvertisementMileage[] master_ad_tv_mileage;
    public MasterData.MasterHotTime[] master_hot_time;
	public MasterData.MasterGunLevelSwap[] master_gun_level_swap;
	public MasterData.MasterFamilyFame[] master_family_fame;
	public MasterData.MasterQuestEventList[] master_quest_event_list;
	public MasterData.MasterQuestEventProgress[] master_quest_event_progress;
	public MasterData.MasterQuestEventSchedule[] master_quest_event_schedule;
	public MasterData.MasterQuestList[] master_quest_list;
	public MasterData.MasterQuestProgress[] master_quest_progress;
	public MasterData.MasterGoldBox[] master_gold_box;

    /// <summary>
    /// Parses one table file without storing it. The result is meant to be handed to LoadMasterFile
    /// with the same fieldName. It returns null, after logging, when no public field has that name.
    /// </summary>
    public  System.Array GetParsedMasterData(string fieldName, FileInfo masterFile)
    {
        Debug.Log("[MasterData]", string.Format("MasterDataManager GetParsedMasterData {0}", fieldName));
        
        // GetField returns null for an unknown or non-public name. That case goes to the else
        // branch, which logs and returns null rather than throwing.
        var field = this.GetType().GetField(fieldName);
        if(field != null)
        {
            try
            {
                // The whole file is read as UTF-8 text. A missing or unreadable file throws here,
                // and the catch logs the exception and rethrows it.
                string loadedData = File.ReadAllText(masterFile.FullName,Encoding.UTF8);
                var fieldType = field.FieldType;

                // For a field declared as MasterGunInfo[], GetElementType yields MasterGunInfo,
                // which tells ParseCsv what type each CSV row becomes.
                var elementType = fieldType.GetElementType();
                return MasterDataParser.ParseCsv(loadedData, elementType);
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat("마스터데이터 파일을 파싱할 수 없습니다. - {0}", e);
                throw e;
            }
        }
        else
        {
            Debug.LogErrorFormat("클라에 없는 테이블 입니다. {0}", fieldName);
        }

        return null;
    }

    /// <summary>
    /// Stores a parsed array into the field with the given name, replacing any earlier contents. An
    /// unknown name is only logged, and the table is left unchanged.
    /// </summary>
    public void LoadMasterFile(string fieldName, System.Array parsedData)
    {
        var field = this.GetType().GetField(fieldName);
        if(field != null)
        {
            try
            {
                var fieldType = field.FieldType;
                Debug.Log("[MasterData]", string.Format("MasterTable LoadMasterFile {0}", fieldName));
                // Arrays do not implement IConvertible, so Convert.ChangeType succeeds only when
                // parsedData is already exactly the field's array type, as GetParsedMasterData
                // produces for the same name. Any other type throws InvalidCastException, which
                // the catch logs and rethrows.
                field.SetValue(this, Convert.ChangeType(parsedData, fieldType));
            }
            catch(Exception e)
            {
                Debug.LogErrorFormat("마스터데이터 파일을 로드 할 수 없습니다. - {0}", e);
                throw e;
            }
        }
        else
        {
            Debug.LogErrorFormat("클라에 없는 테이블 입니다. {0}", fieldName);
        }
    }

    /// <summary>
    /// Returns the row whose CharacterID and Level both match, or null. A null
    /// master_character_client throws when its Length is read.
    /// </summary>
    public MasterData.MasterCharacterInfo GetMasterCharacterInfo(uint id, uint level)
	{
		// A level of 0 means the configured maximum character level. For example, with
		// character_max_level 30, a call with level 0 looks up the level-30 row.
		if(level ==0) level = Singleton<GlobalValue>.Instance.character_max_level;
		for(int i=0 ;i<master_character_client.Length;++i)
		{
			if(master_character_client[i].CharacterID == id && master_character_client[i].Level == level )
			{
				return master_character_client[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Sums LevelUpGold over the half-open range [startLevel, endLevel). For start 3 and end 5,
	/// only the rows for levels 3 and 4 are added. Equal or reversed bounds give 0.
	/// </summary>
	public uint GetCharacterLevelUpGold(uint id, uint startLevel, uint endLevel)
	{
		var levelUps = master_character_client.Where(x => x.CharacterID == id && x.Level >= startLevel && x.Level < endLevel).ToArray();
		uint cost = 0;
		for(int i=0;i<levelUps.Length;++i)
		{
			cost += levelUps[i].LevelUpGold;
		}
		return cost;
	}

	/// <summary>
	/// Scans this character's rows in array order and keeps the Level of each row the user has
	/// unlocked. It stops at the first row whose UnlockUserLevel exceeds userLevel, so it relies on
	/// rows being ordered by level. The result is one above the highest unlocked level, capped at
	/// character_max_level.
	/// </summary>
	public uint GetCharacterMaxLevel(uint id, uint userLevel)
	{
		uint level = 0;
		for (int i = 0; i < master_character_client.Length; ++i)
		{
			if (master_character_client[i].CharacterID == id)
			{
				if (master_character_client[i].UnlockUserLevel <= userLevel)
				{
					level = master_character_client[i].Level;
				}
				else break;
			}
		}

		// Example: levels 1 to 5 need user levels 1, 1, 3, 5 and 7, and userLevel is 4. The loop
		// keeps level 3 and breaks at level 4, so the method returns min(4, max). With no unlocked
		// row, level stays 0 and the result is min(1, max).
		return Math.Min(level + 1, Singleton<GlobalValue>.Instance.character_max_level);
	}

	/// <summary>
	/// Matches on GunID alone, so the first row for that gun, at whatever level, is returned. It
	/// returns null only when the table is null or empty.
	/// </summary>
	public MasterData.MasterGunInfo GetMasterGunInfo(uint id)
	{
		if (master_gun_client == null || master_gun_client.Length <= 0)
			return null;

		for(int i=0;i<master_gun_client.Length;++i)
		{
			if(master_gun_client[i].GunID == id)
			{
				return master_gun_client[i];
			}
		}
		// An unknown id falls back to the table's first row instead of null, so callers cannot
		// tell a miss from a real match by checking for null.
		return master_gun_client[0];
	}

	/// <summary>
	/// Same as the id-only overload but matches both GunID and Level. It also falls back to
	/// master_gun_client[0] when nothing matches.
	/// </summary>
	public MasterData.MasterGunInfo GetMasterGunInfo(uint id, uint level)
	{
		if (master_gun_client == null || master_gun_client.Length <= 0)
			return null;

		for (int i = 0; i < master_gun_client.Length; ++i)
		{
			if (master_gun_client[i].GunID == id && master_gun_client[i].Level == level)
			{
				return master_gun_client[i];
			}
		}
		return master_gun_client[0];
	}

	/// <summary>
	/// Returns the row matching both CarID and Level, or null. Unlike the gun lookups there is no
	/// null guard, so an unloaded table throws on Length.
	/// </summary>
	public MasterData.MasterCarInfo GetMasterCarInfo(uint carId, uint level)
	{
		var length = master_car_client.Length;
		for (int i = 0; i < length ; ++i)
		{
			if (master_car_client[i].CarID == carId && master_car_client[i].Level == level)
			{
				return master_car_client[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Same half-open sum as GetCharacterLevelUpGold, over car rows. Levels from startLevel up to,
	/// but not including, endLevel are counted.
	/// </summary>
	public uint GetCarLevelUpGold(uint id, uint startLevel, uint endLevel)
	{
		var levelUps = master_car_client.Where(x => x.CarID == id && x.Level >= startLevel && x.Level < endLevel).ToArray();
		uint cost = 0;
		for (int i = 0; i < levelUps.Length; ++i)
		{
			cost += levelUps[i].LevelUpGold;
		}
		return cost;
	}

	/// <summary>
	/// Same walk as GetCharacterMaxLevel. It breaks at the first car row above userLevel and
	/// returns one above the last unlocked level, capped at car_max_level.
	/// </summary>
	public uint GetCarMaxLevel(uint id, uint userLevel)
	{
		uint level = 0;
		for (int i = 0; i < master_car_client.Length; ++i)
		{
			if (master_car_client[i].CarID == id)
			{
				if (master_car_client[i].UnlockUserLevel <= userLevel)
				{
					level = master_car_client[i].Level;
				}
				else break;
			}
		}

		return Math.Min(level + 1, Singleton<GlobalValue>.Instance.car_max_level);
	}

	public MasterData.MasterCarSkinInfo GetMasterCarSkinInfo(uint id)
	{
		for (int i = 0; i < master_car_skin.Length; ++i)
		{
			if (master_car_skin[i].ID == id)
			{
				return master_car_skin[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Builds a group name from three separately chosen rows: the Prefix of id1, the Color of id2
	/// and the Postfix of id3, each passed through Localization.Get.
	/// </summary>
	public string GetMasterLeagueGroupNameInfo(uint id1, uint id2, uint id3)
	{
		MasterData.MasterLeagueGroupName info1 = GetMasterLeagueGroupNameInfo(id1);
		MasterData.MasterLeagueGroupName info2 = GetMasterLeagueGroupNameInfo(id2);
		MasterData.MasterLeagueGroupName info3 = GetMasterLeagueGroupNameInfo(id3);

		StringBuilder sb = new StringBuilder();
		// A missing row contributes an empty string, but the separating spaces are always
		// appended. With id2 missing the result is "A  C", with two spaces, and with all three
		// missing it is two spaces.
		sb.Append(info1 != null ? Localization.Get(info1.Prefix) : string.Empty);
		sb.Append(" ");
		sb.Append(info2 != null ? Localization.Get(info2.Color) : string.Empty);
		sb.Append(" ");
		sb.Append(info3 != null ? Localization.Get(info3.Postfix) : string.Empty);

		return sb.ToString();
	}

	/// <summary>
	/// Array.Exists and Array.Find scan the table twice for the same predicate. The result is the
	/// first row with that ID, or null.
	/// </summary>
	MasterData.MasterLeagueGroupName GetMasterLeagueGroupNameInfo(uint id)
	{
		if (Array.Exists(master_league_group_name, x => x.ID == id))
		{
			return Array.Find(master_league_group_name, x => x.ID == id);
		}

		return null;
	}
	/// <summary>
	/// Returns the ID of the league with the strictly highest RelegateFame. On a tie the earlier
	/// row wins. If no RelegateFame is above 0, or the table is empty, it returns 0.
	/// </summary>
	public uint GetMasterGodFatherLeagueInfo()
	{
		uint iMaxFame = 0;
		uint iLeagueId = 0;
		for (int iLoop = 0; iLoop < master_league.Length; iLoop++)
		{
			if (master_league[iLoop].RelegateFame > iMaxFame)
			{
				iMaxFame = master_league[iLoop].RelegateFame;
				iLeagueId = master_league[iLoop].ID;
			}
		}
		return iLeagueId;
	}
	public MasterData.MasterLeagueInfo GetMasterLeagueInfo(uint id)
	{
		return Array.Find(master_league, x => x.ID == id);
	}

	/// <summary>
	/// Picks the first league whose half-open range [StartFame, PromoteFame) contains fame. For
	/// StartFame 100 and PromoteFame 200, fame 199 matches but fame 200 does not. Fame outside
	/// every range gives null.
	/// </summary>
	public MasterData.MasterLeagueInfo GetMasterLeagueInfoByFame(uint fame)
	{
		for (int i = 0; i < master_league.Length; ++i)
		{
			if (master_league[i].PromoteFame > fame && master_league[i].StartFame <= fame)
			{
				return master_league[i];
			}
		}
		return null;
	}

	public MasterData.MasterCharacterCostumeInfo GetMasterCostumeInfo(uint id)
	{
        for (int i = 0; i < master_costume.Length; ++i)
        {
            if (master_costume[i].ID == id)
            {
                return master_costume[i];
            }
        }

        return null;
	}

	/// <summary>
	/// When the table is null or empty, it is replaced with two built-in rows, ID 0 "Italy" and ID
	/// 1 "Desert". That change persists on this instance, so a later LoadMasterFile for this field
	/// overwrites it.
	/// </summary>
	public MasterData.MasterBattleMap GetMasterBattleMap(int id)
	{
        if (master_battle_map == null || master_battle_map.Length == 0)
        {
            master_battle_map = new MasterData.MasterBattleMap[2];

            master_battle_map[0] = new MasterData.MasterBattleMap();
            master_battle_map[0].ID = 0;
            master_battle_map[0].Map = "Italy";

            master_battle_map[1] = new MasterData.MasterBattleMap();
            master_battle_map[1].ID = 1;
            master_battle_map[1].Map = "Desert";
        }

        for (int i = 0; i < master_battle_map.Length; ++i)
		{
			if (master_battle_map[i].ID == id)
			{
				return master_battle_map[i];
			}
		}

		// An unmatched id returns the first row, which after the built-in defaults is ID 0, so
		// this method never returns null.
		return master_battle_map[0];
	}

	public MasterData.MasterGunStatsUI GetGunStatUIInfo(uint gunID)
	{
		for(int i=0 ;i<master_gun_stats_ui.Length;++i)
		{
			if(master_gun_stats_ui[i].GunID == gunID)
			{
				return master_gun_stats_ui[i];
			}
		}
		return null;

	}

	public MasterData.MasterSkillStatusEffect GetMasterSkillStatusEffet(uint id)
	{
		for(int i=0;i<master_skill_status_effect.Length ; ++i)
		{
			if(master_skill_status_effect[i].StatusEffectID == id)
			{
				return master_skill_status_effect[i];
			}
		}
		return null;
	}

	public MasterData.MasterSkill GetMasterSkill(uint id)
	{
		return Array.Find(master_skill, x => x.ID == id);
	}

	public MasterData.MasterSkillStatusEffectCondition GetMasterSkillCondition(uint id)
	{
		return Array.Find(master_skill_condition, x => x.ConditionID == id);
	}

	public MasterData.MasterSkillDamage GetMasterSkillDamage(uint id)
	{
		return Array.Find(master_skill_damage, x => x.ID == id);
	}

	public MasterData.MasterSkillSpawn GetMasterSkillSpawn(uint id)
	{
		return Array.Find(master_skill_spawn, x => x.ID == id);
	}

	public MasterData.MasterMember GetMasterMember(uint memberID)
	{
		for(int i=0; i<master_member.Length; ++i)
		{
			if( master_member[i].ID == memberID)
			{
				return master_member[i];
			}
		}
		return null;
	}

	public MasterData.MasterMemberLevel GetMasterMemberLevelInfo(uint level)
	{
		return Array.Find(master_member_level, x => x.Level == level);
	}

	/// <summary>
	/// Returns every member row for which LocalUserData has no member info. The result depends on
	/// the user data at call time, and it makes one GetMemberInfo call per table row.
	/// </summary>
	public List<MasterData.MasterMember> GetDontHaveMember()
	{
		List<MasterData.MasterMember> listMasterMember = new List<MasterData.MasterMember>();
		for (int iLoop = 0; iLoop < master_member.Length; ++iLoop)
		{
			MasterData.Member Member = Singleton<LocalUserData>.Instance.GetMemberInfo(master_member[iLoop].ID);
			if (Member == null)
			{
				listMasterMember.Add(master_member[iLoop]);
			}
		}
		return listMasterMember;
	}

	public MasterData.MasterMemberCollection GetMasterMemberCollection(uint collectionID)
	{
		for(int i=0;i<master_member_collection.Length;++i)
		{
			if(master_member_collection[i].CollectionID == collectionID)
			{
				return master_member_collection[i];
			}
		}
		return null;
	}

	public MasterData.MasterMemberCollection GetMasterMemberCollection(uint group, uint level)
	{
		for(int i=0;i<master_member_collection.Length;++i)
		{
			if(master_member_collection[i].Group == group && master_member_collection[i].Level == level)
			{
				return master_member_collection[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Adds up Value over every collection row of the given type and group whose Level is at most
	/// curLevel. For example, rows at levels 1, 2 and 3 with values 5, 5 and 10 and curLevel 2 give
	/// 10. With no match the sum is 0.
	/// </summary>
	public float GetAccMasterMemberCollection(uint type, uint group, uint curLevel)
	{
		return master_member_collection.Sum(x => { if (x.Type == type && x.Group == group && x.Level <= curLevel) { return x.Value; } return 0; });
	}

	/// <summary>
	/// Returns all rows of the group up to and including curLevel, regardless of Type, in table
	/// order.
	/// </summary>
	public MasterData.MasterMemberCollection[] GetMasterMemberCollections(uint group, uint curLevel)
	{
		return master_member_collection.Where(x => x.Group == group && x.Level <= curLevel).ToArray();
	}

	public MasterData.MasterStoryChapterInfo GetMasterStoryChapterInfo(uint id)
	{
		return Array.Find(master_story_chapter,x => x.ID == id);
	}

	public MasterData.MasterStoryStepInfo GetMasterStoryStepInfo(uint id)
	{
		return Array.Find(master_story_step, x => x.ID == id);
	}

	public MasterData.MasterStoryCutSceneInfo GetMasterStoryCutSceneInfo(uint id)
	{
		return Array.Find(master_story_cutscene, x => x.ID == id);
	}

	public MasterData.MasterStoryBoxInfo GetMasterStoryBoxInfoByID(uint id)
	{
		for (int i = 0; i < master_story_box.Length; ++i)
		{
			if (id == master_story_box[i].ID)
				return master_story_box[i];
		}
		return null;
	}

	/// <summary>
	/// Returns the first box, in array order, whose Star is at least starCount. With Star values 3,
	/// 6 and 9, starCount 4 gives the 6-star box. A count above every Star gives the last box, and
	/// Last throws on an empty table.
	/// </summary>
	public MasterData.MasterStoryBoxInfo GetMasterStoryBoxInfoByStar(uint starCount)
	{
		for(int i=0;i<master_story_box.Length;++i)
		{
			if( starCount <= master_story_box[i].Star )
				return master_story_box[i];
		}
		return master_story_box.Last();
	}

	public MasterData.MasterStoryBoxPoolInfo[] GetMasterStoryBoxPools(uint poolID)
	{
		return Array.FindAll(master_story_box_pool, x => x.PoolID == poolID);
	}

    public MasterData.MasterGunScoreInfo GetMasterGunScoreInfo(uint gunRarityID)
    {
        return Array.Find(master_gun_score, x => x.Rarity_TGunRarity_ID == gunRarityID);
    }

    public MasterData.MasterGunScoreLeagueScoreInfo GetMasterGunScoreLeagueScore(uint unlockLeagueID)
    {
        return Array.Find(master_gun_score_league_score, x => x.UnlockLeague_TLeague_ID == unlockLeagueID);
    }

    public MasterData.MasterGunLevelInfo GetMasterGunLevelInfo(uint gunLevel)
    {
        return Array.Find(master_gun_level, x => x.GunLevel == gunLevel);
    }

    /// <summary>
    /// Starting at the row for currentLevel, subtracts each row's card cost for the grade from
    /// gunCount in array order. It returns the first level whose cost can no longer be covered, or
    /// the first level with a card cost of 0. If the scan ends, it returns 0.
    /// </summary>
    public uint GetGunUpgradableLevel(GunGrade gunGrade, uint currentLevel, uint gunCount)
    {
        int remainGunCount = (int)gunCount;
        for(int i = 0; i < master_gun_level.Length; ++i)
        {
            if (master_gun_level[i].GunLevel < currentLevel)
                continue;

            // Example: card costs 2, 4 and 8 for levels 1, 2 and 3, with currentLevel 1 and
            // gunCount 7. The remainder goes 5, then 1, then -7, so the method returns 3. The int
            // cast lets the remainder go negative instead of wrapping as a uint would.
            remainGunCount -= (int)master_gun_level[i].GetCardCount(gunGrade);
            if (remainGunCount < 0)
            {
                return master_gun_level[i].GunLevel;
            }
            else if (master_gun_level[i].GetCardCount(gunGrade) == 0)
            {
                return master_gun_level[i].GunLevel;
            }
        }
        return 0;
    }

    /// <summary>
    /// Unlike the character and car sums, both ends are inclusive: every row with currentLevel
    /// &lt;= GunLevel &lt;= targetLevel adds its upgrade gold. Levels 3 to 5 add three rows. A
    /// current level above the target returns 0.
    /// </summary>
    public uint GetGunUpgradeGold(GunGrade gunGrade, uint currentLevel, uint targetLevel)
    {
        if (currentLevel > targetLevel)
            return 0;

        uint retValue = 0;
        for(int i = 0; i < master_gun_level.Length; ++i)
        {
            if(currentLevel <= master_gun_level[i].GunLevel && master_gun_level[i].GunLevel <= targetLevel)
            {
                retValue += master_gun_level[i].GetUpgradeGold(gunGrade);
            }
        }

        return retValue;
    }

    /// <summary>
    /// Uses the same inclusive range as GetGunUpgradeGold but sums the card count per grade. Equal
    /// levels add exactly one row.
    /// </summary>
    public uint GetNeededGunCard(GunGrade gunGrade, uint currentLevel, uint targetLevel)
    {
        if (currentLevel > targetLevel)
            return 0;

        uint retValue = 0;
        for (int i = 0; i < master_gun_level.Length; ++i)
        {
            if (currentLevel <= master_gun_level[i].GunLevel && master_gun_level[i].GunLevel <= targetLevel)
            {
                retValue += master_gun_level[i].GetCardCount(gunGrade);
            }
        }

        return retValue;
    }

    public MasterData.MasterGunCompanyFriendShip GetMasterGunCompanyFriendship(uint companyID, uint level)
    {
        return Array.Find(master_gun_company_friendship, x => (x.GunCompanyID_TGunCompany_ID == companyID && x.FriendshipLevel == level));
    }

    public MasterData.MasterGunFriendshipPoint GetMasterGunFriendshipPoint(uint companyID, uint rarity)
    {
        return Array.Find(master_gun_friendship_point, x => (x.Rarity_TGunRarity_ID == rarity));
    }

    /// <summary>
    /// Totals StatBonus per StatType across every friendship row of this company at or below level.
    /// Levels 1 and 2 each giving +2 "Attack" produce {"Attack": 4}. A key is created at 0 the
    /// first time its stat type is seen.
    /// </summary>
    public Dictionary<string, float> GetMasterGunCompanyFriendshopBonus(uint compayID, uint level)
    {
        Dictionary<string, float> retValue = new Dictionary<string, float>();
        for(int i = 0; i < master_gun_company_friendship.Length; ++i)
        {
            if(master_gun_company_friendship[i].GunCompanyID_TGunCompany_ID == compayID && master_gun_company_friendship[i].FriendshipLevel <= level)
            {
                if (retValue.ContainsKey(master_gun_company_friendship[i].StatType) == false)
                    retValue.Add(master_gun_company_friendship[i].StatType, 0);
                retValue[master_gun_company_friendship[i].StatType] += master_gun_company_friendship[i].StatBonus;
            }
        }
        return retValue;
    }

    public MasterData.MasterGunCompany GetMasterGunCompany(uint companyID)
    {
        return Array.Find(master_gun_company, x => x.ID == companyID);
    }

    public MasterData.MasterSponsorCompany GetMasterSponsorCompany(uint companyID)
    {
        return Array.Find(master_sponsor_company, x => x.ID == companyID);
    }

    public MasterData.MasterGunRarity GetMasterGunRarity(uint rarityID)
    {
        return Array.Find(master_gun_rarity, x => x.ID == rarityID);
    }

    public MasterData.MasterBingoCard GetMasterBingoCard(uint id)
    {
        return Array.Find(master_bingo_card, x => x.ID == id);
    }

    public MasterData.MasterSponsorEvent GetMasterSponsorEvent(string day, uint challengeId)
    {
        return Array.Find(master_sponsor_event, x => x.ChallengeID == challengeId && x.DayOfWeek == day);
    }

    public MasterData.MasterSponsorReward GetMasterSponsorReward(uint challengeID)
    {
        return Array.Find(master_sponsor_reward, x => x.ID == challengeID);
    }

    public MasterData.MasterStorySpotInfo GetMasterSpotInfo(uint id)
    {
        for (int i = 0; i < master_story_spot.Length; ++i)
        {
            if (master_story_spot[i].ID == id)
                return master_story_spot[i];
        }
        return null;
    }

    public MasterData.MasterStoryChapterInfo GetMasterChapterInfo(uint groupID)
    {
        for (int i = 0; i < master_story_chapter.Length; ++i)
        {
            if (master_story_chapter[i].GroupID == groupID)
                return master_story_chapter[i];
        }
        return null;
    }

    public MasterData.MasterStoryEpisodeInfo GetMasterEpisodeInfo(uint groupID, uint episode)
    {
        for (int i = 0; i < master_story_episodes.Length; ++i)
        {
            if (master_story_episodes[i].GroupID == groupID
                && master_story_episodes[i].Episode == episode)
                return master_story_episodes[i];
        }

        return null;
    }


    public MasterData.MasterJobBackground GetMasterJobBackgroundInfo(uint id)
	{
		return Array.Find(master_job_background, x => x.BackgroundID == id);
	}

	public MasterData.MasterAgit GetMasterAgit(uint id)
	{
		return Array.Find(master_agit, x => x.ID == id);
	}

	public MasterData.MasterFamilyMark GetMasterFamilyMark(uint id)
	{
		return Array.Find(master_family_mark, x => x.ID == id);
	}

	public MasterData.MasterDonationCapacity GetMasterDonationCapacity(uint leagueID)
	{
		return Array.Find(master_family_gun_request, x => x.LeagueID == leagueID);
	}

	/// <summary>
	/// Returns the first row matching both type keys, or null. Any exception from the search, such
	/// as ArgumentNullException when the table is not loaded, is logged and turned into null.
	/// </summary>
	public MasterData.MasterRewardTable GetMasterRewardInfo(uint type1, uint type2)
    {
		try
		{
			return Array.Find(master_reward_type, x => x.Type1 == type1 && x.Type2 == type2);
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
			return null;
		}
	}

	public MasterData.MasterPerformanceIcon GetMasterPerformanceIcon(uint id)
	{
		return Array.Find(master_pvp_performance, x => x.ID == id);
	}

	/// <summary>
	/// Finds the grade whose inclusive range [RequireFrom, RequireTo] holds count and returns its
	/// RewardCount. With a 5 to 9 row, count 9 matches. No matching row gives 0.
	/// </summary>
	public uint GetMasterPerformanceRewardCount(int count)
	{
		MasterData.MasterPerformanceGrade masterData = Array.Find(master_pvp_performance_grade, x => x.RequireFrom <= count && x.RequireTo >= count);
		if (masterData != null)
			return masterData.RewardCount;

		return 0;
	}

    public MasterData.MasterLoginReward[] GetMasterLoginRewardArray(uint scheduleID)
    {
        return master_login_reward.Where(x => x.ScheduleID == scheduleID).ToArray();
    }

    /// <summary>
    /// From here, lookups that test the array for null return null when the table is not loaded.
    /// The Array.Find and Array.FindAll lookups without that test throw ArgumentNullException
    /// instead.
    /// </summary>
    public MasterData.MasterLoginRewardSchedule GetMasterLoginRewardSchedule(uint scheduleID)
    {
        if (master_login_reward_schedule == null)
            return null;
        return Array.Find(master_login_reward_schedule, x => x.ID == scheduleID);
    }

    public MasterData.MasterLoadingPage GetMasterLoadingPage(string sceneName)
    {
        if (master_loadingpage == null)
            return null;
        return Array.Find(master_loadingpage, x => x.Scene == sceneName);
    }

    public MasterData.MasterLoadingPageImage[] GetMasterLoadingPageImage(uint id)
    {
        if (master_loadingpageimage == null)
            return null;
        return Array.FindAll(master_loadingpageimage, x => x.ID == id);
    }

    public MasterData.MasterLoadingPageTip[] GetMasterLoadingPageTip(uint id)
    {
        if (master_loadingpagetip == null)
            return null;
        return Array.FindAll(master_loadingpagetip, x => x.ID == id);
    }

    public MasterData.MasterDefeatDialogue[] GetMasterDefeatDalouge(uint charID)
    {
        if (master_pvp_result_desc == null)
            return null;
        return Array.FindAll(master_pvp_result_desc, x => x.ChraID_TCharacter_CharacterID == charID);
    }

    public MasterData.MasterGachaOption GetMasterGachaOption(uint shopProductID)
    {
        if (master_gacha_option == null)
            return null;
        return Array.Find(master_gacha_option, x => x._TID_Shop_Gacha == shopProductID);
    }

    public MasterData.MasterGachaOptionCompany GetMasterGachaOptionCompany(uint shopProductID)
    {
        if (master_gacha_option_company == null)
            return null;
        return Array.Find(master_gacha_option_company, x => x._TID_Shop_Gacha_Company == shopProductID);
    }

    public MasterData.MasterGunAddOn GetMasterGunAddOn(uint addonID, uint level)
    {
        if (master_gunaddon == null)
            return null;
        return Array.Find(master_gunaddon, x => x.ID == addonID && x.Level == level);
    }

    public MasterData.MasterGunAddOnLevel GetMasterGunAddOnLevel(uint level)
    {
        if (master_gunaddon_level == null)
            return null;
        return Array.Find(master_gunaddon_level, x => x.Level == level);
    }

    public MasterData.MasterGunAddOnSlot GetMasterGunAddOnSlot(uint gunID)
    {
        if (master_gunaddon_slot == null)
            return null;
        return Array.Find(master_gunaddon_slot, x => x.GunID_TGun_ID == gunID);
    }

    public MasterData.MasterGunAddOnRarity GetMasterGunAddOnRarity(uint rarity)
    {
        if (master_gunaddon_rarity == null)
            return null;
        return Array.Find(master_gunaddon_rarity, x => x.ID == rarity);
    }

    public MasterData.MasterAcc GetMasterAccessory(uint accID, uint level)
    {
        if (master_acc == null)
            return null;
        return Array.Find(master_acc, x => x.ID == accID && x.Level == level);
    }

    public MasterData.MasterAccSlot GetMasterAccessorySlot(uint characterID)
    {
        if (master_acc_slot == null)
            return null;
        return Array.Find(master_acc_slot, x => x.CharacterID_TCharacter_CharacterID == characterID);
    }

    public MasterData.MasterAccLevel GetMasterAccessoryLevel(uint level)
    {
        if (master_acc_level == null)
            return null;
        return Array.Find(master_acc_level, x => x.Level == level);
    }

    public MasterData.MasterAccRarity GetMasterAccessoryRarity(uint rariity)
    {
        if (master_acc_rarity == null)
            return null;
        return Array.Find(master_acc_rarity, x => x.ID == rariity);
    }

    public MasterData.MasterAccEffect GetMasterAccessoryEffect(uint id)
    {
        if (master_acc_effects == null)
            return null;
        return Array.Find(master_acc_effects, x => x.ID == id);

    }

	public MasterData.MasterFamilyBuff[] GetMasterFamilyBuff(uint level)
	{
		if (master_family_buff == null)
			return null;
		return Array.FindAll(master_family_buff, x => x.Level == level);
	}

	public MasterData.MasterLeaguePvPBox GetMasterLeaguePvPBox(uint id)
	{
		return Array.Find(master_league_pvp_box, x => x.ID == id);
	}

	public MasterData.MasterLeaguePvPBox GetMasterLeaguePvPBoxByLeagueAndGrade(uint leagueID, uint grade)
	{
		return Array.Find(master_league_pvp_box, x => x.LeagueID == leagueID && x.Grade == grade);
	}

	public MasterData.MasterLeaguePvPMission GetMasterLeaguePvPMission(uint id)
	{
		return Array.Find(master_league_pvp_mission, x => x.ID == id);
	}

	public MasterData.MasterLeaguePvPMissionCondition GetMasterLeaguePvPMissionCondition(uint id)
	{
		return Array.Find(master_league_pvp_mission_condition, x => x.ID == id);
	}

	public MasterData.MasterLeagueSeasonReward[] GetMasterLeagueSeasonRewards(DefsLeague.LeagueGrade leagueGrade)
	{
		return Array.FindAll(master_league_season_reward, x => x.LeagueGrade == leagueGrade);
	}

	/// <summary>
	/// Picks the first reward row for the grade whose inclusive rank band [RankFrom, RankTo]
	/// contains rank. Rank 10 matches a 1 to 10 band.
	/// </summary>
	public MasterData.MasterLeagueSeasonReward GetMasterLeagueSeasonReward(DefsLeague.LeagueGrade leagueGrade, uint rank)
	{
		return Array.Find(master_league_season_reward, x => x.LeagueGrade == leagueGrade && x.RankFrom <= rank && x.RankTo >= rank);
	}

	public MasterData.MasterLeagueSeasonReward[] GetMasterLeagueSeasonRewards(uint masterID)
	{
		return Array.FindAll(master_league_season_reward, x => x.LeagueID == masterID);
	}

	/// <summary>
	/// Returns true as soon as any shop row has the given ShopType. An empty table gives false.
	/// </summary>
	public bool CheckShopOpen(DefsShop.CASH_SHOP_TYPE shopType)
	{
		for (int i = 0; i < master_shop.Length; ++i)
		{
			if (master_shop[i].ShopType == shopType)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Returns the position of the character in master_shop_character, not an ID. A miss also
	/// returns 0, which cannot be told apart from a match at index 0.
	/// </summary>
	public int GetCharacterShopIdx(uint characterID)
	{
		for (int i = 0; i < master_shop_character.Length; ++i)
		{
			if (master_shop_character[i].CharacterID_TCharacter_CharacterID == characterID)
			{
				return i;
			}
		}

		return 0;
	}

	public int GetCarShopIdx(uint carID)
	{
		for (int i = 0; i < master_shop_car.Length; ++i)
		{
			if (master_shop_car[i].CarID_TCar_CarID == carID)
			{
				return i;
			}
		}

		return 0;
	}

	public MasterData.MasterShop_Car GetMasterShopCar(uint carID)
	{
		return Array.Find(master_shop_car, x => x.CarID_TCar_CarID == carID);
	}

    public MasterData.MasterShop_CarSkin GetMasterShopCarSkin(uint carSkinID)
    {
        return Array.Find(master_shop_car_skin, x => x.CarSkinID_TCarSkin_ID == carSkinID);
    }

    /// <summary>
    /// Fetches any table by field name and returns it as a MasterShop_Base[]. Array covariance
    /// makes this work when the field's element type is a reference type derived from
    /// MasterShop_Base. Otherwise `as` yields null, as an unknown name does.
    /// </summary>
    public MasterData.MasterShop_Base[] GetShopProductsBase(string fieldName)
	{
		var field = this.GetType().GetField(fieldName);
		if (field != null)
		{
			return field.GetValue(this) as MasterData.MasterShop_Base[];
		}

		return null;
	}

	/// <summary>
	/// Same reflection lookup, typed as MasterShopProduct_Base[]. It returns null for unknown names
	/// and incompatible element types.
	/// </summary>
	public MasterData.MasterShopProduct_Base[] GetShopProducts(string fieldName)
	{
		var field = this.GetType().GetField(fieldName);
		if (field != null)
		{
			return field.GetValue(this) as MasterData.MasterShopProduct_Base[];
		}

		return null;
	}

    /// <summary>
    /// Same reflection lookup, typed as MasterShopStoreProduct_Base[].
    /// </summary>
    public MasterData.MasterShopStoreProduct_Base[] GetStoreProducts(string fieldName)
    {
        var field = this.GetType().GetField(fieldName);
        if (field != null)
        {
            return field.GetValue(this) as MasterData.MasterShopStoreProduct_Base[];
        }

        return null;
    }

    /// <summary>
    /// Reads .Value straight from the Find result, so a fieldName with no matching row throws
    /// NullReferenceException instead of returning a default.
    /// </summary>
    public float GetMasterAttDefScoreValue(string fieldName)
	{
		return Array.Find(master_attdefscore, x => x.Field == fieldName).Value;
	}

	public MasterData.MasterAttDefScoreBuff GetMasterAttDefScoreBuff(uint level)
	{
		return Array.Find(master_attdefscore_buff, x => x.Level == level);
	}

	/// <summary>
	/// This helper and the five after it read one ratio from the buff row for level. When no row
	/// exists for that level they return 0f.
	/// </summary>
	public float GetMasterAttDefScoreBuff_AddOnRatio(uint level)
	{
		var data = GetMasterAttDefScoreBuff(level);
		if (data != null)
			return data.AddonRatio;
		return 0f;
	}

	public float GetMasterAttDefScoreBuff_FriendshipRatio(uint level)
	{
		var data = GetMasterAttDefScoreBuff(level);
		if (data != null)
			return data.FriendshipRatio;
		return 0f;
	}

	public float GetMasterAttDefScoreBuff_FamilyRatio(uint level)
	{
		var data = GetMasterAttDefScoreBuff(level);
		if (data != null)
			return data.FamilyRatio;
		return 0f;
	}

	public float GetMasterAttDefScoreBuff_MemberRatio(uint level)
	{
		var data = GetMasterAttDefScoreBuff(level);
		if (data != null)
			return data.MemberRatio;
		return 0f;
	}

	public float GetMasterAttDefScoreBuff_AttTalentRatio(uint level)
	{
		var data = GetMasterAttDefScoreBuff(level);
		if (data != null)
			return data.AttTalentRatio;
		return 0f;
	}

	public float GetMasterAttDefScoreBuff_DefTalentRatio(uint level)
	{
		var data = GetMasterAttDefScoreBuff(level);
		if (data != null)
			return data.DefTalentRatio;
		return 0f;
	}

    /// <summary>
    /// Picks the first difficulty band, in array order, whose half-open range [GreaterThanEqual,
    /// LessThan) contains the value. Bands 0 to 1 and 1 to 2 put 1.0 in the second. A value outside
    /// every band gets the last row, which throws on an empty table.
    /// </summary>
    public MasterData.MasterAttDefScoreDifficulty GetMasterAttDefScoreDifficulty(float difficulty)
    {
        for (int i = 0; i < master_attdefscore_difficulty.Length; ++i)
        {
            if (master_attdefscore_difficulty[i].GreaterThanEqual <= difficulty &&
                difficulty < master_attdefscore_difficulty[i].LessThan)
                return master_attdefscore_difficulty[i];
        }

        return master_attdefscore_difficulty.Last();
    }

    public MasterData.MasterTalent GetMasterTalent(uint id)
	{
		return Array.Find(master_talent, x => x.ID == id);
	}

	public MasterData.MasterLeagueStarBoxReward GetMasterLeagueStarBoxReward(uint leagueid)
	{
		return Array.Find(master_league_star_box_reward, x => x.LeagueID == leagueid);
	}

	public MasterData.MasterGunTier GetMasterGunTier(uint gunid)
	{
		return Array.Find(master_gun_tier, x => x.GunID == gunid);
	}

	/// <summary>
	/// Matches league, win type and an inclusive streak band [StreakMin, StreakMax]. With a 3 to 5
	/// band, streak 5 matches. Otherwise the result is null.
	/// </summary>
	public MasterData.MasterLeagueDummy GetMasterLeagueDummy(uint leagueId, bool winType, uint streak)
	{
		var masterData = Array.Find(master_leaguedummy, x => x.LeagueID == leagueId && x.WinType == winType && x.StreakMin <= streak && x.StreakMax >= streak);
		return masterData;
	}

	public MasterData.MasterUserLevelExp GetMasterUserLevelExp(uint level)
	{
		return Array.Find(master_user_level_exp, x => x.Level == level);
	}

	public MasterData.MasterLeaderboard GetMasterLeaderboard(string leaderboard)
	{
		return Array.Find(master_leaderboard, x => x.Leaderboard == leaderboard);
	}

	public MasterData.MasterMailCategory GetMasterMailCategory(uint id)
	{
		return Array.Find(master_reward_mail_category, x => x.ID == id);
	}

	/// <summary>
	/// type2 defaults to 0, so a one-argument call matches only rows whose Type2 is 0.
	/// </summary>
	public MasterData.MasterSystemAlarm GetMasterSystemAlarm(uint type1, uint type2 = 0)
	{
		return Array.Find(master_system_alarm, x => x.Type1 == type1 && x.Type2 == type2);
	}

	public MasterData.MasterGameResult GetMasterGameResult(uint id)
	{
		return Array.Find(master_game_result, x => x.ID == id);
	}

	public MasterData.MasterShopProduct_Android GetMasterShopProduct(uint productID)
	{
		return Array.Find(master_shop_product_android, x => x.ID == productID);
	}

    /// <summary>
    /// Returns the Android product array itself as a MasterShopProductBase[] through array
    /// covariance. It is not a copy, so changes to it change the table.
    /// </summary>
    public MasterData.MasterShopProductBase[] GetMasterShopProductList()
    {
        return master_shop_product_android;
    }

    public MasterData.MasterCharacterPortrait GetMasterCharacterPortrait(uint characterID)
	{
		return Array.Find(master_loadingpage_character, x => x.ID == characterID);
	}

	public MasterData.MasterContentsGuide GetMasterContentGuide(string completeType, uint completeValue)
	{
		return Array.Find(master_contents_guide, x => x.CompleteType == completeType && x.CompleteValue == completeValue);
	}

	public MasterData.MasterShopPackageItem[] GetMasterShopPackageItem(uint id)
	{
		return Array.FindAll(master_shop_item, x => x.ID == id);
	}

	public MasterData.MasterShopPackageItem[] GetMasterShopPackageItemForPackageRewardInfo(uint id)
	{
		return Array.FindAll(master_shop_item_detail, x => x.ID == id);
	}

	/// <summary>
	/// Both bands are inclusive: fame must lie in [StartFame, EndFame] and the lose streak in
	/// [MinLoseStreakCount, MaxLoseStreakCount]. The first row meeting all four bounds wins.
	/// </summary>
	public MasterData.MasterMatchingAI GetMasterMatchingAI(uint currentFame, uint currentLoseStreak)
	{
		if (master_matching_ai == null)
			return null;
		return Array.Find(master_matching_ai, x => x.StartFame <= currentFame && currentFame <= x.EndFame && x.MinLoseStreakCount <= currentLoseStreak && x.MaxLoseStreakCount >= currentLoseStreak);
	}

	public MasterData.MasterChallengeEvent GetMasterChallengeEvent(uint id)
	{
		return Array.Find(master_challenge_event, x => x.ID == id);
	}

	public MasterData.MasterChallengeNormal GetMasterChallengeNormal(uint id)
	{
		return Array.Find(master_challenge_normal, x => x.ID == id);
	}

	public MasterData.MasterChallengeReward GetMasterChallengeReward(uint id, uint win)
	{
		return Array.Find(master_challenge_reward, x => x.RewardID == id && x.WinCount == win);
	}

	public MasterData.MasterChallengeReward[] GetMasterChallengeRewards(uint id)
	{
		return Array.FindAll(master_challenge_reward, x => x.RewardID == id);
	}

	public MasterData.MasterChallengeRewardBox GetMasterChallengeRewardBox(uint id)
	{
		return Array.Find(master_challenge_reward_box, x => x.ID == id);
	}

	public MasterData.MasterGachaBox GetMasterGachaBox(string boxType, uint index)
	{
		return Array.Find(master_gachabox, x => x.BoxType == boxType && x.BoxIndex == index);
	}

	public MasterData.MasterEvent[] GetOpenedEvent()
	{
		// Keeps the events whose IsBeingHeld() returns true at call time, so repeated calls can
		// differ as time passes.
		return Array.FindAll(master_event, x => true == x.IsBeingHeld());
	}

	/// <summary>
	/// A null or empty code falls back to the region with Order 1. A non-empty code that matches no
	/// Code2 returns null, not the default.
	/// </summary>
	public MasterData.MasterFamilyRegion GetMasterFamilyRegion(string code)
	{
		if (string.IsNullOrEmpty(code))
			return GetDefaultMasterFamilyRegion();

		return Array.Find(master_family_local, x => x.Code2 == code);
	}

	public MasterData.MasterFamilyRegion GetDefaultMasterFamilyRegion()
	{
		return Array.Find(master_family_local, x => x.Order == 1);
	}

	public MasterData.MasterAdvertisementMileage GetMasterAdvertisementMileage(uint step)
	{
		if (master_ad_tv_mileage == null)
			return null;
		return Array.Find(master_ad_tv_mileage, x => x.Step == step);
	}

    /// <summary>
    /// Keeps hot times whose IsBeingHeld property is true. The overload below also requires Type to
    /// equal eventType.
    /// </summary>
    public MasterData.MasterHotTime[] GetOpendHotTime()
	{
		return Array.FindAll(master_hot_time, x => true == x.IsBeingHeld);
	}
	public MasterData.MasterHotTime[] GetOpendHotTime(string eventType)
	{
		return Array.FindAll(master_hot_time ,x=> true == x.IsBeingHeld && x.Type == eventType );
	}

	public MasterData.MasterMapInfo GetMasterMapInfo(uint mapID)
	{
		return Array.Find(master_map, x => x.ID == mapID);
	}

	/// <summary>
	/// Matches the ID only among maps whose BattleType is "Friend". Any other map with that ID
	/// gives null.
	/// </summary>
	public MasterData.MasterMapInfo GetMasterFriendlyBattleMapInfo(uint mapID)
	{
		return Array.Find(master_map, x => x.BattleType == "Friend" && x.ID == mapID);
	}

	/// <summary>
	/// Among visible hot times that start strictly after prevTime, finds the smallest gap and
	/// returns every entry starting at exactly that gap. With starts at +10, +10 and +30 minutes,
	/// it returns the two +10 entries.
	/// </summary>
	public MasterData.MasterHotTime[] GetNextHotTime(DateTime prevTime)
	{
		TimeSpan minTime = TimeSpan.MaxValue;
		TimeSpan CheckTime;
		List<MasterData.MasterHotTime> retList = new List<MasterData.MasterHotTime>();
		for (int i = 0; i < master_hot_time.Length; ++i)
		{
			if (0 == master_hot_time[i].Visible)
				continue;
			CheckTime = master_hot_time[i].StartDatetime - prevTime;
			// Only a positive gap counts, so entries that start at or before prevTime are ignored.
			// If none remain, the method returns an empty array.
			if (0 < CheckTime.TotalMinutes)
			{
				if (CheckTime < minTime)
				{
					minTime = CheckTime;
					retList.Clear();
					retList.Add(master_hot_time[i]);
				}
				else if (CheckTime == minTime)
				{
					retList.Add(master_hot_time[i]);
				}
			}
		}
		return retList.ToArray();
	}

	/// <summary>
	/// Enumerable.First throws InvalidOperationException when no entry has the ID. Only an unloaded
	/// table returns null.
	/// </summary>
	public MasterData.MasterHotTime GetHotTime(uint id)
	{
		if (master_hot_time == null)
			return null;
		return master_hot_time.First(x => x.ID == id);
	}

	/// <summary>
	/// Among swap rows of the given rarity with LevelGap at least levelGap, it returns the DM of
	/// the row with the smallest LevelGap. uint.MaxValue marks both an unloaded table and no
	/// matching row.
	/// </summary>
	public uint GetGunLevelSwapDM(uint rarity, uint levelGap)
	{
		if (null == master_gun_level_swap)
			return uint.MaxValue;

		try
		{
			List<MasterData.MasterGunLevelSwap> ResultList = master_gun_level_swap.Where(x => x.Rarity == rarity && x.LevelGap >= levelGap).ToList();
			// The ascending LevelGap sort puts the closest qualifying gap first. With rows for
			// gaps 2, 5 and 10 and levelGap 4, gaps 5 and 10 remain and the DM for 5 is returned.
			ResultList.Sort(
				delegate(MasterData.MasterGunLevelSwap lv, MasterData.MasterGunLevelSwap rv)
				{
					if (lv.LevelGap > rv.LevelGap)
					{
						return 1;
					}
					else if (lv.LevelGap < rv.LevelGap)
					{
						return -1;
					}

					return 0;
				}
				);

			// On an empty list, ResultList[0] throws ArgumentOutOfRangeException. The catch below
			// turns that into uint.MaxValue.
			if (null != ResultList && null != ResultList[0])
			{
				return ResultList[0].DM;
			}
		}
		catch (Exception)
		{
			return uint.MaxValue;
		}

		return uint.MaxValue;
	}

	public MasterData.MasterFamilyFame GetMasterFamilyFame(uint leagueID)
	{
		return Array.Find(master_family_fame, x => x.LeagueID == leagueID);
	}


	public MasterData.MasterQuestEventList GetMasterQuestEventListInfo(uint groupID, uint questMasterID)
	{
		return Array.Find(master_quest_event_list, x => x.GroupID == groupID && x.ID == questMasterID);
	}

	public MasterData.MasterQuestEventProgress[] GetMasterQuestEventProgress(uint groupID)
	{
		return Array.FindAll(master_quest_event_progress, x => x.GroupID == groupID);
	}

	public MasterData.MasterQuestEventSchedule GetMasterQuestEventSchedule(uint groupID)
	{
		return Array.Find(master_quest_event_schedule, x => x.GroupID == groupID);
	}

	public MasterData.MasterQuestProgress[] GetMasterQuestProgress(uint type, uint leagueID)
	{
		return Array.FindAll(master_quest_progress, x => x.Type == type && x.LeagueID == leagueID);
	}

	public MasterData.MasterQuestList GetMasterQuestListInfo(uint questMasterID)
	{
		return Array.Find(master_quest_list, x => x.ID == questMasterID);
	}

	/// <summary>
	/// Returns the first gold-box row for the league, or null. It throws ArgumentNullException when
	/// the table is not loaded.
	/// </summary>
	public MasterData.MasterGoldBox GetGoldBoxInfo(uint leagueID)
	{
		return Array.Find(master_gold_box, x => x.LeagueID == leagueID);
	}
}
