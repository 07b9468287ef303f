/*
 * Builds lookup indexes over the row arrays held by MasterTable.Instance and keeps them on a
 * shared, lazily created instance. Classify reads each table once: three tables become one-to-one
 * maps, and the rest are grouped into lists keyed by a field, with each list in source array
 * order. Classify must run after MasterTable has loaded its arrays. It finishes by calling
 * CashShopManager.InitData and AchievementManager.InitAchievementMasterData.
 * GetUpgradableGunFriendShipLevel reads the friendship grouping, so it returns 0 for every company
 * until Classify has filled it.
 */
using System.Collections.Generic;
using System.Linq;

public class MasterTableClassified
{
	/// <summary>
	/// These three maps are replaced outright by Classify. The grouped indexes below are cleared
	/// and refilled in place.
	/// </summary>
	public Dictionary< uint, MasterData.MasterPlayerInfo > master_player_dic = new Dictionary< uint, MasterData.MasterPlayerInfo >();
	public Dictionary< string, MasterData.MasterCutSceneDialogueInfo > master_cutscene_dialogue_dic = new Dictionary< string, MasterData.MasterCutSceneDialogueInfo >();
	public Dictionary< uint, MasterData.MasterGunInfo > master_gun_dic = new Dictionary< uint, MasterData.MasterGunInfo >();
	public Dictionary< uint, List< MasterData.MasterStoryChapterInfo > > master_chapter_dic = new Dictionary<uint, List<MasterData.MasterStoryChapterInfo>>();
	public Dictionary< uint, List< MasterData.MasterStoryEpisodeInfo > > master_episode_dic = new Dictionary<uint, List<MasterData.MasterStoryEpisodeInfo>>();
	public Dictionary< uint, List< MasterData.MasterStorySpotInfo > > master_spot_dic = new Dictionary<uint, List<MasterData.MasterStorySpotInfo>>();
	public Dictionary< uint, List< MasterData.MasterGunCompanyFriendShip > > master_gun_company_friendship_classified = new Dictionary<uint, List<MasterData.MasterGunCompanyFriendShip>>();
	public Dictionary< uint, List<MasterData.MasterCharacterCostumeInfo> > master_costume_classified = new Dictionary<uint, List<MasterData.MasterCharacterCostumeInfo>>();
	public Dictionary< uint, List<MasterData.MasterGunInfo> > player_gun_classified = new Dictionary<uint, List<MasterData.MasterGunInfo>>();
	/// <summary>
	/// Keyed by GunID. Each list holds, in ascending order, the levels at which that gun's skill ID
	/// changes. It is built in Classify from all company-owned levels of the gun.
	/// </summary>
	public Dictionary< uint, List< uint > > player_gun_skillLevel_classified = new Dictionary<uint, List<uint>>();
	public Dictionary< DefsLeague.LeagueGrade, List< MasterData.MasterLeagueInfo > > master_league_classified = new Dictionary<DefsLeague.LeagueGrade, List<MasterData.MasterLeagueInfo>>();
	public Dictionary< uint, List< MasterData.MasterMemberCollection > > master_member_collection_classified = new Dictionary<uint, List<MasterData.MasterMemberCollection>>();
	public Dictionary< uint, List< MasterData.MasterGunAddOn > > master_gunaddon_classified = new Dictionary<uint, List<MasterData.MasterGunAddOn>>();
	public Dictionary< MasterData.MasterAcc.MasterAccClassifiedKey, List< MasterData.MasterAcc > > master_acc_classified = new Dictionary<MasterData.MasterAcc.MasterAccClassifiedKey, List<MasterData.MasterAcc>>();
	public Dictionary< uint, List< MasterData.MasterShop_Costume > > shop_costume_classified = new Dictionary<uint, List<MasterData.MasterShop_Costume>>();
	public Dictionary< uint, List< MasterData.MasterShop_CarSkin > > shop_car_skin_classified = new Dictionary<uint, List<MasterData.MasterShop_CarSkin>>();

	private static MasterTableClassified _instance = null;
	/// <summary>
	/// The getter creates an empty instance on first access. The setter may replace it; setting
	/// null makes the next get create a fresh, unclassified instance.
	/// </summary>
	public static MasterTableClassified Instance{
		get{
			if(_instance==null)
			{
				_instance = new MasterTableClassified();
			}
			return _instance;
		}
		set{
			_instance = value;
		}
	}
	public MasterTableClassified()
	{
	}

	public void Classify()
	{
		if(MasterTable.Instance.master_player!=null)
		{
			// ToDictionary throws on a duplicate ID before the assignment happens, so the old map
			// survives a failure. A null source also leaves the previous map untouched rather than
			// emptying it.
			master_player_dic = MasterTable.Instance.master_player.ToDictionary(v => v.ID, v => v);
		}

		if(MasterTable.Instance.master_dialogue!=null)
		{
			master_cutscene_dialogue_dic = MasterTable.Instance.master_dialogue.ToDictionary(v => v.DialougeID, v => v);
		}

		if(MasterTable.Instance.master_gun_client!=null)
		{
			master_gun_dic = MasterTable.Instance.master_gun_client.ToDictionary(v => v.ID, v => v);
		}

		// Clear runs before the null check, so a missing source table leaves this index empty, not
		// stale. The same order is used for each grouped index up to the accessory one.
		master_chapter_dic.Clear();
		var master_chapters = MasterTable.Instance.master_story_chapter;
		if( master_chapters != null )
		{
			for( int i = 0; i < master_chapters.Length; i++ )
			{
				// Each Difficulty gets its list on first sight. Rows are appended in array order,
				// so a list is only sorted if the source array was.
				if( master_chapter_dic.ContainsKey( master_chapters[i].Difficulty ) == false )
				{
					master_chapter_dic.Add( master_chapters[i].Difficulty, new List<MasterData.MasterStoryChapterInfo>() );
				}

				master_chapter_dic[master_chapters[i].Difficulty].Add( master_chapters[i] );
			}
		}

		master_episode_dic.Clear();
		var master_episode = MasterTable.Instance.master_story_episodes;
		if( master_episode != null )
		{
			for( int i = 0; i < master_episode.Length; i++ )
			{
				if( master_episode_dic.ContainsKey( master_episode[i].GroupID ) == false )
				{
					master_episode_dic.Add( master_episode[i].GroupID, new List<MasterData.MasterStoryEpisodeInfo>() );
				}

				master_episode_dic[ master_episode[i].GroupID ].Add( master_episode[i] );
			}
		}

		master_spot_dic.Clear();
		var master_spot = MasterTable.Instance.master_story_spot;
		if( master_spot != null )
		{
			for( int i = 0; i < master_spot.Length; i++ )
			{
				if( master_spot_dic.ContainsKey( master_spot[i].GroupID ) == false )
				{
					master_spot_dic.Add( master_spot[i].GroupID, new List<MasterData.MasterStorySpotInfo>() );
				}

				master_spot_dic[ master_spot[i].GroupID ].Add( master_spot[i] );
			}
		}

		// Only grouped lists are created when a row is added, so no company list here is ever
		// empty. GetUpgradableGunFriendShipLevel depends on that when it reads the last element.
		master_gun_company_friendship_classified.Clear();
		var master_gun_company_friendship = MasterTable.Instance.master_gun_company_friendship;
		if( master_gun_company_friendship != null )
		{
			for( int i = 0; i < master_gun_company_friendship.Length; i++ )
			{
				if( master_gun_company_friendship_classified.ContainsKey (master_gun_company_friendship [i].GunCompanyID_TGunCompany_ID) == false )
				{
					master_gun_company_friendship_classified.Add( master_gun_company_friendship[i].GunCompanyID_TGunCompany_ID, new List<MasterData.MasterGunCompanyFriendShip>() );
				}

				master_gun_company_friendship_classified[master_gun_company_friendship[i].GunCompanyID_TGunCompany_ID].Add( master_gun_company_friendship[i] );
			}
		}

		// Costume 분류
		master_costume_classified.Clear ();
		var master_costume = MasterTable.Instance.master_costume;

		if (master_costume != null)
		{
			for (int i = 0; i < master_costume.Length; i++)
			{
				if ( master_costume_classified.ContainsKey(master_costume[i].CharacterID_TCharacter_CharacterID) == false)
				{
					master_costume_classified.Add (master_costume [i].CharacterID_TCharacter_CharacterID, new List<MasterData.MasterCharacterCostumeInfo>());
				}

				master_costume_classified [master_costume [i].CharacterID_TCharacter_CharacterID].Add (master_costume [i]);
			}
		}

		// 플레이어가 장착 가능한 총 분류
		player_gun_classified.Clear();
		var master_gun_client = MasterTable.Instance.master_gun_client;
		if (master_gun_client != null)
		{
			// Collects every company-owned row of each gun, across all levels, keyed by GunID. It
			// is used only to derive player_gun_skillLevel_classified and is discarded afterwards.
			Dictionary< uint, List<MasterData.MasterGunInfo> > tempDic = new Dictionary<uint, List<MasterData.MasterGunInfo>>();

			for(int i = 0; i < master_gun_client.Length; i++)
			{
				// Rows with company 0 are left out of both the player gun grouping and the
				// skill-level derivation.
				if(master_gun_client[i].Company_TGunCompany_ID == 0)
					continue;

				if (tempDic.ContainsKey(master_gun_client[i].GunID) == false)
				{
					tempDic.Add(master_gun_client[i].GunID, new List<MasterData.MasterGunInfo>());
				}

				tempDic[master_gun_client[i].GunID].Add (master_gun_client[i]);

				// Only level-1 rows enter player_gun_classified, so each company list holds the
				// base row of each of its guns rather than every level.
				if( master_gun_client[i].Level != 1 )
					continue;

				if (player_gun_classified.ContainsKey (master_gun_client [i].Company_TGunCompany_ID) == false)
				{
					player_gun_classified.Add (master_gun_client [i].Company_TGunCompany_ID, new List<MasterData.MasterGunInfo>());
				}

				player_gun_classified [master_gun_client [i].Company_TGunCompany_ID].Add (master_gun_client [i]);

			}

			// Cleared inside the null check, so if master_gun_client is null the previous
			// skill-level data remains while player_gun_classified is emptied.
			player_gun_skillLevel_classified.Clear();
			foreach (var iter in tempDic)
			{
				if (player_gun_skillLevel_classified.ContainsKey(iter.Key) == false)
				{
					player_gun_skillLevel_classified.Add(iter.Key, new List<uint>());
				}

				// Example: a gun's rows are levels 1, 2, 3 and 4 with skill IDs 10, 10, 11 and 11.
				// The tracker starts at 0, so level 1 is recorded for skill 10 and level 3 for
				// skill 11, giving [1, 3]. A first row whose skill ID is 0 would not be recorded.
				List<MasterData.MasterGunInfo> skillList = iter.Value.OrderBy(x => x.Level).ToList();

				uint talentSkillId = 0;

				for(int i = 0; i < skillList.Count; i++)
				{
					if(skillList[i].SkillID_TSkill_ID != talentSkillId)
					{
						player_gun_skillLevel_classified[iter.Key].Add(skillList[i].Level);

						talentSkillId = skillList[i].SkillID_TSkill_ID;
					}
				}
			}
		}

		// 리그 분류
		master_league_classified.Clear();
		var master_league = MasterTable.Instance.master_league;
		if (master_league != null)
		{
			for(int i = 0; i < master_league.Length; i++)
			{
				if (master_league_classified.ContainsKey(master_league[i].Grade) == false)
				{
					master_league_classified.Add(master_league[i].Grade, new List<MasterData.MasterLeagueInfo>());
				}

				master_league_classified[master_league[i].Grade].Add(master_league[i]);
			}
		}

		// 멤버 도감 그룹 분류
		master_member_collection_classified.Clear();
		var master_member_collection = MasterTable.Instance.master_member_collection;
		if (master_member_collection != null)
		{
			for(int i = 0; i < master_member_collection.Length; i++)
			{
				if (master_member_collection_classified.ContainsKey(master_member_collection[i].Group) == false)
				{
					master_member_collection_classified.Add(master_member_collection[i].Group, new List<MasterData.MasterMemberCollection>());
				}

				master_member_collection_classified[master_member_collection[i].Group].Add(master_member_collection[i]);
			}
		}

		master_gunaddon_classified.Clear();
		var master_gunaddon = MasterTable.Instance.master_gunaddon;

		if (master_gunaddon != null)
		{
			for (int i = 0; i < master_gunaddon.Length; i++)
			{
				// Add-ons are grouped by their own ID, so only rows sharing an ID share a list.
				if (master_gunaddon_classified.ContainsKey (master_gunaddon [i].ID) == false)
				{
					master_gunaddon_classified.Add (master_gunaddon [i].ID, new List<MasterData.MasterGunAddOn> ());
				}

				master_gunaddon_classified [master_gunaddon [i].ID].Add (master_gunaddon [i]);
			}
		}

		master_acc_classified.Clear();
		var master_acc = MasterTable.Instance.master_acc;

		if (master_acc != null)
		{
			for (int i = 0; i < master_acc.Length; i++)
			{
				// A new key is built for every row from the row's ID and character ID. Rows are
				// grouped together only when the key type treats two such keys as equal.
				MasterData.MasterAcc.MasterAccClassifiedKey key = new MasterData.MasterAcc.MasterAccClassifiedKey (master_acc[i].ID, master_acc[i].CharacterID_TCharacter_CharacterID);
				if (master_acc_classified.ContainsKey (key) == false)
				{
					master_acc_classified.Add (key, new List<MasterData.MasterAcc> ());
				}

				master_acc_classified [key].Add (master_acc [i]);
			}
		}

		// 유료 의상 분류 (캐릭터별로)
		var shop_costume = MasterTable.Instance.master_shop_costume;
		if(shop_costume!=null)
		{
			// Unlike the indexes above, the two shop indexes are cleared only when their source
			// exists, so a null source keeps the previous contents.
			shop_costume_classified.Clear();

			for(int i = 0; i < shop_costume.Length; i++)
			{
				// Rows without linked MasterData have no character ID to group by and are skipped.
				if (shop_costume[i].MasterData == null)
					continue;

				if (shop_costume_classified.ContainsKey(shop_costume[i].MasterData.CharacterID_TCharacter_CharacterID) == false)
				{
					shop_costume_classified.Add(shop_costume[i].MasterData.CharacterID_TCharacter_CharacterID, new List<MasterData.MasterShop_Costume>());
				}

				shop_costume_classified[shop_costume[i].MasterData.CharacterID_TCharacter_CharacterID].Add(shop_costume[i]);
			}
		}

		// 유료 차량 스킨 분류
		var shop_car_skin = MasterTable.Instance.master_shop_car_skin;
		if(shop_car_skin!=null)
		{
			shop_car_skin_classified.Clear();

			for(int i = 0; i < shop_car_skin.Length; i++)
			{
				if(shop_car_skin_classified.ContainsKey(shop_car_skin[i].CarID_TCar_CarID) == false)
				{
					shop_car_skin_classified.Add(shop_car_skin[i].CarID_TCar_CarID, new List<MasterData.MasterShop_CarSkin>());
				}

				shop_car_skin_classified[shop_car_skin[i].CarID_TCar_CarID].Add(shop_car_skin[i]);
			}
		}

		// Called only after every index has been rebuilt.
		Singleton.Singleton<CashShopManager>.Instance.InitData();

		Singleton.Singleton< MAFIA_ACHIEVEMENT.AchievementManager >.Instance.InitAchievementMasterData();
	}

	/// <summary>
	/// Returns the friendship level a company reaches when addPoint points are spent starting at
	/// startLevel. It walks the company's rows in list order and does not sort them.
	/// </summary>
	public uint GetUpgradableGunFriendShipLevel( uint companyID, uint startLevel, uint addPoint )
	{
		if( master_gun_company_friendship_classified.ContainsKey(companyID) == false )
		{
			MafiaDebug.Debug.LogErrorFormat( "Can not find Gun Friendship - Company ID : {0}", companyID );
			// Companies with no rows are logged and get 0. Every company falls in this case if
			// Classify has not run yet.
			return 0;
		}

		// 최대 레벨 체크
		if( master_gun_company_friendship_classified[companyID][master_gun_company_friendship_classified[companyID].Count-1].FriendshipLevel <= startLevel )
		{
			// Takes the last row in list order as the maximum level. If startLevel is already at
			// or past it, that row's level is returned. Example: a last level of 10 with a
			// startLevel of 12 returns 10.
			return master_gun_company_friendship_classified[companyID][master_gun_company_friendship_classified[companyID].Count-1].FriendshipLevel;
		}


		// The check above guarantees that some row's level exceeds startLevel, so the loop always
		// assigns level at least once.
		uint level = startLevel;
		uint remainExp = addPoint;
		for( int i = 0 ; i < master_gun_company_friendship_classified[companyID].Count ; ++i )
		{
			if( master_gun_company_friendship_classified[companyID][i].FriendshipLevel < startLevel )
			{
				continue;
			}

			// Example: rows are levels 1, 2 and 3 needing 100, 200 and 300, with startLevel 1 and
			// addPoint 250. At level 1, 250 > 100 leaves 150, so the walk moves on. At level 2,
			// 150 is not greater than 200, so it stops and 2 is returned.
			if( remainExp > master_gun_company_friendship_classified[companyID][i].NeedFriendshipPoint )
			{
				remainExp -= master_gun_company_friendship_classified[companyID][i].NeedFriendshipPoint;
				level = master_gun_company_friendship_classified[companyID][i].FriendshipLevel;
				continue;
			}


			// Points exactly equal to a row's requirement also stop here, at that row's level. If
			// the points exceed every remaining requirement, the loop ends with the last row's
			// level.
			level = master_gun_company_friendship_classified[companyID][i].FriendshipLevel;
			break;
		}

		return level;
	}

}
