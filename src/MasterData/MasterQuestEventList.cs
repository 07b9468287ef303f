/*
 * Defines master-data rows for event quests: the quest list entries, per-group progress reward
 * steps and group schedules. Quest list rows turn their shortcut and lock-shortcut strings into a
 * game zone type and, for shop zones only, a cash shop type. Parsing happens on first read, and
 * results are cached in private fields. Each data getter reads its zone type getter first, so a
 * zone string that fails to parse makes both throw.
 */
using System;


namespace MasterData
{
	[Serializable]
	public class MasterQuestEventList
	{
		public uint ID;
		public uint GroupID;
		public uint Day;
		public uint UIType;
		public uint Slot;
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
				// Parsed once and cached; None doubles as the "not yet parsed" marker, so a
				// value that parses to None is parsed again on each read. Parsing ignores case
				// and throws on names not in the enum.
				if(_shortcutZoneType == GAME_ZONE_TYPE.None && !string.IsNullOrEmpty(ShortcutGameZone) )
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
				// Data is parsed only when the zone resolves to Shop. Any other zone returns null
				// even if a data string is set, and a null cache is retried on every read.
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
				// Unlike ShortcutZoneType, spaces are stripped before the emptiness test, so a
				// value of only spaces stays None. A null LockShortcutGameZone throws here.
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
				// The same shop-only rule as ShortcutZoneData applies, driven by the lock zone
				// type.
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
		/// Name is treated as a localization key, not as display text.
		/// </summary>
		public string QuestName { get { return Localization.Get(Name); } }
	}

	[Serializable]
	public class MasterQuestEventProgress
	{
		public uint GroupID;
        public uint Step;
        public uint QuestPercent;
        public uint QuestRewardType1;
        public uint QuestRewardType2;
        public uint QuestRewardAmount;

		public float QuestPerventRatio
		{
			// Converts a whole percent to a fraction; for example, QuestPercent 75 gives 0.75f.
			get{ return QuestPercent * 0.01f; }
		}
	}

	[Serializable]
	public class MasterQuestEventSchedule
	{
		public uint ID;
		public uint GroupID;
		public DateTime StartDatetime;
        public DateTime EndDatetime;
        public uint Days;
		public string Name;
		public string Desc;
		public string PrefabAssetBundle;
		public string Prefab;
	}
}
