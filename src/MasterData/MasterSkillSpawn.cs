/*
 * Links a skill spawn entry to a player and collects the assets that player needs when loaded as
 * an NPC.
 */
using System;
using System.Collections.Generic;

using Singleton;

namespace MasterData
{
	[Serializable]
	public class MasterSkillSpawn
	{
		public uint ID;
		public uint PlayerID;

		public List<PrepareAsset> GetLoadAssetKeyList(LoadedAssetType assetType)
		{
			var keyList = new List<PrepareAsset>();
			
			var playerInfo = Singleton<CSVManager>.Instance.playerTable.GetInfo(PlayerID);
			// An unknown player ID yields an empty list, not null.
			if (playerInfo != null)
			{
				keyList.AddRange(playerInfo.GetLoadAssetKeyListForNPCPlayer(assetType));
			}

			return keyList;
		}
	}
}
