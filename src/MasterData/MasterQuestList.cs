/*
 * Defines master-data rows for regular quests, their progress rewards per type and league, and
 * gold box entries. Quest list rows resolve shortcut and lock-shortcut strings to a game zone
 * type, plus a cash shop type for shop zones. They parse on first read and cache the results in
 * private fields. Each data getter depends on its zone type getter, so a parse failure there
 * surfaces from both.
 */
using System;


namespace MasterData
{
	[Serializable]
	public class MasterQuestList
	{
		public uint ID;
		public uint Type;
		public uint UserLevelFrom;
		public uint UserLevelTo;
		public uint UIType;
		public uint Slot;
		public uint Odds;
		public string Name;
		public uint MissionID;
		public uint Condition1;
		public uint Condition2;
		public uint QuestPoint;
		public uint QuestRewardType1;
		public uint QuestRewardType2;
		public uint QuestRewardAmount;
        public uint ContentGuideID;
        public string ShortcutGameZone;
		public string ShortcutGameZoneData;
		public string LockShortcutGameZone;
        public string LockShortcutGameZoneData;
        public uint CompleteType1;
		public uint CompleteAmount;

		/// <summary>
		/// These caches back the getters below; None or null means not yet parsed.
		/// </summary>
		GAME_ZONE_TYPE _shortcutZoneType;
		object _shortcutZoneData;
		GAME_ZONE_TYPE _lockShortcutZoneType;
		object _lockShortcutZoneData;

		public GAME_ZONE_TYPE ShortcutZoneType
		{
			get
			{
				// Spaces are stripped only for the emptiness test; a null value throws, and a
				// parsed result of None is parsed again on each read.
				if(_shortcutZoneType == GAME_ZONE_TYPE.None && !string.IsNullOrEmpty(ShortcutGameZone.Replace(" ", string.Empty)) )
				{
					_shortcutZoneType = (GAME_ZONE_TYPE)Enum.Parse( typeof(GAME_ZONE_TYPE), ShortcutGameZone, true);
				}
				return _shortcutZoneType;
			}
		}

		public object ShortcutZoneData
		{
			get
			{
				// The data string is parsed only when the zone is Shop; every other zone yields
				// null. The parse also throws for a name missing from CASH_SHOP_TYPE.
				if(_shortcutZoneData == null &&
					!string.IsNullOrEmpty(ShortcutGameZoneData) &&
					this.ShortcutZoneType == GAME_ZONE_TYPE.Shop )
				{
					_shortcutZoneData = (DefsShop.CASH_SHOP_TYPE)Enum.Parse( typeof(DefsShop.CASH_SHOP_TYPE), ShortcutGameZoneData, true);
				}
				return _shortcutZoneData;
			}
		}

		public GAME_ZONE_TYPE LockShortcutZoneType
		{
			get
			{
				// This follows the same rules as ShortcutZoneType: spaces count as empty, null
				// throws, and None is never cached.
				if(_lockShortcutZoneType == GAME_ZONE_TYPE.None && !string.IsNullOrEmpty(LockShortcutGameZone.Replace(" ", string.Empty)) )
				{
					_lockShortcutZoneType = (GAME_ZONE_TYPE)Enum.Parse( typeof(GAME_ZONE_TYPE), LockShortcutGameZone, true);
				}
				return _lockShortcutZoneType;
			}
		}

		public object LockShortcutZoneData
		{
			get
			{
				// Only a Shop lock zone produces data, parsed as a cash shop type.
				if(_lockShortcutZoneData == null &&
					!string.IsNullOrEmpty(LockShortcutGameZoneData) &&
					this.LockShortcutZoneType == GAME_ZONE_TYPE.Shop )
				{
					_lockShortcutZoneData = (DefsShop.CASH_SHOP_TYPE)Enum.Parse( typeof(DefsShop.CASH_SHOP_TYPE), LockShortcutGameZoneData, true);
				}
				return _lockShortcutZoneData;
			}
		}
		/// <summary>
		/// Name is looked up as a localization key.
		/// </summary>
		public string QuestName { get { return Localization.Get(Name); } }
	}

	[Serializable]
	public class MasterQuestProgress
	{
		public uint Type;
		public uint LeagueID;
		public uint Step;
		public uint QuestPercent;
		public uint QuestRewardType1;
		public uint QuestRewardType2;
		public uint QuestRewardAmount;
		public float QuestPerventRatio
		{
			// Percent becomes a fraction; for example, QuestPercent 30 gives 0.3f.
			get{ return QuestPercent * 0.01f; }
		}
	}

	[Serializable] public class MasterGoldBox
	{
		public uint ID;
		public uint LeagueID;
        public uint LeaguePVPBoxID;
        public uint NeedPlayCount;
        public uint NeedGem;
	}
}
