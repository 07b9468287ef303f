/*
 * Translates item enums: client item types to grenade or consumable types, and grenade types to
 * prefab slots. Inputs with no mapping fall back to None, NONE or slot 0.
 */
using UnityEngine;

namespace MAFIA
{
	public static class ItemStatics
	{
		/// <summary>
		/// The slots are Grenade 0, Molotov 1 and Acid 2; any other type also gets 0, the same slot
		/// as Grenade.
		/// </summary>
		public static int GrenadePrefabIndex(GrenadeType type)
		{
			switch (type)
			{
			case GrenadeType.Grenade:
				return 0;
			case GrenadeType.Molotov:
				return 1;
			case GrenadeType.Acid:
				return 2;
			}

			return 0;
		}

		/// <summary>
		/// Returns true for exactly the three types that ChangeToThrowableType maps, so a type that
		/// passes never converts to None.
		/// </summary>
		public static bool IsThrowableItem(ClientSideItemType type)
		{
			switch (type)
			{
				case ClientSideItemType.Grenade :
				case ClientSideItemType.AcidGrenade :
				case ClientSideItemType.Molotov :
					return true;
			}

			return false;
		}

		public static GrenadeType ChangeToThrowableType (ClientSideItemType type)
		{
			switch (type)
			{
				case ClientSideItemType.Grenade :
					return GrenadeType.Grenade;
				case ClientSideItemType.AcidGrenade:
					return GrenadeType.Acid;
				case ClientSideItemType.Molotov :
					return GrenadeType.Molotov;
			}

			return GrenadeType.None;
		}

		public static ConsumableItemType ChangeToConsumableType (ClientSideItemType type)
		{
			switch (type)
			{
			case ClientSideItemType.Potion :
				return ConsumableItemType.POTION;
			case ClientSideItemType.Repair:
				return ConsumableItemType.REPAIRKIT;
			case ClientSideItemType.Stimpack :
				return ConsumableItemType.STIMPACK;
			}

			return ConsumableItemType.NONE;
		}

	}

}
