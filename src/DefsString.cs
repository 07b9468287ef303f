/*
 * Keeps shared string constants in one place: FSM event and variable names, window names and many
 * text keys, plus helpers that build text through Localization.Format. BuyString depends on the
 * tutorial singleton to choose between two templates, and it pulls in the colored price from
 * ToCurrencyStringColor.
 */
using Singleton;

public class DefsString
{
	//////
	// Event
	public const string FSM_Event_Entered = "Entered";
	/// <summary>
	/// Parameter names paired with the Entered event; their values are lowercase while the constant
	/// names are not.
	/// </summary>
	public const string TriggerEventActivator = "activator";
	public const string TriggerEventInt1 = "int1";
	
	/// <summary>
	/// Event names whose values equal the constant names after the FSM_Event_ prefix.
	/// </summary>
	public const string FSM_Event_Open = "Open";
	public const string FSM_Event_Close = "Close";
	public const string FSM_Event_Toggle = "Toggle";
	public const string FSM_Event_Start = "Start";
	public const string FSM_Event_Ready = "Ready";
	public const string FSM_Event_FriendlyReady = "FriendlyReady";
	public const string FSM_Event_Cancel = "Cancel";
	public const string FSM_Event_Matched = "Matched";
	
	/////// FSM Variable
	
	public const string FSM_Var_StartPosition = "StartPosition";
	/// <summary>
	/// FSM variable names; the value equals the part after FSM_Var_.
	/// </summary>
	public const string FSM_Var_EndPosition = "EndPosition";
	
	/////// Window
	
	public const string FSM_Boom = "Boom";
	/// <summary>
	/// Window state names; the value equals the part after FSM_.
	/// </summary>
	public const string FSM_Boom2 = "Boom2";
	public const string FSM_RecoverWindow = "RecoverWindow";
	public const string FSM_BreakWindow = "BreakWindow";
	
	/// <summary>
	/// Format template with one placeholder, so callers must pass one argument that becomes the
	/// prefix before _Disable.
	/// </summary>
	public const string Disable = "{0}_Disable";
	
	public const string Buy = "Buy";
	
	/// <summary>
	/// From here on the values often differ from the constant names, for example OK holds LABEL_OK,
	/// so search by value when tracing a key.
	/// </summary>
	public const string OK = "LABEL_OK";
	public const string INFO = "Label_Info";
	public const string WITHDWAWAL = "LABEL_WITHDRAWAL";
	public const string CANCLE = "LABEL_CANCEL";
	public const string CANCLE_WITHDWAWAL = "LABEL_CANCELWITHDRAWAL";
	public const string CANCEL_SLEEP = "LABEL_CANCELSLEEP";
	
	/// <summary>
	/// Battle-leave keys for the enemy and the local side, each with a DELAY_ variant; the values
	/// equal the names.
	/// </summary>
	public const string LEAVE_BATTLE_ENEMY = "LEAVE_BATTLE_ENEMY";
	public const string LEAVE_BATTLE_ME = "LEAVE_BATTLE_ME";
	public const string DELAY_LEAVE_BATTLE_ENEMY = "DELAY_LEAVE_BATTLE_ENEMY";
	public const string DELAY_LEAVE_BATTLE_ME = "DELAY_LEAVE_BATTLE_ME";
	
	public const string Mail_Reward_DM = "Label_Mail_Reward_DM";		// 우편에서 다이아몬드 지급에 사용중입니다. 변경시 유의해 주세요.
	public const string Mail_Reward_GOLD = "Label_Mail_Reward_GOLD";	// 우편에서 골드 지급에 사용중입니다. 변경시 유의해 주세요.
	public const string Mail_Reward_GEM = "Label_Mail_Reward_GEM";		// 우편에서 젬 지급에 사용중입니다. 변경시 유의해 주세요.
	public const string Mail_Reward_TALENT = "Label_Mail_Reward_TALENT";		// 우편에서 재능 아이템 지급에 사용중입니다. 변경시 유의해 주세요.
	public const string Mail_Reward_EXP = "Label_Mail_Reward_EXP";		// 우편에서 배틀계급 경험치 지급에 사용중입니다. 변경시 유의해 주세요.
	public const string Mail_Reward_BINGO = "Label_Mail_Reward_BINGO";	// 우편에서 빙고아이템 지급에 사용중입니다. 변경시 유의해 주세요.
	public const string Label_Mail_Reward_COMPANY = "Label_Mail_Reward_COMPANY";        // 우편에서 소속레벨 지급에 사용중입니다. 변경시 유의해주세요.
    public const string Label_Mail_Reward_WILD = "Label_Mail_Reward_WILD";        // 우편에서 와일드카드 지급에 사용중입니다 . 변경시 유의해주세요.

    /// <summary>
    /// LevelUp holds the bare word, while LevelUpAll and GunLevelUp hold Label_ values.
    /// </summary>
    public const string LevelUp = "LevelUp";
	public const string LevelUpAll = "Label_Level_UP";
	public const string GunLevelUp = "Label_Gun_LevelUp";
	public const string Label_Talent_Page = "Label_Talent_Page_Info";

	/// <summary>
	/// Sort option keys, one for sorting by level and one for sorting by color.
	/// </summary>
	public const string LabelSortLevel = "Label_Sort_Level";
	public const string LabelSortColor = "Label_Sort_Color";
	
	/// <summary>
	/// Quick exchange message keys, one per currency, DM and GOLD.
	/// </summary>
	public const string InfoQuickExchangeDM = "Info_Msg_Quick_Exchange_DM";
	public const string InfoQuickExchangeGOLD = "Info_Msg_Quick_Exchange_GOLD";

	/// <summary>
	/// Value formatting keys whose values add the CODE_ prefix to the constant names.
	/// </summary>
	public const string VALUE_PER_MAXVALUE = "CODE_VALUE_PER_MAXVALUE";
	public const string VALUE_PER_MAXVALUE_SPACE = "CODE_VALUE_PER_MAXVALUE_SPACE";
	public const string VALUE_VALUE = "CODE_VALUE_VALUE";
	/// <summary>
	/// Used by BuyString with two arguments: the product name and the colored price text.
	/// </summary>
	public const string Buy_Product = "CODE_Buy_Product";
	public const string Tutorial_Buy_Product = "CODE_Free_Product"; // 튜토리얼 중 버릴 버튼을 눌렀을 때 나옴
	
	/// <summary>
	/// Formatting keys for added and multiplied values.
	/// </summary>
	public const string Add_Value = "Code_Add_Value";
	public const string Multiply_Value = "Code_Multiply_Value";

	public const string BASE_COLOR = "CODE_Base_Color";
	public const string VALUE_COUNT = "CODE_COUNT";

	/// <summary>
	/// Rank, fame and own-rank value keys.
	/// </summary>
	public const string Rank_Value = "Label_Rank_Vaue";
	public const string Fame_Value = "Label_Fame_Value";
	public const string MyRank_Value = "Label_MyRank_Value";

	/// <summary>
	/// Season keys: the season label, its start, its start description and its end.
	/// </summary>
	public const string SEASON = "Code_Season";
	public const string SEASON_START = "Label_SeasonStart";
	public const string SEASON_START_DESC = "Label_SeasonStartDesc";
	public const string SEASON_END = "Label_SeasonEnd";
	public const string MaxLevel = "Label_Max_Level";

	/// <summary>
	/// Wild card exchange and purchase keys.
	/// </summary>
	public const string ExchangeWildCard = "Label_ExchangeWildCard";
	public const string PurchaseWildCard = "Label_PurchaseWildCard";

	public const string Sponsor_Tournament = "Label_Sponsor_Tournament";

	/// <summary>
	/// Full date-time key and a month-day variant.
	/// </summary>
	public const string DateTime = "Label_DateTime";
	public const string DateTimeMMDD = "Label_DateTime_MM_DD";

	public const string TalentUse = "Label_Talent_Use_Set";

	public const string PurchaseNotification = "Code_Purchase_Notification";

	/// <summary>
	/// Each FinishNow and GetNow key has its own title key.
	/// </summary>
	public const string FinishNowTitle = "Label_FinishNow_Title";
	public const string FinishNow = "Label_FinishNow";
	public const string GetNowTitle = "Label_GetNow_Title";
	public const string GetNow = "Label_GetNow";


	// Withdrawal
	public const string Info_Desc_Q_Cancle_Withdrawal = "Info_Desc_Q_Cancle_Withdrawal";
	/// <summary>
	/// Withdrawal and sleep cancel texts; the Q_ variants sit beside the plain ones, and the popup
	/// keys follow.
	/// </summary>
	public const string Info_Desc_Cancle_Withdrawal = "Info_Desc_Cancle_Withdrawal";
	public const string Info_Desc_Q_Cancle_Sleep = "Info_Desc_Q_Cancle_Sleep";
	public const string Info_Desc_Cancle_Sleep = "Info_Desc_Cancle_Sleep";
	public const string Info_Msg_WaitForServer = "Info_Msg_WaitForServer";
	public const string Popup_Info_Withdrawal = "Popup_Info_Withdrawal";
	public const string Popup_Info_Start_Withdrawal = "Popup_Info_Start_Withdrawal";
	public const string Popup_Info_Exist_Withdrawal_FB_Acctout = "Popup_Info_Exist_Withdrawal_FB_Acctout";
	public const string Popup_Info_Success_Withdrawal = "Popup_Info_Success_Withdrawal";
		
	/// <summary>
	/// Next reward time key.
	/// </summary>
	public const string NextRewardTime = "Label_NextReward_Time";

	/// <summary>
	/// Name change keys; each value equals its constant name.
	/// </summary>
	public const string Label_NameChange_AlreadyBuy = "Label_NameChange_AlreadyBuy";
	public const string Label_NameChange_No = "Label_NameChange_No";
	public const string Label_NameChange_Have = "Label_NameChange_Have";
	public const string Label_NameChange_Start = "Label_NameChange_Start";
	public const string Label_NameChange_Guide = "Label_NameChange_Guide";
	public const string Label_NameChange_Confirm = "Label_NameChange_Confirm";
	public const string Label_NameChange_AlreadyName = "Label_NameChange_AlreadyName";
	public const string Label_NameChange_Not_On_Sale = "Label_NameChange_Not_On_Sale";
	
	/// <summary>
	/// Advertisement failure key; the value equals the name.
	/// </summary>
	public const string Advertisement_Watching_Fail = "Advertisement_Watching_Fail";

	/// <summary>
	/// Gun swap keys for a disabled button, missing DM or ticket resources, and a missing or failed
	/// selection.
	/// </summary>
	public const string Label_SwapButton_Disable = "Label_SwapButton_Disable";
	public const string Label_SwapGunLevel_Not_Enough_DM_Resource = "Label_SwapGunLevel_Not_Enough_DM_Resource";
	public const string Label_SwapGunLevel_Not_Enough_Ticket_Resource = "Label_SwapGunLevel_Not_Enough_Ticket_Resource";
	public const string Label_SwapGun_Not_Selected = "Label_SwapGun_Not_Selected";
	public const string Label_SwapGun_Fail_Selected = "Label_SwapGun_Fail_Selected";

	/// <summary>
	/// Nickname error keys from account creation; each value differs from its WAS_error_ constant
	/// name.
	/// </summary>
	public const string WAS_error_user_nickname_exist = "CREATE_ACCOUNT_USER_NICKNAME_EXIST";
	public const string WAS_error_user_nickname_empty = "CREATE_ACCOUNT_USER_NICKNAME_EMPTY";
	public const string WAS_error_user_nickname_long = "CREATE_ACCOUNT_USER_NICKNAME_TOO_LONG";
	public const string WAS_error_user_nickname_invalid_letter = "CREATE_ACCOUNT_USER_NICKNAME_INCLUDE_INVALID_LETTER";
	
	/// <summary>
	/// Passes the level as the only argument to the Code_Level template.
	/// </summary>
	public static string ToLevelString(uint level)
	{
		return Localization.Format("Code_Level", level);
	}

	/// <summary>
	/// Code_Level_Name takes the level first and the name second.
	/// </summary>
	public static string ToLevelAndNameString(uint level,string name)
	{
		return Localization.Format("Code_Level_Name", level, name);
	}	

	/// <summary>
	/// The value stays a float; any currency type not listed falls through to its plain ToString
	/// with no unit text.
	/// </summary>
	public static string ToCurrencyString(DefsShop.CURRENCY_TYPE currencyType, float currencyValue )
	{
		switch( currencyType )
		{
		 case DefsShop.CURRENCY_TYPE.PRICE_TYPE_GEM:
			return Localization.Format("Label_GEM", currencyValue);
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_GOLD:
			return Localization.Format("Label_Gold", currencyValue);
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_DM:
			return Localization.Format("Label_DM", currencyValue);
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_USD:
			return Localization.Format("Label_Cash_Shop_Currency_USD", currencyValue);
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_KRW:
			return Localization.Format("Label_Cash_Shop_Currency_KRW", currencyValue);
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_CNY:
			return Localization.Format("Label_Cash_Shop_Currency_CNY", currencyValue);
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_JPY:
			return Localization.Format("Label_Cash_Shop_Currency_JPY", currencyValue);
		}

		return currencyValue.ToString();
	}

	/// <summary>
	/// Only GEM, GOLD and DM get a colored template; the cash currencies and others return the bare
	/// number.
	/// </summary>
	public static string ToCurrencyStringColor( DefsShop.CURRENCY_TYPE currencyType, uint currencyValue )
	{
		switch( currencyType )
		{
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_GEM:
			return Localization.Format("CODE_Color_GEM", currencyValue);
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_GOLD:
			return Localization.Format("CODE_Color_GOLD", currencyValue);
		case DefsShop.CURRENCY_TYPE.PRICE_TYPE_DM:
			return Localization.Format("CODE_Color_DM", currencyValue);
		}
		
		return currencyValue.ToString();
	}
	
	/// <summary>
	/// During the tutorial the template takes only the product name, so no price is shown.
	/// </summary>
	public static string BuyString( string productName, DefsShop.CURRENCY_TYPE currencyType, uint currencyValue )
	{
		if (Singleton<TutorialManager>.Instance.isPlaying == true)	// 튜토리얼 중에는 다른 문구를 표시한다.
		{
			return Localization.Format(Tutorial_Buy_Product, productName);
		}
		else
		{
			return Localization.Format(Buy_Product, productName, ToCurrencyStringColor(currencyType, currencyValue));
		}
	}
}
