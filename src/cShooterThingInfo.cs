/*
 * Describes a shooter character for battle. cShooterBaseInfo holds its level, time ratios, AI, HP,
 * guns and costumes; cShooterInfo pairs a base info with battle items; cDriverInfo pairs one with
 * driver skill timing. Every class copies through a protected copy constructor behind Clone,
 * duplicating nested objects so clones are independent.
 */
using System.Collections.Generic;
using MAFIA;
using MafiaDebug;
using MasterData;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class cShooterBaseInfo : cUnitBaseInfo {
   public uint 						characterID;
   public uint 						characterLevel;
   public string 						name;
   public string 						characterAssetBundleName;
   public string 						characterPrefabName;
   /// <summary>
   /// Each ratio defaults to 1.0, and Clear restores that value for four of them.
   /// </summary>
   public ObscuredFloat 				SitTimeRatio = 1.0f;
   public ObscuredFloat 				StandTimeRatio = 1.0f;
   public ObscuredFloat 				SwapTimeRatio = 1.0f;
   public ObscuredFloat 				ReloadTimeRatio = 1.0f;
   public ObscuredFloat 				FirerateTimeRatio = 1.0f;
   public cShooterAIInfo				AIInfo;
   public cAvataHPInfo					hpInfo;
   public List<cGunInfo> 				gunInfos;
   public Dictionary<DefsCostume.COSTUME_AVATA_TYPE, cAvataCostumeInfo> 	costumeInfos;

   public cShooterBaseInfo()
   {
   }

   protected cShooterBaseInfo(cShooterBaseInfo that) : base(that)
   {
      this.characterID = that.characterID;
      this.characterLevel = that.characterLevel;
      this.name = that.name;
      this.characterAssetBundleName = that.characterAssetBundleName;
      this.characterPrefabName = that.characterPrefabName;
      this.SitTimeRatio = that.SitTimeRatio;
      this.StandTimeRatio = that.StandTimeRatio;
      this.SwapTimeRatio = that.SwapTimeRatio;
      this.ReloadTimeRatio = that.ReloadTimeRatio;
      this.FirerateTimeRatio = that.FirerateTimeRatio;

      // hpInfo and AIInfo may be null and then stay null in the clone.
      if (that.hpInfo != null)
      {
         this.hpInfo = that.hpInfo.Clone();
      }
      if (that.AIInfo != null)
      {
         this.AIInfo = that.AIInfo.Clone();
      }

      // The source's gunInfos and costumeInfos must be non-null, since both are iterated without a
      // check.
      this.gunInfos = new List<cGunInfo>();
      for (int i = 0; i < that.gunInfos.Count; ++i)
      {
         this.gunInfos.Add(that.gunInfos[i].Clone());
      }

      this.costumeInfos = new Dictionary<DefsCostume.COSTUME_AVATA_TYPE, cAvataCostumeInfo>();
      // Keys are copied as they are and each costume value is cloned. The new dictionary gets the
      // source's keys, which are already unique, so Add never meets a duplicate.
      foreach(System.Collections.Generic.KeyValuePair<DefsCostume.COSTUME_AVATA_TYPE, cAvataCostumeInfo> key in that.costumeInfos)
      {
         this.costumeInfos.Add(key.Key, key.Value.Clone());
      }
   }

   public override cUnitBaseInfo Clone()
   {
      return new cShooterBaseInfo(this);
   }

   /// <summary>
   /// Restores the sit, stand, swap and reload ratios to 1.0; FirerateTimeRatio and all other
   /// fields keep their values.
   /// </summary>
   public void	Clear()
   {
      this.SitTimeRatio = 1.0f;
      this.StandTimeRatio = 1.0f;
      this.SwapTimeRatio = 1.0f;
      this.ReloadTimeRatio = 1.0f;
   }
}

public class cShooterInfo
{
   // user가 가지고 있는 foragetting info data
   public cShooterBaseInfo				shooterBaseInfo;
	// battle에 사용될 임시 item 정보
   	public List<cBattleItemInfo> 			itemInfos;

	public cShooterInfo()
   {
   }

   protected cShooterInfo(cShooterInfo that)
   {
		// There is no null check here, so shooterBaseInfo must be set before cloning. Clone
		// returns cUnitBaseInfo, hence the cast.
		this.shooterBaseInfo = that.shooterBaseInfo.Clone() as cShooterBaseInfo;

		this.itemInfos = new List<cBattleItemInfo>();
		for(int i=0;i<that.itemInfos.Count;++i)
		{
			this.itemInfos.Add(that.itemInfos[i].Clone());
		}
   }

   public virtual cShooterInfo Clone()
   {
      return new cShooterInfo(this);
   }
}

public class cDriverInfo
{
	// user가 가지고 있는 foragetting info data
	public cShooterBaseInfo					shooterBaseInfo;

	// 해당 driver가 스킬 사용할 쿨타임과 스킬 지속 시간
	public float							driverSkillCoolTime;
	public float							driverShootDuration;

	public cDriverInfo()
	{
	}


	protected cDriverInfo(cDriverInfo that)
	{
		// A missing base info stays null in the clone, while the two timing values are always
		// copied directly.
		if (that.shooterBaseInfo != null)
		{
			this.shooterBaseInfo = that.shooterBaseInfo.Clone() as cShooterBaseInfo;
		}

		this.driverShootDuration = that.driverShootDuration;
		this.driverSkillCoolTime = that.driverSkillCoolTime;
	}


	public virtual cDriverInfo Clone()
	{
		return new cDriverInfo(this);
	}

}
