/*
 * Holds the signed-in player's server-supplied state: currency balances, owned guns, add-ons,
 * cars, characters, accessories, league PvP boxes, family, talent, challenge and reward records,
 * reached through a single shared singleton. Currency, talent and job setters broadcast through
 * RadioStation, so each write of those properties notifies listeners. OnEnable subscribes to the
 * user-data loaded and updated events so the selected car, guns, shooter and driver, and the
 * costume-to-character links, are rebuilt from the id fields after each server refresh. Most
 * getters scan one array for the first entry matching a master id and return null when nothing
 * matches. The remaining methods derive totals such as attack and defense scores,
 * member-collection levels and upgrade availability from those arrays.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Singleton;

// 각 유저 데이터 서버로 부터 받아오고 정리해논 LocalUserData.
public class LocalUserData : UserData
{
	/// <summary>
	/// Both Instance and it resolve to the same Singleton&lt;LocalUserData&gt; object, so state
	/// written through one is seen through the other.
	/// </summary>
	public static LocalUserData Instance { get { return Singleton<LocalUserData>.Instance; } }
	public static LocalUserData it { get { return Instance; } }

	/// <summary>
	/// Backing stores for the balance properties below; writes meant to reach the UI should go
	/// through the properties, because only the setters raise the RadioStation notifications.
	/// </summary>
	protected uint gold;
	protected uint cash;
	protected uint dirtymoney;
	protected uint talentPoint;
	protected uint familyPoint;
	protected uint gunLevelSwapCoupon;

	public string login_key = "None";
	// 일일 PVP Point
	public uint daily_fp;
	public uint daily_max_fp;

	/// <summary>
	/// Platforms linked to this account; read only by IsInterlockPlatform, which treats a null
	/// array as no linked platforms.
	/// </summary>
	public WAS_PLATFORM_TYPE[] interlockPlatform;

	public MasterData.WAS_GunInfo[] gun;
	public MasterData.WAS_GunAddOn[] gun_addon;
	public MasterData.GunCompanyTicketInfo[] gun_company_ticket;
	public MasterData.GunCompanyFriendshipInfo[] gun_company_friendship;
	public MasterData.WASObject_CharacterInfo[] character;
	public MasterData.WAS_CharacterAcc[] acc;
	public MasterData.WAS_CarInfo[] car;
	public MasterData.Member[] members;
	public MasterData.WASObject_MemberCollection[] member_collection;
	public MasterData.WASObject_JobInfo[] jobInfos;
	public MasterData.TutorialInfo[] tutorialInfo;

	public MasterData.WasObject_LeaguePvPBox[] league_pvp_box;
	public MasterData.WasObject_LeagueStarBox league_star_box;
	public MasterData.WasObject_Freebox league_free_box;
	public bool AlreadyFullStar = false;
	public MasterData.WasObject_LeagueBattleMission league_pvp_mission;
	public MasterData.WasObject_LeagueBattleMission last_league_pvp_mission;

	public MasterData.WASObject_FamilyMember[] family_member;
	public MasterData.WASObject_Donation[] family_donation;
	public MasterData.WASObject_FamilyShopProduct[] family_shop;

	public MasterData.WASObject_Talent[] talent;
	public MasterData.WASObject_Agit[] agit;
	public MasterData.WASObject_ShopPurchaseLimit[] shop_purchase_limit;
	public MasterData.WASObject_BingoRow[] bingo;
	public MasterData.WASObject_ChellengeInfo[] challenge;
	public MasterData.WASObject_Gold_Box gold_box;
	
	public MasterData.WASObject_SponsorInfo[] sponsor;
	public uint sponsor_reward_count;
	public MasterData.WASObject_LoginReward[] login_reward;

	/// <summary>
	/// Extra purchased PvP box slots; IsPvpBoxFull adds this to the global base slot count to get
	/// the number of slots to check.
	/// </summary>
	public uint league_pvp_pay_box_slot_count;
	public bool has_new_pvp_box;

	public bool IsInterlockPlatform (WAS_PLATFORM_TYPE platform)
	{
		if (interlockPlatform == null)
			return false;
		for ( int i = 0; i < interlockPlatform.Length; ++i )
		{
			if ( interlockPlatform[i] == platform )
				return true;
		}
		return false;
	}

	/// <summary>
	/// During a playing tutorial every affordability check here reports true whatever the balance;
	/// IsEnoughFP is the only one without this bypass.
	/// </summary>
	public bool IsEnoughGold (uint price)
	{
		if (Singleton<TutorialManager>.Instance.isPlaying)
			return true;
		return user_gold >= price;
	}

	public uint user_gold {
		get{ return gold; }
		// Notifies listeners on every assignment, including one that leaves the value unchanged.
		set {
			gold = value;
			RadioStation.GoldUpdated(false);
		}
	}

	public bool IsEnoughGem (uint price)
	{
		if (Singleton<TutorialManager>.Instance.isPlaying)
			return true;
		return user_gem >= price;
	}

	public uint user_gem {
		get { return cash; }
		set {
			cash = value;
			RadioStation.CashUpdated(false);
		}
	}

	public bool IsEnoughDM (uint price)
	{
		if (Singleton<TutorialManager>.Instance.isPlaying)
			return true;
		return user_dm >= price;
	}

	public uint user_dm {
		get { return dirtymoney; }
		set {
			dirtymoney = value;
			RadioStation.DirtyMoneyUpdated(false);
		}
	}

	/// <summary>
	/// Reads the wild-card count of the given grade through the singleton instance rather than this
	/// object, so the result comes from the shared player data.
	/// </summary>
	public bool IsEnoughWildCard(GunGrade grade, uint price)
	{
		if (Singleton<TutorialManager>.Instance.isPlaying)
			return true;
		return Singleton<LocalUserData>.Instance.GetWildCard(grade) >= price;
	}

	public bool IsEnoughFP(uint price)
	{
		return family_point >= price;
	}

	public uint family_point
	{
		get { return familyPoint; }
		set
		{
			familyPoint = value;
			RadioStation.FamilyPointUpdated(false);
		}
	}

	/// <summary>
	/// Unlike the currency setters, this one raises TalentPointUpdate only when the value actually
	/// changes; assigning the same value stores it silently.
	/// </summary>
	public uint user_talent_point
	{
		get { return talentPoint; }
		set
		{
			if (value != talentPoint)
            {
				talentPoint = value;
				RadioStation.TalentPointUpdate();
			}else{
				talentPoint = value;
			}
		}
	}
	
	/// <summary>
	/// Looks up the master agit for agit_master_id and returns its scene name; when the master
	/// entry is missing or has an empty scene name, the fixed default scene name is returned
	/// instead.
	/// </summary>
	public string Agit{
		get{
			MasterData.MasterAgit _agit = MasterTable.Instance.GetMasterAgit(Singleton<LocalUserData>.Instance.agit_master_id );
			
			if(_agit != null && !string.IsNullOrEmpty(_agit.AgitSceneName)){
				return _agit.AgitSceneName;
			}
			return "Agit1";
		}
	}

	public MasterData.WASObject_JobInfo[] job
	{
		get { return jobInfos; }
		// Replacing the job array raises UpdateJob, so job slots should be assigned through this
		// property rather than jobInfos when listeners must refresh.
		set
		{
			jobInfos = value;
			RadioStation.UpdateJob();
		}
	}

    /// <summary>
    /// Treats the first sponsor entry as current, so sponsor must be loaded and non-empty before
    /// this is read, or the index access throws.
    /// </summary>
    public MasterData.WASObject_SponsorInfo CurrentSponsor
    {
        get
        {
            return sponsor[0];
        }
    }

	public bool IsContainPvPBox
	{
		get{
			return league_pvp_box != null && league_pvp_box.Length > 0;
		}
	}

	/// <summary>
	/// Each OnEnable adds the handlers once more, so it has to be paired with OnDisable; two
	/// enables without a disable would run each handler twice per event.
	/// </summary>
	public void OnEnable()
	{
		RadioStation.OnUserDataLoaded += UpdateSelectedItems;
		RadioStation.OnUserDataUpdated += UpdateSelectedItems;

		RadioStation.OnUserDataLoaded += OnCostumeChanged;
		RadioStation.OnUserDataUpdated += OnCostumeChanged;
	}

	public void OnDisable()
	{
		RadioStation.OnUserDataLoaded -= UpdateSelectedItems;
		RadioStation.OnUserDataUpdated -= UpdateSelectedItems;

		RadioStation.OnUserDataLoaded -= OnCostumeChanged;
		RadioStation.OnUserDataUpdated -= OnCostumeChanged;
	}

	/// <summary>
	/// Rebuilds the cached selections from the id fields; GetTotalATK, GetTotalDEF and the
	/// GetCurrent* fallbacks read these caches.
	/// </summary>
	public void UpdateSelectedItems()
	{
		UpdateSelectedCarInfo();
		UpdateSelectedGunInfo();
		UpdateSelecetedCharacterInfo();
	}

	public void UpdateSelectedCarInfo()
	{
		// A null car array or an id with no match leaves selectedCar at its previous value rather
		// than clearing it.
		if (car != null)
		{
			for(int i=0; i<car.Length; ++i)
			{
				if (car[i].car_master_id == car_master_id)
				{
					selectedCar = car[i];
					break;
				}
			}
		}
	}

	public void UpdateSelectedGunInfo()
	{
		if (gun != null)
		{
			for(int i=0; i<gun.Length; ++i)
			{
				// The else-if chain means a gun whose id equals gun_master_id1 is never checked
				// against slot 2 or the driver slot, so if two slots name the same gun only the
				// first listed slot is filled. Slots with no matching gun keep their old
				// selection.
				if (gun[i].gun_master_id == gun_master_id1)
				{
					selectedShooterGun1 = gun[i];
				}
				else if (gun[i].gun_master_id == gun_master_id2)
				{
					selectedShooterGun2 = gun[i];
				}
				else if (gun[i].gun_master_id == driver_gun_master_id)
				{
					selectedDriverGun = gun[i];
				}
			}
		}
	}

	public void UpdateSelecetedCharacterInfo()
	{
		if (character != null)
		{
			for(int i=0; i<character.Length; ++i)
			{
				// Two independent checks, so one character can become both the shooter and the
				// driver; the driver is wrapped in a new DriverInfo on every refresh.
				if (character[i].character_master_id == character_master_id)
				{
					selectedShooter = character[i];
				}

				if (character[i].character_master_id == driver_master_id)
				{
					selectedDriver = new MasterData.DriverInfo(character[i]);
				}
			}
		}
	}

	public MasterData.WAS_GunInfo GetGunInfo(uint gunMasterID)
	{
		if (gun != null)
		{
			for (int i = 0; i < gun.Length; ++i)
			{
				if (gun[i].gun_master_id == gunMasterID)
				{
					return gun[i];
				}
			}
		}

		return null;
	}

	public MasterData.WAS_GunInfo GetCurrentGun(GunSlot type)
	{
		if (type == GunSlot.Slot1)
		{
			return selectedShooterGun1;
		}
		return selectedShooterGun2;
	}

	public int GetCompanyGunCount(uint gunCompanyID)
	{
		if (gun != null)
		{
			int count = 0;
			for (int i=0; i<gun.Length; ++i)
			{
				if (gun[i].gun_company_master_id == gunCompanyID)
				{
					++count;
				}
			}
			return count;
		}
		return 0;
	}

	/// <summary>
	/// Prefers a fresh scan of the owned cars and falls back to the cached selectedCar only when
	/// the array is null or holds no car with car_master_id.
	/// </summary>
	public MasterData.WAS_CarInfo GetCurrentCar()
	{
		if (car != null)
		{
			for (int i=0; i<car.Length; ++i)
			{
				if (car[i].car_master_id == car_master_id)
				{
					return car[i];
				}
			}
		}
		return selectedCar;
	}

	/// <summary>
	/// Same lookup-then-fallback pattern as GetCurrentCar, using character_master_id and
	/// selectedShooter.
	/// </summary>
	public MasterData.WASObject_CharacterInfo GetCurrentChar()
	{
		if (character != null)
		{
			for (int i=0; i<character.Length; ++i)
			{
				if (character[i].character_master_id == character_master_id)
				{
					return character[i];
				}
			}
		}
		return selectedShooter;
	}

	/// <summary>
	/// No null check on members, so this requires the member list to be loaded.
	/// </summary>
	public MasterData.Member GetMemberInfo(uint memberID)
	{
		for ( int i=0; i<members.Length; ++i )
		{
			if (members[i].member_master_id == memberID)
			{
				return members[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Array.Find throws ArgumentNullException on a null array, so job must be loaded; a missing
	/// slot id returns null.
	/// </summary>
	public MasterData.WASObject_JobInfo GetJobInfo(uint id)
	{
		return Array.Find(job, x => x.job_slot_master_id == id);
	}

	/// <summary>
	/// For every owned costume, records which character wears it by matching the character's head
	/// or body costume id against the costume's costume_master_id. When several characters match, the
	/// last one in the array wins. Costumes that match nothing keep their previous owner.
	/// </summary>
	public void OnCostumeChanged()
	{
		if (costume == null || character == null)
			return;

		for( int i = 0; i < costume.Length; ++i)
		{
			var costumeInfo = costume[i];

			for( int j = 0; j < character.Length; ++j)
			{
				var characterInfo = character[j];
				if (characterInfo.head_costume_master_id == costumeInfo.costume_master_id)
				{
				    costumeInfo.character_master_id = characterInfo.character_master_id;
				}
				else if (characterInfo.body_costume_master_id == costumeInfo.costume_master_id)
				{
				    costumeInfo.character_master_id = characterInfo.character_master_id;
				}
			}
		}
	}

	/// <summary>
	/// Ownership is decided purely by presence in the character array; the array must be non-null.
	/// </summary>
	public bool IsPurchasedCharacter(uint characterID)
	{
		for( int i = 0; i < character.Length; ++i)
		{
			if(character[i].character_master_id == characterID)
			{
				return true;
			}
		}
		return false;
	}

	public bool IsPurchasedCar(uint carID)
	{
		for( int i = 0; i < car.Length; ++i)
		{
            if (car[i].car_master_id == carID)
			{
				return true;
			}
		}
		return false;
	}

	public MasterData.WASObject_CharacterInfo GetAvatarInfoFromUserInven(uint mid)
	{
		for( int i = 0; i < character.Length; ++i)
		{
			if(mid == character[i].character_master_id)
			{
				return character[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Returns a newly built CostumeInfo instead of null when the costume is not owned, so callers
	/// get an object either way and cannot tell absence from the result being null.
	/// </summary>
	public MasterData.CostumeInfo GetCostumeInfoFromUserInven(uint mid)
	{
		if(costume != null)
		{
			for( int i = 0; i < costume.Length; ++i)
			{
				if(mid == costume[i].costume_master_id)
				{
					return costume[i];
				}
			}
		}
		return new MasterData.CostumeInfo();
	}

	/// <summary>
	/// Returns the equipped gun's id only when it is in the requested slot and its master category
	/// matches. For example, slot 2 holding a gun of another category gives EmptyIndex, as does any
	/// slot number other than 1 or 2.
	/// </summary>
	public uint GetEquipedGunMasterID(GunCategory category, int slot)
	{
		if (slot == 1)
		{
			var model = Singleton<LocalUserData>.Instance.GetGunInfo(Singleton<LocalUserData>.Instance.gun_master_id1);
			if (model != null && model.MasterGun.GunCategory == category)
			{
				return model.MasterGun.GunID;
			}
		}
		else if (slot == 2)
		{
			var model = Singleton<LocalUserData>.Instance.GetGunInfo(Singleton<LocalUserData>.Instance.gun_master_id2);
			if (model != null && model.MasterGun.GunCategory == category)
			{
				return model.MasterGun.GunID;
			}
		}
		
		return MAFIA.STATIC.EmptyIndex;
	}

	public MasterData.WAS_CarInfo GetCarInfo (uint carId)
	{
		if (car != null)
		{
			for(int i = 0; i < car.Length; ++i)
			{
				if (car[i].car_master_id == carId)
				{
					return car[i];
				}
			}
		}
		return null;
	}

	public MasterData.WASObject_CarSkin GetCarSkinInfo (uint carSkinID)
	{
		return Array.Find(car_skin, x => x.car_skin_master_id == carSkinID);
	}

	public MasterData.WASObject_CharacterInfo GetCharacterInfo (uint characterID)
	{
		if (character != null)
		{
			for(int i = 0; i < character.Length; ++i)
			{
				if (character[i].character_master_id == characterID)
				{
					return character[i];
				}
			}
		}
		return null;
	}

	public MasterData.GunCompanyFriendshipInfo GetGunCompanyFriendship (uint companyID)
	{
		return Array.Find(gun_company_friendship, x => x.gun_company_master_id == companyID);
	}

	public MasterData.GunCompanyTicketInfo GetGunCompanyTicketInfo (uint companyID)
	{
		return Array.Find(gun_company_ticket, x => x.gun_company_master_id == companyID);
	}

	/// <summary>
	/// A car skin counts as unlocked when the player's car_skin array holds an entry for it.
	/// </summary>
	public bool IsUnlockedCarSkin (uint carSkinID)
	{
		return GetCarSkinInfo(carSkinID) != null;
	}
	
	public MasterData.WASObject_FamilyMember GetMyFamilyMemberInfo (ulong userIndex)
	{
		return GetFamilyMemberInfo(family_member, userIndex);
	}

	/// <summary>
	/// Static so it can search any member array, such as another family's roster, by account index;
	/// a null array returns null.
	/// </summary>
	public static MasterData.WASObject_FamilyMember GetFamilyMemberInfo(MasterData.WASObject_FamilyMember[] members, ulong userIndex)
	{
		if (members != null)
		{
			for(int i = 0; i < members.Length; ++i)
			{
				if (members[i].account_idx == userIndex)
				{
					return members[i];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// False when the player has no family record as well as when the index differs.
	/// </summary>
	public bool IsMyFamily(ulong familyIndex)
	{
		if (family != null && family.family_idx == familyIndex)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Talent entries are keyed by page and talent id together, so the same talent on another page
	/// is a separate entry.
	/// </summary>
	public MasterData.WASObject_Talent GetTalentInfo (uint page, uint talentID)
	{
		return Array.Find(talent, x => x.talent_page == page && x.talent_master_id == talentID);
	}

	public bool IsMyAgit(uint agitID)
	{
		for (int i = 0; i < agit.Length; ++i)
		{
			if(agit[i].agit_master_id == agitID)
			{
				return true;
			}
		}
		return false;
	}

	public MasterData.TutorialInfo GetTutorial(uint id)
	{
		if (tutorialInfo == null)
			return null;
		for (int i = 0; i < tutorialInfo.Length; ++i)
		{
			if (tutorialInfo[i].tutorial_master_id == id)
			{
				return tutorialInfo[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the first limit entry whose type1 and type2 both match; shop_purchase_limit must be
	/// non-null.
	/// </summary>
	public MasterData.WASObject_ShopPurchaseLimit GetShopLimit(uint type1, uint type2)
	{
		for (int i=0; i<shop_purchase_limit.Length; ++i)
		{
			MasterData.WASObject_ShopPurchaseLimit shop = shop_purchase_limit[i];
			if (shop.type1 == type1
			    &&
			    shop.type2 == type2
			    )
			{
				return shop;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the first entry in the group; a group may hold several entries, and
	/// GetMemberCollectionLevel takes their maximum instead.
	/// </summary>
	public MasterData.WASObject_MemberCollection GetMemberCollectionInfo(uint group)
	{
		for (int i = 0; i < member_collection.Length; ++i)
		{
			if (member_collection[i].collection_group == group)
			{
				return member_collection[i];
			}
		}
		return null;
	}

	public MasterData.WASObject_MemberCollection GetMemberCollectionInfoByCollectionID(uint id)
	{
		for (int i = 0; i < member_collection.Length; ++i)
		{
			if (member_collection[i].collection_master_id == id)
			{
				return member_collection[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Sums the counts of donation entries whose type is 2 and whose rarity equals grade. For
	/// example, entries (type 2, grade G, count 3), (type 2, G, 4) and (type 1, G, 5) give 7 for G.
	/// </summary>
	public int GetDonationCount(GunGrade grade)
	{
		return family_donation.Where(x => x.family_donation_type == 2u && x.Rarity == grade).Select(x => (int)x.family_donation_count).Sum();
	}

	public MasterData.WAS_GunAddOn GetGunAddOn(uint addOnID)
	{
		if (gun_addon == null)
			return null;

		return Array.Find(gun_addon, x => x.gun_addon_master_id == addOnID);
	}

	/// <summary>
	/// Returns the first gun whose own check reports the add-on as equipped, or null when none does
	/// or the gun list is absent.
	/// </summary>
	public MasterData.WAS_GunInfo GetAddOnEquippedGun(uint addOnID)
	{
		if (gun == null)
			return null;

		return Array.Find(gun, x => x.CheckAddOnEquipped(addOnID));
	}

	public MasterData.WAS_GunAddOn[] GetGunEquippableAddOns(MasterData.WAS_GunInfo gunInfo)
	{
		if (gun_addon == null)
			return null;

		return gun_addon.Where(x => !x.IsEquipped).ToArray();
	}

	public MasterData.WAS_CharacterAcc GetCharacterAccessory(uint accID)
	{
		if (acc == null)
			return null;

		return Array.Find(acc, x => x.acc_master_id == accID);
	}

	/// <summary>
	/// Finds the first character whose CheckAccessoryEquipped reports the accessory; null when no
	/// character wears it or the list is absent.
	/// </summary>
	public MasterData.WASObject_CharacterInfo GetAccessoryEquippedCharacter(uint accID)
	{
		if (character == null)
			return null;

		return Array.Find(character, x => x.CheckAccessoryEquipped(accID));
	}

	public MasterData.WASObject_SponsorInfo GetSponsorInfo(uint sponsorIdx)
	{
		if (sponsor == null)
			return null;

		return Array.Find(sponsor, x => x.sponsor_idx == sponsorIdx);
	}

	public MasterData.WASObject_SponsorInfo GetSponsorInfoByChallengeID(uint challengeID)
	{
		if(sponsor == null)
			return null;

		return Array.Find(sponsor, x => x.challenge_master_id == challengeID);
	}

    /// <summary>
    /// True as soon as any sponsor entry has a reward; a null sponsor list counts as no reward.
    /// </summary>
    public bool HasSponsorBoxReward()
    {
        if (sponsor == null)
            return false;

        MasterData.WASObject_SponsorInfo info = Array.Find(sponsor, x => x.HasReward);
        return info != null;
    }

	public MasterData.WASObject_FamilyShopProduct GetFamilyShopProduct(uint id)
	{
		return Array.Find(family_shop, x => x.family_shop_master_id == id);
	}

	public MasterData.WasObject_LeaguePvPBox GetPvPBoxInfo(uint slot)
	{
		return Array.Find(league_pvp_box, x => x.league_pvp_box_slot == slot);
	}

	/// <summary>
	/// True when the box array holds at least one non-null entry, which can differ from
	/// IsContainPvPBox, which only checks the length.
	/// </summary>
	public bool ExistLeaguePvPBox()
	{
		return Array.Find(league_pvp_box, x => x != null) != null;
	}
	
	/// <summary>
	/// True while the server time is still earlier than the free box's cooldown end, and also true
	/// when no free box record exists.
	/// </summary>
	public bool IsWaitingFreeBox()
	{
		if(Singleton<LocalUserData>.Instance.league_free_box != null)
		{
			int result = DateTime.Compare(Util.GetServerTime(), Singleton<LocalUserData>.Instance.league_free_box.end_cooltimes);
			return result < 0;
		}
		return true;
	}
	
	public bool HasOpenablePvPBox()
	{
		MasterData.WasObject_LeaguePvPBox model = Array.Find(league_pvp_box, x => x.IsOpenableBox());
		return model != null && model != null;
	}

	/// <summary>
	/// Among boxes with status 1, returns the first for which GetTimeDiffFromServer on its openable
	/// time reports a positive number of seconds; null when no box qualifies.
	/// </summary>
	public MasterData.WasObject_LeaguePvPBox GetOpeningPvPBox()
	{
		MasterData.WasObject_LeaguePvPBox[] boxes = Array.FindAll(league_pvp_box, x => x.league_pvp_box_status == 1);
		if (boxes == null || boxes.Length == 0)
			return null;
		for ( int i=0; i<boxes.Length; ++i )
		{
			if (Util.GetTimeDiffFromServer(boxes[i].league_pvp_box_openable_datetime).TotalSeconds > 0)
			{
				return boxes[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Slots are numbered from 1, and the bound is the global base count plus purchased slots. For
	/// example, a base of 4 and 1 purchased slot checks slots 1 through 5 and returns false at the
	/// first empty one. A total of 0 returns true.
	/// </summary>
	public bool IsPvpBoxFull()
	{
		for (uint i = 0; i < Singleton<GlobalValue>.Instance.league_pvp_box_count + Singleton<LocalUserData>.Instance.league_pvp_pay_box_slot_count; ++i)
		{
			MasterData.WasObject_LeaguePvPBox model = GetPvPBoxInfo(i + 1);
			if (model == null)
				return false;
		}
		return true;
	}

	/// <summary>
	/// True when no box has a larger league_pvp_box_idx, so a box tied for the highest index also
	/// counts as last.
	/// </summary>
	public bool CheckLastPvPBox(MasterData.WasObject_LeaguePvPBox pvpBox)
	{
		for (int i = 0; i < league_pvp_box.Length; i++)
		{
			if (pvpBox.league_pvp_box_idx < league_pvp_box[i].league_pvp_box_idx)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Keeps the entry with the highest league_pvp_box_idx; the strict comparison keeps the
	/// earliest of tied entries. An empty array returns null.
	/// </summary>
	public MasterData.WasObject_LeaguePvPBox FindLastPvpRewardBox()
	{
		MasterData.WasObject_LeaguePvPBox lastPvpBox = null;
		for (int i = 0; i < Singleton<LocalUserData>.Instance.league_pvp_box.Length; ++i)
		{
			if (lastPvpBox == null || lastPvpBox.league_pvp_box_idx < Singleton<LocalUserData>.Instance.league_pvp_box[i].league_pvp_box_idx)
			{
				lastPvpBox = Singleton<LocalUserData>.Instance.league_pvp_box[i];
			}
		}
		return lastPvpBox;
	}

	/// <summary>
	/// Sums talent_point only over entries on the current user_talent_page whose type matches, so
	/// points spent on other pages are ignored.
	/// </summary>
	public uint GetTalentPointsByType(MasterData.WASObject_Talent.TalentType talentType)
	{
		uint talentPoint = 0;
		for(int i=0;i<this.talent.Length;++i)
		{
			if(this.talent[i].talent_page == user_talent_page)
			{
				if(this.talent[i].CheckTalentType(talentType))
				{
					talentPoint += this.talent[i].talent_point;
				}
			}
		}

		return talentPoint;
	}

	/// <summary>
	/// Adds the master-table level of each owned collection; an id with no master entry is logged
	/// and skipped, contributing 0.
	/// </summary>
	public uint GetMemberCollectionTotalLevel()
	{
		uint collectionTotalLevel = 0;
		for(int i=0;i<this.member_collection.Length;++i)
		{
			var collectionModel = MasterTable.Instance.GetMasterMemberCollection(this.member_collection[i].collection_master_id);
			if(collectionModel == null)
			{
				MafiaDebug.Debug.LogErrorFormat("GetMemberCollectionTotalLevel Invalid Member ID : {0}", this.member_collection[i].collection_master_id);
				continue;				
			}
			collectionTotalLevel += collectionModel.Level;
		}

		return collectionTotalLevel;
	}

	/// <summary>
	/// Collects the distinct collection groups whose master type equals the buff type, in the order
	/// first seen.
	/// </summary>
	public uint[] GetMemberCollectionSlotList(DefsMember.MemberCollectionBuffType buffType)
	{
		var useSlotIdList = new List<uint>();
		for(int i=0;i<this.member_collection.Length;++i)
		{
			if(this.member_collection[i].MasterData.Type != (uint)buffType)
				continue;
			
			if(!useSlotIdList.Contains(this.member_collection[i].collection_group))
			{
				useSlotIdList.Add(this.member_collection[i].collection_group);
			}
		}	

		return useSlotIdList.ToArray();
	}

	/// <summary>
	/// Returns the highest collection_level among entries in the group, or 0 when the group has no
	/// entries.
	/// </summary>
	public uint GetMemberCollectionLevel(uint slotid)
	{
		uint reLevl = 0;
		for(int i=0;i<this.member_collection.Length;++i)
		{
			if(this.member_collection[i].collection_group == slotid)
			{
				if(reLevl < this.member_collection[i].collection_level)
				{
					reLevl = this.member_collection[i].collection_level;
				}
			}
		}
		return reLevl;
	}

	/// <summary>
	/// Adds one maximum per group. For example, group A with levels 2 and 5 and group B with level
	/// 3 give 5 + 3 = 8.
	/// </summary>
	public uint GetMemberCollectionLevelByBuffType(DefsMember.MemberCollectionBuffType buffType)
	{
		var slotIdList = this.GetMemberCollectionSlotList(buffType);

		uint totalLevel = 0;
		for(int i=0;i<slotIdList.Length;++i)
		{
			totalLevel += this.GetMemberCollectionLevel(slotIdList[i]);
		}

		return totalLevel;
	}

	public float GetTotalATK()
	{
		return GetTotalATKWithCustomGuns(selectedShooterGun1, selectedShooterGun2, selectedDriverGun);
	}

	/// <summary>
	/// A missing gun scores 1. The higher of main and sub is scaled by the high ratio and the other
	/// by the low ratio, with a tie giving main the high ratio; the driver gun is scaled
	/// separately. Example with ratios 1.0 and 0.5: main 100, sub 200 becomes 50 and 200. Each part
	/// is floored before summing, so fractions never carry across parts.
	/// </summary>
	public float GetTotalATKWithCustomGuns(MasterData.WAS_GunInfo mainGun, MasterData.WAS_GunInfo subGun, MasterData.WAS_GunInfo driverGun)
	{
		float mainScore = mainGun != null ? mainGun.GetGunScore(0) : 1f;
		float subScore = subGun != null ? subGun.GetGunScore(0) : 1f;
		float driverScore = driverGun != null ? driverGun.GetGunScore(0) : 1f;
		float scoreRatioHigh = MasterTable.Instance.GetMasterAttDefScoreValue("GunScoreRatioHigh");
		float scoreRatioLow = MasterTable.Instance.GetMasterAttDefScoreValue("GunScoreRatioLow");
		float driverSlotMulti = MasterTable.Instance.GetMasterAttDefScoreValue("DriverSlotMulti");
		if (mainScore < subScore)
		{
			subScore *= scoreRatioHigh;
			mainScore *= scoreRatioLow;
		}
		else
		{
			subScore *= scoreRatioLow;
			mainScore *= scoreRatioHigh;
		}
		driverScore *= driverSlotMulti;
		return Mathf.Floor(mainScore) + Mathf.Floor(subScore) + Mathf.Floor(driverScore);
	}

	/// <summary>
	/// Reads the cached selectedShooter and selectedCar without null checks, so UpdateSelectedItems
	/// must have filled them first; each score is floored separately.
	/// </summary>
	public float GetTotalDEF()
	{
		float characterScore = selectedShooter.GetCharacterScore();
		float carScore = selectedCar.GetCarScore();
		return Mathf.Floor(characterScore) + Mathf.Floor(carScore);
	}

	/// <summary>
	/// Only equipped guns count; the first equipped gun that has enough cards and money ends the
	/// scan with true.
	/// </summary>
	public bool CheckUpgradeableGun()
	{
		for (int i=0; i<gun.Length; ++i)
		{
			if (false == gun[i].IsEquipedGun(this))
				continue;
			
			if (true == gun[i].EnoughCardsAndMoney())
				return true;
		}
		return false;
	}

	public bool CheckUpgradeableCompanyGun(uint companyID)
	{
		for (int i=0; i<gun.Length; ++i)
		{
			if (false == gun[i].IsEquipedGun(this))
				continue;
			if (gun[i].gun_company_master_id == companyID
				&& true == gun[i].EnoughCardsAndMoney())
				return true;
		}
		return false;
	}

	/// <summary>
	/// Also requires the gun to be equipped, so an owned but unequipped gun reports false even when
	/// affordable.
	/// </summary>
	public bool CheckUpgradeableGun(uint gunID)
	{
		MasterData.WAS_GunInfo gunInfo = Array.Find(gun, x => x.gun_master_id == gunID);

		if (gunInfo == null)
			return false;

		if (!gunInfo.IsEquipedGun(this))
			return false;

		return gunInfo.EnoughCardsAndMoney();
	}

	/// <summary>
	/// Only equipped add-ons count, whereas CheckUpgradeableAccessory below considers every owned
	/// accessory.
	/// </summary>
	public bool CheckUpgradeableGunAddOn()
	{
		for (int i=0; i<gun_addon.Length; ++i)
		{	
			if (!gun_addon[i].IsEquipped)
				continue;
			
			if (true == gun_addon[i].EnoughCardsAndMoney())
				return true;
		}
		return false;
	}

	public bool CheckUpgradeableAccessory()
	{
		for (int i=0; i<acc.Length; ++i)
		{	
			if (true == acc[i].EnoughCardsAndMoney())
				return true;
		}
		return false;
	}

	public bool CheckUpgradeableGunAddOnOrAccessory()
	{
		bool addOn = CheckUpgradeableGunAddOn();
		return addOn;
	}

	public bool CheckUpgradeableGunAddOn(uint gunaddOnID)
	{
		MasterData.WAS_GunAddOn gunaddOn = Array.Find(gun_addon, x => x.gun_addon_master_id == gunaddOnID);
		
		if (gunaddOn == null)
			return false;
		
		return gunaddOn.EnoughCardsAndMoney();
	}

	/// <summary>
	/// Checks only the car matching car_master_id, not every owned car.
	/// </summary>
	public bool CheckUpgradeableCar()
	{
		for (int i = 0; i < car.Length; ++i)
		{
			if (car[i].car_master_id == car_master_id && car[i].CheckLevelUp())
				return true;
		}
		return false;
	}

	/// <summary>
	/// Only the current shooter counts, and only when its master character type equals the Normal
	/// grade; the two enums are compared through their int values.
	/// </summary>
	public bool CheckUpgradeableCharacter()
	{
		for (int i = 0; i < character.Length; ++i)
		{
			if (character[i].character_master_id == character_master_id && (int)character[i].Master.CharacterType == (int)DefsCharacter.Enum_Character_Grade.Normal && character[i].CheckLevelUp())
				return true;
		}
		return false;
	}

	public bool HasSponsorReward()
	{
		for (int i = 0; i < sponsor.Length; ++i)
		{
			if (sponsor[i].HasReward)
				return true;
		}
		return false;
	}

    /// <summary>
    /// Treats league master ids as ordered: the feature is unlocked when either the current league
    /// id or the highest league id ever reached is at least unlockLeague.
    /// </summary>
    public bool CheckLeagueUnlock(uint unlockLeague)
    {
        if (league.league_master_id >= unlockLeague || user_highest_league_master_id >= unlockLeague)
        {
            return true;
        }
        return false;
    }

	/// <summary>
	/// Returns 0 when no cars are owned.
	/// </summary>
	public uint GetHighestCarLevel()
	{
		uint carLevel = 0;
		for(int i=0; i<car.Length; ++i)
		{
			if(car[i].car_level > carLevel)
				carLevel = car[i].car_level;
		}
		return carLevel;
	}

	/// <summary>
	/// Reports a Get_Character check for each owned character with its id and level, then one
	/// Level_Character check carrying the highest character level and 0.
	/// </summary>
	public void CheckCharacterAchievement()
	{
		uint maxCharLevel = 0;
		for(int i=0; i<character.Length; ++i)
		{
			Singleton<MAFIA_ACHIEVEMENT.AchievementManager>.Instance.CheckAchievement(DefsAchievementNamespace.AchievementType.Get_Character,character[i].character_master_id,character[i].character_level);
			
			if(character[i].character_level > maxCharLevel)
				maxCharLevel = character[i].character_level;
		}
		
		Singleton<MAFIA_ACHIEVEMENT.AchievementManager>.Instance.CheckAchievement(DefsAchievementNamespace.AchievementType.Level_Character,maxCharLevel,0);		
	}

	/// <summary>
	/// Returns 0 when no friendship records exist; the array itself must be non-null.
	/// </summary>
	public uint GetHighestCompanyLevel()
	{
		uint highestCompanyLevel = 0;
		for(int i=0;i<gun_company_friendship.Length;++i){
			if(gun_company_friendship[i].gun_company_friendship_level > highestCompanyLevel)
				highestCompanyLevel = gun_company_friendship[i].gun_company_friendship_level;
		}
		return highestCompanyLevel;
	}


	public MasterData.WASObject_ChellengeInfo GetChallengeInfo(uint index)
	{
		return Array.Find(challenge, x => x.challenge_idx == index);
	}

	/// <summary>
	/// Returns the first challenge that is in progress or waiting for its reward, whichever appears
	/// first in the array.
	/// </summary>
	public MasterData.WASObject_ChellengeInfo GetPlayingChallengeInfo()
	{
		return Array.Find(challenge, x => x.Status == ChallengeStatus.InProgress || x.Status == ChallengeStatus.Reward);
	}

	public MasterData.WASObject_ChellengeInfo GetInprogressChallengeInfo()
	{
		return Array.Find(challenge, x => x.Status == ChallengeStatus.InProgress);
	}

	/// <summary>
	/// Two-step lookup: the challenge by index, then the gun in that challenge's gun_pool_client;
	/// null when the challenge is missing.
	/// </summary>
	public MasterData.WAS_ChallengeGunInfo GetChallengeGunInfo(uint challengeIndex, uint challengeGunID)
	{
		MasterData.WASObject_ChellengeInfo challengeInfo = GetChallengeInfo(challengeIndex);

		if (challengeInfo == null)
			return null;

		return Array.Find(challengeInfo.gun_pool_client, x => x.gun_id == challengeGunID);
	}

	public MasterData.WASObject_LoginReward GetLoginReward(uint scheduleID)
	{
		return Array.Find(login_reward, x => x.login_reward_schedule_master_id == scheduleID);
	}

	/// <summary>
	/// Returns every login reward whose IsBeingHeld is true, as an empty array when none are;
	/// login_reward must be non-null.
	/// </summary>
	public MasterData.WASObject_LoginReward[] GetLoginRewards()
	{
		return Array.FindAll(login_reward, x => x.IsBeingHeld);
	}
}
