/*
 * Holds per-player battle setup. cPlayerData carries identity, team, spawn and item choices, and
 * cPlayerInfo bundles it with the player's shooters, driver and car. Both copy through protected
 * copy constructors that clone every nested object, so a cloned player can be changed without
 * affecting the source.
 */
using System;
using System.Collections.Generic;
using MAFIA;
using MafiaDebug;
using MasterData;
using UnityEngine;
using MafiaPacket;

[Serializable]
public class cPlayerData
{
   public int  				player_id;
   public int  				playerTableId;
   public int 					playerPositionRandomValue;
   public bool  				localUser;
   public bool  				controlledTarget;
   public bool 					hostAI = true;
   public int 					teamNum;
   public BATTLE_TEAM  		    team;
   public BATTLE_USER_TYPE 	    userType;
   public SpawnTypeEnum         spawnType;
   public float                 user_pvp_reward_gold;
   public string 				playerName;
   public List<cBattleItemInfo>    itemInfos = new List<cBattleItemInfo>();
   public string                playerCutsceneName = "PlayerCutscene_Normal";    // 연출

   public cPlayerData()
   {
   }


   protected cPlayerData(cPlayerData that)
   {
      this.player_id = that.player_id;
      this.playerTableId = that.playerTableId;
	  this.playerPositionRandomValue = that.playerPositionRandomValue;
      this.localUser = that.localUser;
      this.controlledTarget = that.controlledTarget;
      this.hostAI = that.hostAI;
      this.team = that.team;
      this.teamNum = that.teamNum;
      this.userType = that.userType;
      this.spawnType = that.spawnType;
      this.user_pvp_reward_gold = that.user_pvp_reward_gold;
      this.playerName = that.playerName;
      this.playerCutsceneName = that.playerCutsceneName;
      this.itemInfos = new List<cBattleItemInfo>();

      // The source's itemInfos must be non-null, and each item is cloned rather than shared.
      for(int i=0;i<that.itemInfos.Count;++i)
      {
         this.itemInfos.Add(that.itemInfos[i].Clone());
      }
   }

   /// <summary>
   /// A linear scan that returns the item type of the first entry with the given action type. It
   /// returns ConsumableItemType_new.None when nothing matches or the list is empty.
   /// </summary>
   public ConsumableItemType_new GetItem( ConsumableItemActionType_new actionType )
   {
      for( int i = 0 ; i < itemInfos.Count ; ++i )
      {
         if( itemInfos[ i ].itemActionType == actionType )
         {
            return itemInfos[ i ].itemType;
         }
      }
      return ConsumableItemType_new.None;
   }

   public virtual cPlayerData Clone()
   {
      return new cPlayerData(this);
   }
}

[Serializable]
public class cPlayerInfo {
   public cPlayerData 		playerData;
   public List<cShooterInfo> 	shooters;
	public cDriverInfo 	driver;
	public cCarInfo		carInfo;

   public cPlayerInfo()
   {
   }


   protected cPlayerInfo(cPlayerInfo that)
   {
      if (that.playerData != null)
      {
         this.playerData = that.playerData.Clone();
      }

      if (that.driver != null)
      {
         this.driver = that.driver.Clone();
      }

		if(that.carInfo != null)
		{
			// The virtual Clone keeps the runtime type, so a cGoldTruck stays a cGoldTruck and the
			// cast succeeds.
			this.carInfo = that.carInfo.Clone() as cCarInfo;
		}

      this.shooters = new List<cShooterInfo>();
      // shooters has no null check, so it must be set before cloning; the default constructor
      // leaves it null.
      for (int i = 0; i < that.shooters.Count; ++i)
      {
         this.shooters.Add(that.shooters[i].Clone());
      }
   }


   public virtual cPlayerInfo Clone()
   {
      return new cPlayerInfo(this);
   }
}
