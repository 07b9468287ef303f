//	REQ_END_TUTORIAL
public class REQ_END_TUTORIAL : REQ_Base 
{
	
	/// <summary>
	/// The constructor only chains to REQ_Base's parameterless constructor and sets nothing itself,
	/// so every member declared below starts at its type default (0 for numbers, null for strings
	/// and arrays) until a caller assigns it; every request class in this document follows the same
	/// pattern.
	/// </summary>
	public REQ_END_TUTORIAL() : base()
	{ }
	
	/// <summary>
	/// Typed int here, while the member of the same name on
	/// REQ_GET_TUTORIAL_BATTLE_MATCH_SERVER_INFO is uint, so moving a value from one class to the
	/// other needs a cast, and a negative value fits only this one.
	/// </summary>
	public int tutorial_master_id {get;set;}
}

//	REQ_GET_TABLE_BATTLE_MATCH_SERVER_INFO
public class REQ_GET_TABLE_BATTLE_MATCH_SERVER_INFO : REQ_Base 
{
	
	/// <summary>
	/// Declares no members of its own, so an instance carries only what REQ_Base provides; the same
	/// holds for every parameterless request below that adds no members.
	/// </summary>
	public REQ_GET_TABLE_BATTLE_MATCH_SERVER_INFO() : base()
	{ }
}

//	REQ_CHANGE_PUSH_ALARM
public class REQ_CHANGE_PUSH_ALARM : REQ_Base 
{
	
	public REQ_CHANGE_PUSH_ALARM() : base()
	{ }
	
	/// <summary>
	/// A plain uint with no range check in this class; left unassigned it holds 0.
	/// </summary>
	public uint push_alarm {get;set;}
}

//	REQ_GET_TUTORIAL_BATTLE_MATCH_SERVER_INFO
public class REQ_GET_TUTORIAL_BATTLE_MATCH_SERVER_INFO : REQ_Base 
{
	
	public REQ_GET_TUTORIAL_BATTLE_MATCH_SERVER_INFO() : base()
	{ }
	
	public uint tutorial_master_id {get;set;}
	
}

//	REQ_GET_TUTORIAL_BATTLE_PVP_BOX
public class REQ_GET_TUTORIAL_BATTLE_PVP_BOX : REQ_Base 
{
	
	public REQ_GET_TUTORIAL_BATTLE_PVP_BOX() : base()
	{ }
}

//	REQ_CHANGE_CHARACTER
public class REQ_CHANGE_CHARACTER : REQ_Base 
{
	
	public REQ_CHANGE_CHARACTER() : base()
	{ }
	
	/// <summary>
	/// The class adds only this id, so a character change is expressed entirely by which master id
	/// is set.
	/// </summary>
	public uint	character_master_id {get;set;}
	
}

//	REQ_CHANGE_CAR
public class REQ_CHANGE_CAR : REQ_Base 
{
	
	public REQ_CHANGE_CAR() : base()
	{ }
	
	/// <summary>
	/// Nothing in this class ties the skin id to the car id, so a caller that sets only
	/// car_master_id leaves car_skin_master_id at 0.
	/// </summary>
	public uint	car_master_id { get; set; }
	
	public uint	car_skin_master_id { get; set; }
}

//	REQ_EQUIP_GUN
public class REQ_EQUIP_GUN : REQ_Base 
{
	
	public REQ_EQUIP_GUN() : base()
	{ }
	
	public uint	gun_master_id { get; set; }
	
	/// <summary>
	/// gun_position is a bare uint with no bounds in this class, so any limit on valid positions is
	/// not checked here.
	/// </summary>
	public uint	gun_position {get;set;}
	
}

//	REQ_RESET_TALENT
public class REQ_RESET_TALENT : REQ_Base 
{
	
	public REQ_RESET_TALENT() : base()
	{ }
	
	/// <summary>
	/// talent_page is a uint in REQ_RESET_TALENT, REQ_APPLY_TALENT and REQ_SELECT_TALENT_PAGE
	/// alike, so a page value can be passed between the three without conversion.
	/// </summary>
	public uint talent_page { get; set; }
}

//	REQ_APPLY_TALENT
public class REQ_APPLY_TALENT : REQ_Base 
{
	
	public REQ_APPLY_TALENT() : base()
	{ }
	
	public uint		talent_page {get;set;}
	/// <summary>
	/// Null until assigned; each element pairs one talent id with a point count, so applying points
	/// to three talents means an array of three TALENT_POINT entries.
	/// </summary>
	public TALENT_POINT[]	apply_talent {get;set;}

	/// <summary>
	/// Uses public fields instead of the auto-properties on its enclosing class; code that reflects
	/// over properties alone will not see talent_master_id or talent_point.
	/// </summary>
	public class TALENT_POINT
	{
		public uint talent_master_id;
		public uint	talent_point;
		
		/// <summary>
		/// This is the only constructor, so no parameterless way to build a TALENT_POINT exists;
		/// for example, new TALENT_POINT(5, 2) yields talent_master_id 5 and talent_point 2.
		/// </summary>
		public TALENT_POINT( uint id, uint point )
		{
			talent_master_id = id;
			talent_point = point;
		}
	}
}

//	REQ_SELECT_TALENT_PAGE
public class REQ_SELECT_TALENT_PAGE : REQ_Base 
{
	
	public REQ_SELECT_TALENT_PAGE() : base()
	{ }
	
	public uint talent_page {get;set;}

}

//	REQ_LEVEL_UP_JOB_LEVEL
public class REQ_LEVEL_UP_JOB_LEVEL : REQ_Base 
{
	
	public REQ_LEVEL_UP_JOB_LEVEL() : base()
	{ }
}

//	REQ_CHANGE_LANGUAGE
public class REQ_CHANGE_LANGUAGE : REQ_Base 
{
	
	public REQ_CHANGE_LANGUAGE() : base()
	{ }
	
	/// <summary>
	/// A string, so unlike the uint members elsewhere it defaults to null rather than 0 when the
	/// caller does not set it.
	/// </summary>
	public string language {get;set;}
	
}

//	REQ_GET_MAILBOX
public class REQ_GET_MAILBOX : REQ_Base 
{
	
	public REQ_GET_MAILBOX() : base()
	{ }
}

//	REQ_RECEIVE_MAIL
public class REQ_RECEIVE_MAIL : REQ_Base 
{
	
	public REQ_RECEIVE_MAIL() : base()
	{ }
	
	public uint mailbox_idx {get;set;}
	
	/// <summary>
	/// Null until assigned; the same GunSelectInfo[] type appears as feed_gun on REQ_USE_WILDCARD
	/// and REQ_BUY_FAMILY_SHOP_ITEM and as donate_guns on REQ_DONATE_GUN_TO_FAMILY.
	/// </summary>
	public GunSelectInfo[] feed_gun { get; set; }
}

//	REQ_RECEIVE_ALL_MAIL
public class REQ_RECEIVE_ALL_MAIL : REQ_Base 
{
	
	public REQ_RECEIVE_ALL_MAIL() : base()
	{ }
}

//	REQ_CHANGE_AGIT
public class REQ_CHANGE_AGIT : REQ_Base 
{
	
	public REQ_CHANGE_AGIT() : base()
	{ }
	
	public uint	agit_master_id {get;set;}
	
}

 //	REQ_GET_LOGIN_REWARD
public class REQ_GET_LOGIN_REWARD : REQ_Base 
{
	
	public REQ_GET_LOGIN_REWARD() : base()
	{ }
}

//	REQ_GET_LOGIN_REWARD_ITEM
public class REQ_GET_LOGIN_REWARD_ITEM : REQ_Base 
{
	
	/// <summary>
	/// A public field declared before the constructor, unlike the auto-properties most requests
	/// use; reflection that enumerates properties alone skips it.
	/// </summary>
	public uint	login_reward_schedule_master_id;

	public REQ_GET_LOGIN_REWARD_ITEM() : base()
	{ }
}

//	REQ_LEVEL_UP_GUN
public class REQ_LEVEL_UP_GUN : REQ_Base 
{
	
	public REQ_LEVEL_UP_GUN() : base()
	{ }
	
	public uint gun_master_id {get;set;}
	/// <summary>
	/// is_tutorial is a uint rather than a bool; this class gives no meaning to particular values
	/// and holds 0 unless set.
	/// </summary>
	public uint is_tutorial { get; set; }
}

//	REQ_LEVEL_UP_GUN_TO
public class REQ_LEVEL_UP_GUN_TO : REQ_Base 
{
	
	public REQ_LEVEL_UP_GUN_TO() : base()
	{ }
	
	public uint gun_master_id {get;set;}
	/// <summary>
	/// Pairs a gun id with a level value, whereas REQ_LEVEL_UP_GUN pairs the gun id with
	/// is_tutorial instead.
	/// </summary>
	public uint gun_level {get;set;}
	
}

//	REQ_EQUIP_GUN_ADDON
public class REQ_EQUIP_GUN_ADDON : REQ_Base 
{
	
	public REQ_EQUIP_GUN_ADDON() : base()
	{ }
	
	public uint gun_master_id { get; set; }
	public uint	gun_addon_slot_number { get; set; }
	/// <summary>
	/// Three ids together locate the change: which gun, which of its slots, and which addon goes
	/// there.
	/// </summary>
	public uint	gun_addon_master_id { get; set; }
	
}

//	REQ_UNEQUIP_GUN_ADDON
public class REQ_UNEQUIP_GUN_ADDON : REQ_Base 
{
	
	public REQ_UNEQUIP_GUN_ADDON() : base()
	{ }
	
	public uint gun_master_id { get; set; }
	/// <summary>
	/// The same first two members as REQ_EQUIP_GUN_ADDON, without gun_addon_master_id, so only the
	/// gun and slot are named.
	/// </summary>
	public uint	gun_addon_slot_number { get; set; }
	
}

//	REQ_LEVEL_UP_GUN_ADDON
public class REQ_LEVEL_UP_GUN_ADDON : REQ_Base 
{
	
	public REQ_LEVEL_UP_GUN_ADDON() : base()
	{ }
	
	public uint gun_addon_master_id {get;set;}
	
}

//	REQ_LEVEL_UP_CAR
public class REQ_LEVEL_UP_CAR : REQ_Base 
{
	
	public REQ_LEVEL_UP_CAR() : base()
	{ }
	
	public uint	car_master_id {get;set;}
	
}

//	REQ_LEVEL_UP_CHARACTER
public class REQ_LEVEL_UP_CHARACTER : REQ_Base 
{
	
	public REQ_LEVEL_UP_CHARACTER() : base()
	{ }
	
	public uint character_master_id {get;set;}
	/// <summary>
	/// Same shape as REQ_LEVEL_UP_GUN, with a character id in place of the gun id.
	/// </summary>
	public uint is_tutorial { get; set; }
	
}

//	REQ_LEVEL_UP_ACC
public class REQ_LEVEL_UP_ACC : REQ_Base 
{
	
	public REQ_LEVEL_UP_ACC() : base()
	{ }
	
	public uint acc_master_id {get;set;}
	
}

//	REQ_LEVEL_UP_MEMBER
public class REQ_LEVEL_UP_MEMBER : REQ_Base 
{
	
	public REQ_LEVEL_UP_MEMBER() : base()
	{ }
	
	public uint member_master_id {get;set;}
	
}

//	REQ_COMPLETE_MEMBER_COLLECTION
public class REQ_COMPLETE_MEMBER_COLLECTION : REQ_Base 
{
	
	public REQ_COMPLETE_MEMBER_COLLECTION() : base()
	{ }
	
	public uint member_collection_master_id {get;set;}
	
}

//	REQ_LEVEL_UP_GUN_WILDCARD
public class REQ_LEVEL_UP_GUN_WILDCARD : REQ_Base 
{
	
	public REQ_LEVEL_UP_GUN_WILDCARD() : base()
	{ }
	
	public uint gun_master_id {get;set;}
	public uint is_tutorial { get; set; }
	/// <summary>
	/// Adds use_wildcard to the members of REQ_LEVEL_UP_GUN; like is_tutorial it is a uint the
	/// class does not interpret.
	/// </summary>
	public uint use_wildcard { get; set; }
}

//	REQ_LEVEL_UP_GUN_TO_WILDCARD
public class REQ_LEVEL_UP_GUN_TO_WILDCARD : REQ_Base 
{
	
	public REQ_LEVEL_UP_GUN_TO_WILDCARD() : base()
	{ }
	
	public uint gun_master_id {get;set;}
	public uint gun_level {get;set;}
	/// <summary>
	/// REQ_LEVEL_UP_GUN_TO's two members plus use_wildcard.
	/// </summary>
	public uint use_wildcard { get; set; }
}

//	REQ_EQUIP_ACC
public class REQ_EQUIP_ACC : REQ_Base 
{
	
	public REQ_EQUIP_ACC() : base()
	{ }
	
	public uint character_master_id { get; set; }
	public uint	acc_slot_number { get; set; }
	/// <summary>
	/// Mirrors REQ_EQUIP_GUN_ADDON with a character in place of the gun and an accessory in place
	/// of the addon.
	/// </summary>
	public uint	acc_master_id { get; set; }
	
}

//	REQ_UNEQUIP_ACC
public class REQ_UNEQUIP_ACC : REQ_Base 
{
	
	public REQ_UNEQUIP_ACC() : base()
	{ }
	
	public uint character_master_id { get; set; }
	/// <summary>
	/// REQ_EQUIP_ACC without acc_master_id, naming only the character and slot.
	/// </summary>
	public uint	acc_slot_number { get; set; }
	
}

//	REQ_START_JOB
public class REQ_START_JOB : REQ_Base 
{
	
	public REQ_START_JOB() : base()
	{ }
	
	public uint	job_slot_master_id { get; set; }	
	/// <summary>
	/// Three fixed member slots rather than an array, so a request always has exactly three ids;
	/// any slot the caller leaves unassigned holds 0.
	/// </summary>
	public uint	member_master_id1 { get; set; }	
	public uint	member_master_id2 { get; set; }	
	public uint	member_master_id3 { get; set; }	
	

	
}

//	REQ_END_JOB_NOW
public class REQ_END_JOB_NOW : REQ_Base 
{
	
	public REQ_END_JOB_NOW() : base()
	{ }
	
	public uint	job_slot_master_id { get; set; }	
	/// <summary>
	/// The job slot id plus the same uint is_tutorial member seen on the level-up requests.
	/// </summary>
	public uint is_tutorial { get; set; }
}

//	REQ_GET_END_JOB_REWARD
public class REQ_GET_END_JOB_REWARD : REQ_Base 
{
	
	public REQ_GET_END_JOB_REWARD() : base()
	{ }
	
	public uint	job_slot_master_id {get;set;}
	
}

//	REQ_GET_BINGO
public class REQ_GET_BINGO : REQ_Base 
{
	
	public REQ_GET_BINGO() : base()
	{ }
}

//	REQ_GET_BINGO_ROW_REWARD
public class REQ_GET_BINGO_ROW_REWARD : REQ_Base 
{
	
	public REQ_GET_BINGO_ROW_REWARD() : base()
	{ }
	
	/// <summary>
	/// A uint row number with no bounds in this class.
	/// </summary>
	public uint	bingo_row_number { get; set; }
}

//	REQ_GET_BINGO_ALL_COMPLETE_REWARD
public class REQ_GET_BINGO_ALL_COMPLETE_REWARD : REQ_Base 
{
	
	public REQ_GET_BINGO_ALL_COMPLETE_REWARD() : base()
	{ }
}

//	REQ_BUY_GACHA
public class REQ_BUY_GACHA : REQ_Base 
{
	
	public REQ_BUY_GACHA() : base()
	{ }
	
	public uint shop_gacha_master_id {get;set;}
	
}

//	REQ_BUY_GOLD
public class REQ_BUY_GOLD : REQ_Base 
{
	
	public REQ_BUY_GOLD() : base()
	{ }
	
	public uint shop_gold_master_id {get;set;}
	
}

//	REQ_BUY_GEM
public class REQ_BUY_GEM : REQ_Base 
{
	
	public REQ_BUY_GEM() : base()
	{ }
	
	public uint shop_gem_master_id {get;set;}
	
}


//	REQ_BUY_CAR_SKIN
public class REQ_BUY_CAR_SKIN : REQ_Base 
{
	
	public REQ_BUY_CAR_SKIN() : base()
	{ }
	
	public uint shop_car_skin_master_id {get;set;}
}

//	REQ_BUY_GACHA_COMPANY
public class REQ_BUY_GACHA_COMPANY : REQ_Base 
{
	
	public REQ_BUY_GACHA_COMPANY() : base()
	{ }
	
	public uint shop_gacha_company_master_id {get;set;}
	
}

//	REQ_BUY_WILDCARD
public class REQ_BUY_WILDCARD : REQ_Base 
{
	
	public REQ_BUY_WILDCARD() : base()
	{ }
	
	public uint shop_wildcard_master_id {get;set;}
	/// <summary>
	/// wildcard_count holds 0 if the caller does not set it.
	/// </summary>
	public uint wildcard_count { get; set; }
	
}

//	REQ_USE_WILDCARD
public class REQ_USE_WILDCARD : REQ_Base 
{
	
	public REQ_USE_WILDCARD() : base()
	{ }
	
	public uint shop_wildcard_master_id {get;set;}
	/// <summary>
	/// Pairs a shop wildcard id with a GunSelectInfo array that stays null unless assigned.
	/// </summary>
	public GunSelectInfo[] feed_gun { get; set; }
	
}

//	REQ_BUY_DM
public class REQ_BUY_DM : REQ_Base 
{
	
	public REQ_BUY_DM() : base()
	{ }
	
	public uint shop_dm_master_id {get;set;}
	
}

//	REQ_BUY_CAR
public class REQ_BUY_CAR : REQ_Base 
{
	
	public REQ_BUY_CAR() : base()
	{ }
	
	public uint shop_car_master_id {get;set;}
	
}

//	REQ_BUY_CHARACTER
public class REQ_BUY_CHARACTER : REQ_Base 
{
	
	public REQ_BUY_CHARACTER() : base()
	{ }
	
	public uint shop_character_master_id {get;set;}
	
}

//	REQ_BUY_COSTUME
public class REQ_BUY_COSTUME : REQ_Base 
{
	
	public REQ_BUY_COSTUME() : base()
	{ }
	
	public uint shop_costume_master_id {get;set;}
}

//	REQ_BUY_MEMBER
public class REQ_BUY_MEMBER : REQ_Base 
{
	
	public REQ_BUY_MEMBER() : base()
	{ }
	
	public uint shop_member_master_id {get;set;}
	
}

//	REQ_MOENY_QUICK_EXCHANGE
public class REQ_MOENY_QUICK_EXCHANGE : REQ_Base 
{
	
	public REQ_MOENY_QUICK_EXCHANGE() : base()
	{ }
	
	/// <summary>
	/// Both members are plain uints; the class defines no set of allowed type values and no limit
	/// on amount.
	/// </summary>
	public uint type {get;set;}
	public uint amount {get;set;}
	
}
//	REQ_CHANGE_COSTUME
public class REQ_CHANGE_COSTUME : REQ_Base 
{
	
	public REQ_CHANGE_COSTUME() : base()
	{ }
	
	public uint character_master_id {get;set;}
	/// <summary>
	/// Names the character and the costume together, so one request targets one character.
	/// </summary>
	public uint	costume_master_id { get; set; }
	
}

//	REQ_GIVE_UP_LEAGUE_PVP_MISSION
public class REQ_GIVE_UP_LEAGUE_PVP_MISSION : REQ_Base 
{
	
	public REQ_GIVE_UP_LEAGUE_PVP_MISSION() : base()
	{ }
}

//	REQ_GET_LEAGUE_PVP_MISSION_REWARD
public class REQ_GET_LEAGUE_PVP_MISSION_REWARD : REQ_Base 
{
	
	public REQ_GET_LEAGUE_PVP_MISSION_REWARD() : base()
	{ }
}

//	REQ_START_LEAGUE_PVP_BOX
public class REQ_START_LEAGUE_PVP_BOX : REQ_Base 
{
	
	public REQ_START_LEAGUE_PVP_BOX() : base()
	{ }
	
	/// <summary>
	/// league_pvp_box_idx is a uint here and in REQ_OPEN_LEAGUE_PVP_BOX and
	/// REQ_RESET_COOLTIME_LEAGUE_PVP_BOX, and a public uint field in REQ_REDUCE_PVP_BOX_COOLTIME
	/// and REQ_UPGRADE_PVP_BOX.
	/// </summary>
	public uint league_pvp_box_idx {get;set;}
	
}

//	REQ_OPEN_LEAGUE_PVP_BOX
public class REQ_OPEN_LEAGUE_PVP_BOX : REQ_Base 
{
	
	public REQ_OPEN_LEAGUE_PVP_BOX() : base()
	{ }
	
	public uint league_pvp_box_idx {get;set;}
	
}

//	REQ_RESET_COOLTIME_LEAGUE_PVP_BOX
public class REQ_RESET_COOLTIME_LEAGUE_PVP_BOX : REQ_Base 
{
	
	public REQ_RESET_COOLTIME_LEAGUE_PVP_BOX() : base()
	{ }
	
	public uint league_pvp_box_idx {get;set;}
	/// <summary>
	/// Adds the uint is_tutorial flag to the box index, unlike the start and open box requests.
	/// </summary>
	public uint	is_tutorial { get; set; }
	
}

//	REQ_GET_LEAGUE_TOP_RANK
public class REQ_GET_LEAGUE_TOP_RANK : REQ_Base 
{
	
	public REQ_GET_LEAGUE_TOP_RANK() : base()
	{ }
}

//	REQ_GET_USER_INFO
public class REQ_GET_USER_INFO : REQ_Base 
{
	public REQ_GET_USER_INFO() : base()
	{ }
	
	/// <summary>
	/// A 64-bit ulong, wider than the uint master ids; values above 4294967295 fit here but would
	/// not fit a uint.
	/// </summary>
	public ulong target_account_idx {get;set;}
}

//	REQ_GET_LEAGUE_MY_GROUP_RANK
public class REQ_GET_LEAGUE_MY_GROUP_RANK : REQ_Base 
{
	
	public REQ_GET_LEAGUE_MY_GROUP_RANK() : base()
	{ }
}
 
 //	REQ_GET_LEAGUE_SCHEDULE
public class REQ_GET_LEAGUE_SCHEDULE : REQ_Base 
{
	
	public REQ_GET_LEAGUE_SCHEDULE() : base()
	{ }
}

//	REQ_OPEN_LEAGUE_STAR_BOX
public class REQ_OPEN_LEAGUE_STAR_BOX : REQ_Base 
{
	
	public REQ_OPEN_LEAGUE_STAR_BOX() : base()
	{ }
	
	public uint	league_star_box_idx {get;set;}
	
}

//	REQ_GET_LEAGUE_TROPHY
public class REQ_GET_LEAGUE_TROPHY : REQ_Base 
{
	
	public REQ_GET_LEAGUE_TROPHY() : base()
	{ }
}

//	REQ_GET_LEAGUE_HALL_OF_FAME
public class REQ_GET_LEAGUE_HALL_OF_FAME : REQ_Base 
{
	
	public REQ_GET_LEAGUE_HALL_OF_FAME() : base()
	{ }
}

//	REQ_GET_LEAGUE_LAST_SEASON
public class REQ_GET_LEAGUE_LAST_SEASON : REQ_Base 
{
	
	public REQ_GET_LEAGUE_LAST_SEASON() : base()
	{ }
}

//	REQ_GET_USER_LEAGUE
public class REQ_GET_USER_LEAGUE : REQ_Base 
{
	
	public REQ_GET_USER_LEAGUE() : base()
	{ }
}

//	REQ_COMPLETE_STORY_STEP
public class REQ_COMPLETE_STORY_STEP : REQ_Base 
{
	
	public REQ_COMPLETE_STORY_STEP() : base()
	{ }
	
	/// <summary>
	/// Carries only the difficulty, unlike the story battle requests, which also carry chapter,
	/// spot and step.
	/// </summary>
	public uint		story_difficulty {get;set;}
	
}


//	REQ_OPEN_STORY_BOX
public class REQ_OPEN_STORY_BOX : REQ_Base 
{
	
	public REQ_OPEN_STORY_BOX() : base()
	{ }

}


public class REQ_GET_SPONSOR : REQ_Base 
{
	
	public REQ_GET_SPONSOR() : base()
	{ }
}


public class REQ_REFRESH_SPONSOR_GUN : REQ_Base 
{
	
	public REQ_REFRESH_SPONSOR_GUN() : base()
	{ }
	
	/// <summary>
	/// sponsor_idx is a uint here and in REQ_SET_SPONSOR_GUN, REQ_GET_CHALLENGE_REWARD,
	/// REQ_START_SPONSOR and REQ_END_SPONSOR.
	/// </summary>
	public uint	sponsor_idx { get; set; }
	
}


public class REQ_SET_SPONSOR_GUN : REQ_Base 
{
	
	public REQ_SET_SPONSOR_GUN() : base()
	{ }
	
	public uint	sponsor_idx { get; set; }
	
	public uint	gun_slot_number { get; set; }

	/// <summary>
	/// Together with sponsor_idx and gun_slot_number, this names which gun goes into which slot of
	/// which sponsor.
	/// </summary>
	public uint	gun_master_id { get; set; }
	
}


public class REQ_GET_CHALLENGE_REWARD : REQ_Base 
{
	
	public REQ_GET_CHALLENGE_REWARD() : base()
	{ }
	
	public uint	sponsor_idx { get; set; }
	
}


public class REQ_RESET_SPONSOR_REWARD_COUNT : REQ_Base 
{
	
	public REQ_RESET_SPONSOR_REWARD_COUNT() : base()
	{ }
	
}



public class REQ_COMPLETE_GAME_GUIDE_STEP : REQ_Base 
{
	
	public REQ_COMPLETE_GAME_GUIDE_STEP() : base()
	{ }
	
}


public class REQ_GET_MATCH_SERVER_INFO : REQ_Base 
{
	
	public REQ_GET_MATCH_SERVER_INFO() : base()
	{ }
}

public class REQ_GET_BATTLE_USER_INFO : REQ_Base 
{
	
	public REQ_GET_BATTLE_USER_INFO() : base()
	{ }
	
	/// <summary>
	/// A ulong account index, the same width as target_account_idx on REQ_GET_USER_INFO.
	/// </summary>
	public ulong battle_account_idx {get;set;}
}

//	REQ_CHANGE_GODFATHER_CHALLENGE_GUN
public class REQ_CHANGE_GODFATHER_CHALLENGE_GUN : REQ_Base 
{
	
	public REQ_CHANGE_GODFATHER_CHALLENGE_GUN() : base()
	{ }
	
	/// <summary>
	/// Uses ulong for challenge_idx and the gun ids, whereas REQ_CHALLENGE declares challenge_idx
	/// as uint and REQ_EQUIP_GUNS uses uint gun ids; a value such as 5000000000 fits here but needs
	/// a narrowing cast, and loses bits, when copied into those classes.
	/// </summary>
	public ulong challenge_idx { get; set; }
	public ulong gun_master_id1 { get; set; }	
	public ulong gun_master_id2 { get; set; }	
	public ulong driver_gun_master_id { get; set; }
}

 //	REQ_GET_AI_BOT_INFO
public class REQ_GET_AI_BOT_INFO : REQ_Base 
{
	
	public REQ_GET_AI_BOT_INFO() : base()
	{ }
}

 //	REQ_START_PVP
public class REQ_START_PVP : REQ_Base 
{
	
	public REQ_START_PVP() : base()
	{ }
	
	/// <summary>
	/// An int rather than the uint used for the is_tutorial flags; the class attaches no meaning to
	/// its values.
	/// </summary>
	public int ai_battle {get;set;}
}


 //	REQ_END_PVP
public class REQ_END_PVP : REQ_Base 
{
	
	public REQ_END_PVP() : base()
	{ }
	
	/// <summary>
	/// Named room_id, while REQ_END_PVP_AI names its string ai_room_id, so the two end requests do
	/// not share a member name.
	/// </summary>
	public string room_id {get;set;}
}

//	REQ_END_PVP_AI
public class REQ_END_PVP_AI : REQ_Base 
{
	
	public REQ_END_PVP_AI() : base()
	{ }
	
	public string ai_room_id { get; set; }
}

//	REQ_GET_TUTORIAL_BOT_INFO
public class REQ_GET_TUTORIAL_BOT_INFO : REQ_Base 
{
	
	public REQ_GET_TUTORIAL_BOT_INFO() : base()
	{ }
}

 //	REQ_USE_EMUL
public class REQ_USE_EMUL : REQ_Base 
{
	
	public REQ_USE_EMUL() : base()
	{ }

}

 //	REQ_START_STORY_BATTLE
public class REQ_START_STORY_BATTLE : REQ_Base 
{
	
	public REQ_START_STORY_BATTLE() : base()
	{ }
	
	public uint		story_difficulty {get;set;}
	
	public uint		story_chapter {get;set;}
	
	public uint		story_spot {get;set;}
	
	/// <summary>
	/// The four coordinates here are repeated with the same names and types on
	/// REQ_END_STORY_BATTLE, so values from a start request can be copied across member by member.
	/// </summary>
	public uint		story_step {get;set;}
}


//	REQ_END_STORY_BATTLE
public class REQ_END_STORY_BATTLE : REQ_Base 
{
	
	public REQ_END_STORY_BATTLE() : base()
	{ }
	
	public uint		story_difficulty {get;set;}
	
	public uint		story_chapter {get;set;}
	
	public uint		story_spot {get;set;}
	
	/// <summary>
	/// Same four members as REQ_START_STORY_BATTLE.
	/// </summary>
	public uint		story_step {get;set;}
}

//	REQ_START_SPONSOR
public class REQ_START_SPONSOR : REQ_Base 
{
	
	public REQ_START_SPONSOR() : base()
	{ }
	
	public uint		sponsor_idx {get;set;}
}


//	REQ_END_SPONSOR
public class REQ_END_SPONSOR : REQ_Base 
{
	
	public REQ_END_SPONSOR() : base()
	{ }
	
	public uint		sponsor_idx {get;set;}
}

//	REQ_GET_FAMILY_LIST
public class REQ_GET_FAMILY_LIST : REQ_Base 
{
	
	public REQ_GET_FAMILY_LIST() : base()
	{ }
}

//	REQ_SEARCH_FAMILY
public class REQ_SEARCH_FAMILY : REQ_Base 
{
	
	public REQ_SEARCH_FAMILY() : base()
	{ }
	
	/// <summary>
	/// keyword and family_local default to null and the uint filters to 0 when the caller leaves
	/// them unset.
	/// </summary>
	public string	keyword {get;set;}
	public uint		member_count {get;set;}
	public uint 	fame { get; set; }
	public uint 	join_available { get; set; }
	/// <summary>
	/// A uint page number; the class sets no starting value other than the default 0.
	/// </summary>
	public uint		page {get;set;}
	public string	family_local { get; set; }
}

//	REQ_GET_FAMILY_INFO
public class REQ_GET_FAMILY_INFO : REQ_Base 
{
	
	public REQ_GET_FAMILY_INFO() : base()
	{ }
	
	public ulong family_idx {get;set;}
}

//	REQ_MAKE_FAMILY
public class REQ_MAKE_FAMILY : REQ_Base 
{
	
	public REQ_MAKE_FAMILY() : base()
	{ }
	
	public string	family_name {get;set;}
	public string	family_desc {get;set;}
	public uint		family_mark_master_id {get;set;}
	public uint		family_join_type {get;set;}
	public uint		family_join_fame {get;set;}
	/// <summary>
	/// family_local also appears on REQ_SEARCH_FAMILY as a string of the same name.
	/// </summary>
	public string	family_local { get; set; }
}

//	REQ_CHANGE_FAMILY_INFO
public class REQ_CHANGE_FAMILY_INFO : REQ_Base 
{
	
	public REQ_CHANGE_FAMILY_INFO() : base()
	{ }

	/// <summary>
	/// These four members match REQ_MAKE_FAMILY's, without family_name and family_local.
	/// </summary>
	public string	family_desc {get;set;}
	public uint		family_mark_master_id {get;set;}
	public uint		family_join_type {get;set;}
	public uint		family_join_fame {get;set;}
}

//	REQ_GET_FAMILY_NOTICE
public class REQ_GET_FAMILY_NOTICE : REQ_Base 
{
	
	public REQ_GET_FAMILY_NOTICE() : base()
	{ }
}

//	REQ_ADD_FAMILY_NOTICE
public class REQ_ADD_FAMILY_NOTICE : REQ_Base 
{
	
	public REQ_ADD_FAMILY_NOTICE() : base()
	{ }
	
	public string	family_notice_subject {get;set;}
	/// <summary>
	/// Subject and text are separate strings, each null unless set.
	/// </summary>
	public string	family_notice_text {get;set;}
}

//	REQ_JOIN_FAMILY_REQUEST
public class REQ_JOIN_FAMILY_REQUEST : REQ_Base 
{
	
	public REQ_JOIN_FAMILY_REQUEST() : base()
	{ }
	
	public ulong	family_idx {get;set;}	
	/// <summary>
	/// Pairs a 64-bit family index with a free-text message that may be left null.
	/// </summary>
	public string	request_msg {get;set;}
}

//	REQ_GET_RECOMMEND_FAMILY_LIST
public class REQ_GET_RECOMMEND_FAMILY_LIST : REQ_Base 
{
	
	public REQ_GET_RECOMMEND_FAMILY_LIST() : base()
	{ }
}

//	REQ_PRMOTE_FAMILY_MEMBER
public class REQ_PRMOTE_FAMILY_MEMBER : REQ_Base 
{
	
	public REQ_PRMOTE_FAMILY_MEMBER() : base()
	{ }
	
	/// <summary>
	/// Uses the same ulong family_account_idx as REQ_DEMOTE_FAMILY_MEMBER and
	/// REQ_KICK_FAMILY_MEMBER.
	/// </summary>
	public ulong	family_account_idx {get;set;}

}

//	REQ_DEMOTE_FAMILY_MEMBER
public class REQ_DEMOTE_FAMILY_MEMBER : REQ_Base 
{
	
	public REQ_DEMOTE_FAMILY_MEMBER() : base()
	{ }
	
	public ulong	family_account_idx {get;set;}

}

//	REQ_KICK_FAMILY_MEMBER
public class REQ_KICK_FAMILY_MEMBER : REQ_Base 
{
	
	public REQ_KICK_FAMILY_MEMBER() : base()
	{ }
	
	public ulong family_account_idx {get;set;}

}

//	REQ_LEAVE_FAMILY
public class REQ_LEAVE_FAMILY : REQ_Base 
{
	
	public REQ_LEAVE_FAMILY() : base()
	{ }
	
}

//	REQ_SEND_FAMILY_CHAT
public class REQ_SEND_FAMILY_CHAT : REQ_Base 
{
	
	public REQ_SEND_FAMILY_CHAT() : base()
	{ }
	
	public uint		chat_type {get;set;}
	public string	chat_msg {get;set;}
	/// <summary>
	/// chat_gun_master_id and chat_match_id sit beside chat_type; the class does not tie which of
	/// them are used to any chat_type value.
	/// </summary>
	public uint		chat_gun_master_id { get; set; }
	public uint		chat_match_id { get; set; }
}

//	REQ_RECV_FAMILY_CHAT
public class REQ_RECV_FAMILY_CHAT : REQ_Base 
{
	
	public REQ_RECV_FAMILY_CHAT() : base()
	{ }
	
	/// <summary>
	/// REQ_RECV_FAMILY_CHAT and REQ_RECV_FAMILY_CHAT_LIST declare the identical ulong member, so
	/// the classes differ only by type.
	/// </summary>
	public ulong		family_chat_idx { get; set; }
}

//	REQ_RECV_FAMILY_CHAT_LIST
public class REQ_RECV_FAMILY_CHAT_LIST : REQ_Base 
{
	
	public REQ_RECV_FAMILY_CHAT_LIST() : base()
	{ }
	
	public ulong		family_chat_idx { get; set; }
}

//	REQ_GET_DONATION_RECV_INFO
public class REQ_GET_DONATION_RECV_INFO : REQ_Base 
{
	
	public REQ_GET_DONATION_RECV_INFO() : base()
	{ }
}

//	REQ_DONATION_REQUEST
public class REQ_DONATION_REQUEST : REQ_Base 
{
	
	public REQ_DONATION_REQUEST() : base()
	{ }
	
	public uint gun_master_id {get;set;}

}

//	REQ_DONATE
public class REQ_DONATE : REQ_Base 
{
	
	public REQ_DONATE() : base()
	{ }
	
	/// <summary>
	/// family_chat_idx is a ulong here and on each family battle request that carries it.
	/// </summary>
	public ulong family_chat_idx {get;set;}

}

//	REQ_FAMILY_BATTLE_REQUEST
public class REQ_FAMILY_BATTLE_REQUEST : REQ_Base 
{
	
	public REQ_FAMILY_BATTLE_REQUEST() : base()
	{ }
	
	/// <summary>
	/// Carries only a message string, unlike the cancel, accept, result and remove battle requests,
	/// which carry family_chat_idx.
	/// </summary>
	public string	request_msg {get;set;}

}
	
//	REQ_FAMILY_BATTLE_REQUEST_CANCLE
public class REQ_FAMILY_BATTLE_REQUEST_CANCLE : REQ_Base 
{
	
	public REQ_FAMILY_BATTLE_REQUEST_CANCLE() : base()
	{ }
	
	public ulong family_chat_idx {get;set;}

}

//	REQ_FAMILY_BATTLE_ACCEPT
public class REQ_FAMILY_BATTLE_ACCEPT : REQ_Base 
{
	
	public REQ_FAMILY_BATTLE_ACCEPT() : base()
	{ }
	
	public ulong family_chat_idx {get;set;}

}

//	REQ_FAMILY_BATTLE_RESULT
public class REQ_FAMILY_BATTLE_RESULT : REQ_Base 
{
	
	public REQ_FAMILY_BATTLE_RESULT() : base()
	{ }
	
	public ulong family_chat_idx {get;set;}

}

//	REQ_GET_FAMILY_SERVER_INFO
public class REQ_GET_FAMILY_SERVER_INFO : REQ_Base 
{
	
	public REQ_GET_FAMILY_SERVER_INFO() : base()
	{ }
}

//	REQ_DONATE_GUN_TO_FAMILY
public class REQ_DONATE_GUN_TO_FAMILY : REQ_Base 
{
	
	public REQ_DONATE_GUN_TO_FAMILY() : base()
	{ }
	
	/// <summary>
	/// Null until assigned; the array length is whatever the caller builds.
	/// </summary>
	public GunSelectInfo[] donate_guns { get; set; }
}

//	REQ_DONATE_GUN_ADDON_TO_FAMILY
public class REQ_DONATE_GUN_ADDON_TO_FAMILY : REQ_Base 
{
	
	public REQ_DONATE_GUN_ADDON_TO_FAMILY() : base()
	{ }
	
	/// <summary>
	/// Uses GunAddonSelectInfo elements rather than the GunSelectInfo used for gun donations.
	/// </summary>
	public GunAddonSelectInfo[] donate_gun_addons { get; set; }
}

//	REQ_GET_FAMILY_SHOP
public class REQ_GET_FAMILY_SHOP : REQ_Base 
{
	
	public REQ_GET_FAMILY_SHOP() : base()
	{ }
	
}

//	REQ_BUY_FAMILY_SHOP_ITEM
public class REQ_BUY_FAMILY_SHOP_ITEM : REQ_Base 
{
	
	public REQ_BUY_FAMILY_SHOP_ITEM() : base()
	{ }
	
	public uint family_shop_idx { get; set; }
	/// <summary>
	/// unit is a uint with no bounds here; feed_gun is null unless assigned.
	/// </summary>
	public uint unit { get; set; }
	public GunSelectInfo[] feed_gun { get; set; }
}

//	REQ_FAMILY_BATTLE_REQUEST_REMOVE
public class REQ_FAMILY_BATTLE_REQUEST_REMOVE : REQ_Base 
{
	
	public REQ_FAMILY_BATTLE_REQUEST_REMOVE() : base()
	{ }
	
	public ulong family_chat_idx { get; set; }
}

//	REQ_GET_FAMILY_POINT_INFO
public class REQ_GET_FAMILY_POINT_INFO : REQ_Base 
{
	
	public REQ_GET_FAMILY_POINT_INFO() : base()
	{ }
	
}

//	REQ_BUY_BOX
public class REQ_BUY_BOX : REQ_Base 
{
	
	public REQ_BUY_BOX() : base()
	{ }
	
	/// <summary>
	/// Carries one shop box id.
	/// </summary>
	public uint	shop_box_master_id {get;set;}
}

//	REQ_CHECK_PLATFORM
public class REQ_CHECK_PLATFORM : REQ_Base 
{
	
	public REQ_CHECK_PLATFORM() : base()
	{ 
	}

	/// <summary>
	/// Public fields rather than properties, as in REQ_MIGRATION_PLATFORM and
	/// REQ_CANCEL_UNREG_ACCOUNT.
	/// </summary>
	public uint		platform_type;
	public string 	platform_id;
}


//	REQ_MIGRATION_PLATFORM
public class REQ_MIGRATION_PLATFORM : REQ_Base 
{
	
	public REQ_MIGRATION_PLATFORM() : base()
	{ 
	}

	public uint		platform_type;
	public string 	platform_id;
	
	/// <summary>
	/// The new pair mirrors platform_type and platform_id above it, so a migration names both the
	/// current and the target platform identity.
	/// </summary>
	public uint		new_platform_type;
	public string 	new_platform_id;
	public string 	auth_code;
	
	/// <summary>
	/// Five separate string fields rather than an array, each null unless set.
	/// </summary>
	public string 	ios_auth1;
	public string 	ios_auth2;
	public string 	ios_auth3;
	public string 	ios_auth4;
	public string 	ios_auth5;
}

//	REQ_GET_LEAGUE_PVP_MISSION
public class REQ_GET_LEAGUE_PVP_MISSION : REQ_Base 
{
	
	public REQ_GET_LEAGUE_PVP_MISSION() : base()
	{ }
}

//	REQ_SHOW_PACKAGE_POP
public class REQ_SHOW_PACKAGE_POP : REQ_Base 
{
	
	public uint	package_master_id;

	public REQ_SHOW_PACKAGE_POP() : base()
	{ }
}

//	REQ_BUY_PACKAGE
public class REQ_BUY_PACKAGE : REQ_Base 
{
	
	/// <summary>
	/// Both are public fields; package_master_id is also the only payload of REQ_SHOW_PACKAGE_POP.
	/// </summary>
	public uint	package_type;
	public uint	package_master_id;

	public REQ_BUY_PACKAGE() : base()
	{ }
}

//	REQ_CANCEL_UNREG_ACCOUNT
public class REQ_CANCEL_UNREG_ACCOUNT : REQ_Base 
{
	
	public uint		platform_type;
	public string	platform_id;

	public REQ_CANCEL_UNREG_ACCOUNT() : base()
	{ 
	}
}

//	REQ_UNREG_ACCOUNT
public class REQ_UNREG_ACCOUNT : REQ_Base 
{
	
	public REQ_UNREG_ACCOUNT() : base()
	{ }
}

//	REQ_RESTART_ACCOUNT
public class REQ_RESTART_ACCOUNT : REQ_Base 
{
	
	public REQ_RESTART_ACCOUNT() : base()
	{ }
}

//	REQ_INAPP_REQUEST
public class REQ_INAPP_REQUEST : REQ_Base 
{
	
	public uint			market;
	public string		product_id;
	public uint			product_master_id;
	public string		currency;
	/// <summary>
	/// Held as decimal, which stores base-10 amounts exactly; for example 0.99 stays exactly 0.99,
	/// where a double would hold a nearby binary fraction.
	/// </summary>
	public decimal		price;


	public REQ_INAPP_REQUEST() : base()
	{ }
}

//	REQ_INAPP_GET_ITEM
public class REQ_INAPP_GET_ITEM : REQ_Base 
{
	
	/// <summary>
	/// purchase_idx is a uint here and in REQ_INAPP_GET_ITEM_GOOGLE and REQ_INAPP_REQUEST_CANCLE.
	/// </summary>
	public uint			purchase_idx;
	public uint			market;
	public string		product_id;
	public uint			product_master_id; 
	public string		signature;
	public string		origin_receipt;

	public REQ_INAPP_GET_ITEM() : base()
	{ 
	}
}

//	REQ_INAPP_GET_ITEM_GOOGLE
public class REQ_INAPP_GET_ITEM_GOOGLE : REQ_Base 
{
	
	public uint			purchase_idx;
	public uint			market;
	public string		product_id;
	public uint			product_master_id; 
	/// <summary>
	/// The Google variant adds transaction_id and receipt_data to the members of
	/// REQ_INAPP_GET_ITEM.
	/// </summary>
	public string		transaction_id;
	public string		receipt_data;
	public string		signature;
	public string		origin_receipt;

	public REQ_INAPP_GET_ITEM_GOOGLE() : base()
	{ 
	}
}

//	REQ_INAPP_RESTORE_APPLE
public class REQ_INAPP_RESTORE_APPLE : REQ_Base 
{
	
	/// <summary>
	/// The restore requests carry no purchase_idx, market or product_master_id, only product and
	/// receipt strings.
	/// </summary>
	public string		product_id;
	public string		signature;
	public string		origin_receipt;

	public REQ_INAPP_RESTORE_APPLE() : base()
	{ }
}

//	REQ_INAPP_RESTORE_GOOGLE
public class REQ_INAPP_RESTORE_GOOGLE : REQ_Base 
{
	
	public string		product_id;
	/// <summary>
	/// The Google restore adds transaction_id and receipt_data, matching the extra members of
	/// REQ_INAPP_GET_ITEM_GOOGLE.
	/// </summary>
	public string		transaction_id;
	public string		receipt_data;
	public string		signature;
	public string		origin_receipt;

	public REQ_INAPP_RESTORE_GOOGLE() : base()
	{ }
}

//	REQ_INAPP_REQUEST_CANCLE
public class REQ_INAPP_REQUEST_CANCLE : REQ_Base 
{
	
	/// <summary>
	/// The only payload is the purchase index.
	/// </summary>
	public uint			purchase_idx;
	
	public REQ_INAPP_REQUEST_CANCLE() : base()
	{ }
}

//	REQ_GET_LEAGUE_STAR_BOX
public class REQ_GET_LEAGUE_STAR_BOX : REQ_Base 
{
	
	public REQ_GET_LEAGUE_STAR_BOX() : base()
	{ }
}

//	REQ_GET_FREEBOX
public class REQ_GET_FREEBOX : REQ_Base 
{
	
	public REQ_GET_FREEBOX() : base()
	{ }
}

//	REQ_OPEN_FREEBOX
public class REQ_OPEN_FREEBOX : REQ_Base 
{
	
	public REQ_OPEN_FREEBOX() : base()
	{ }
}



//	REQ_GET_GOLD_BOX
public class REQ_GET_GOLD_BOX : REQ_Base 
{
	
	public REQ_GET_GOLD_BOX() : base()
	{ }
}

//	REQ_BUY_GOLD_BOX
public class REQ_BUY_GOLD_BOX : REQ_Base 
{
	
	public REQ_BUY_GOLD_BOX() : base()
	{ }
}

//	REQ_OPEN_GOLD_BOX
public class REQ_OPEN_GOLD_BOX : REQ_Base 
{
	
	public REQ_OPEN_GOLD_BOX() : base()
	{ }
}


 //	REQ_GET_NORMAL_AI_BOT_INFO
public class REQ_GET_NORMAL_AI_BOT_INFO : REQ_Base 
{
	
	public REQ_GET_NORMAL_AI_BOT_INFO() : base()
	{ }
}

 //	REQ_START_NORMAL_BATTLE
public class REQ_START_NORMAL_BATTLE : REQ_Base 
{
	
	public REQ_START_NORMAL_BATTLE() : base()
	{ }
	
	/// <summary>
	/// Same int ai_battle member as REQ_START_PVP.
	/// </summary>
	public int ai_battle {get;set;}
}

 //	REQ_END_NORMAL_BATTLE
public class REQ_END_NORMAL_BATTLE : REQ_Base 
{
	
	/// <summary>
	/// Carries no room id, unlike REQ_END_NORMAL_BATTLE_AI, which adds ai_room_id.
	/// </summary>
	public REQ_END_NORMAL_BATTLE() : base()
	{ }
}

//	REQ_END_NORMAL_BATTLE_AI
public class REQ_END_NORMAL_BATTLE_AI : REQ_Base 
{
	
	public REQ_END_NORMAL_BATTLE_AI() : base()
	{ }
	
	public string ai_room_id { get; set; }
}

//	REQ_CHECK_NORMAL_BATTLE_OPEN
public class REQ_CHECK_NORMAL_BATTLE_OPEN : REQ_Base 
{
	
	public REQ_CHECK_NORMAL_BATTLE_OPEN() : base()
	{ }
}


/// <summary>
/// Base for the challenge requests below; each derived class inherits challenge_idx and chains its
/// constructor through this one to REQ_Base.
/// </summary>
public class REQ_CHALLENGE : REQ_Base 
{
	
	public REQ_CHALLENGE() : base()
	{ }
	
	public uint challenge_idx { get; set; }
}

/// <summary>
/// Adds nothing, so its payload is exactly the inherited challenge_idx.
/// </summary>
public class REQ_JOIN_CHALLENGE : REQ_CHALLENGE 
{
	
	public REQ_JOIN_CHALLENGE() : base()
	{ }	
}

/// <summary>
/// challenge_idx is inherited; room_id is the added string.
/// </summary>
public class REQ_END_CHALLENGE_BATTLE : REQ_CHALLENGE 
{
	
	public REQ_END_CHALLENGE_BATTLE() : base()
	{ }
	
	public string room_id {get;set;}
}

/// <summary>
/// Adds three uint gun ids to the inherited challenge_idx, for four members in total.
/// </summary>
public class REQ_EQUIP_GUNS : REQ_CHALLENGE 
{
	
	public REQ_EQUIP_GUNS() : base()
	{ }
	
	public uint gun_id1 { get; set; }
	public uint gun_id2 { get; set; }
	public uint driver_gun_id { get; set; }
}

/// <summary>
/// Inherits all four members of REQ_EQUIP_GUNS and adds none; construction runs REQ_EQUIP_GUNS,
/// then REQ_CHALLENGE, then REQ_Base.
/// </summary>
public class REQ_REFRESH_CHALLENGE_GUN : REQ_EQUIP_GUNS 
{
	
	public REQ_REFRESH_CHALLENGE_GUN() : base()
	{ }
}

public class REQ_GET_LOCAL_RANK : REQ_Base 
{
	
	public REQ_GET_LOCAL_RANK() : base()
	{ }
}

//	REQ_LEVEL_UP_CHARACTER_TO
public class REQ_LEVEL_UP_CHARACTER_TO : REQ_Base 
{
	
	/// <summary>
	/// Public fields, unlike the auto-properties on REQ_LEVEL_UP_GUN_TO, which carries the same
	/// id-and-level pairing for guns.
	/// </summary>
	public uint character_master_id;
	public uint character_level;

	public REQ_LEVEL_UP_CHARACTER_TO() : base()
	{ }
}

//	REQ_LEVEL_UP_CAR_TO
public class REQ_LEVEL_UP_CAR_TO : REQ_Base 
{
	
	/// <summary>
	/// Same id-and-level pairing as REQ_LEVEL_UP_CHARACTER_TO, for cars.
	/// </summary>
	public uint car_master_id;
	public uint car_level;

	public REQ_LEVEL_UP_CAR_TO() : base()
	{ }
}

public class REQ_SWAP_GUN_LEVEL : REQ_Base 
{
	/// <summary>
	/// Two gun ids as separate fields; nothing here requires them to differ.
	/// </summary>
	public uint	gun_master_id1;
	public uint	gun_master_id2;

	public REQ_SWAP_GUN_LEVEL() : base()
	{ }
}

public class REQ_GET_ADS : REQ_Base 
{
	public REQ_GET_ADS() : base()
	{ }
}

public class REQ_WATCH_AD_TV : REQ_Base 
{
	public REQ_WATCH_AD_TV() : base()
	{ }
}

public class REQ_GET_MILEAGE_BONUS : REQ_Base 
{
	
	public REQ_GET_MILEAGE_BONUS() : base()
	{ }
}

public class REQ_REDUCE_PVP_BOX_COOLTIME : REQ_Base 
{
	/// <summary>
	/// A public field, where REQ_RESET_COOLTIME_LEAGUE_PVP_BOX uses a property of the same name.
	/// </summary>
	public uint league_pvp_box_idx;

	public REQ_REDUCE_PVP_BOX_COOLTIME() : base()
	{ }
}

public class REQ_UPGRADE_PVP_BOX : REQ_Base 
{
	public uint league_pvp_box_idx;

	public REQ_UPGRADE_PVP_BOX() : base()
	{ }
}

public class REQ_IS_EXIST_USER : REQ_Base 
{
	/// <summary>
	/// A nickname string instead of a numeric account index; it holds null unless the caller sets
	/// it.
	/// </summary>
	public string battle_target_nickname;

	public REQ_IS_EXIST_USER() : base()
	{ }	
}
