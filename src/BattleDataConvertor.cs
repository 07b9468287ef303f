/*
 * Turns master-table rows and a user's current selections into the info objects the battle system
 * consumes, then later writes server-assigned unit ids onto them. TocPlayerInfo is the main entry
 * point: it builds player data, one shooter, a driver and a car, and each of those resolves its
 * skills through TocSkillInfo, which in turn pulls in status effects, their conditions and
 * charging rows. All lookups go through the CSVManager and MasterTable singletons, and the AI
 * profile is chosen from LocalUserData. Every unit first gets the fixed id 10000. Once spawn data
 * arrives, MappingcPlayerInfo and MappingPlayer replace those ids, and they require
 * BattlePlayerInfoHolder.localUserIds to be set beforehand.
 */
using MAFIA;

using UnityEngine;
using System.Collections.Generic;
using MasterData;
using CodeStage.AntiCheat.ObscuredTypes;
using MafiaDebug;
using Singleton;

/// <summary>
/// Battle 시스템에서 사용 중인 데이터 구조체를 변환 해주는 클래스
/// </summary>

public static class BattleDataConvertor
{
    /// <summary>
    /// Copies one condition row field by field into the value the status-effect system reads, so
    /// start, update and end conditions all share one shape.
    /// </summary>
    public static sSEConditionInfo TocSEConditionInfo(MasterSkillStatusEffectCondition data)
    {
        var dst = new sSEConditionInfo();
        dst.SEConditionId = data.ConditionID;
        // The numeric Condition column is cast straight to the enum without a range check, so a
        // table value with no matching member still passes through as that raw number.
        dst.conditionFunctionType = (StatusEffectCondtionFuntionType)data.Condition;
        dst.conditionValue1 = data.Value1;
        dst.conditionValue2 = data.Value2;
        dst.conditionValue3 = data.Value3;
        return dst;
    }
    /// <summary>
    /// Reads the action part of a status-effect row. The "What" column selects the action function,
    /// and Value1 to Value4 are its arguments, passed on unchanged.
    /// </summary>
    public static sSEActionInfo TocSEActionInfo(MasterData.MasterSkillStatusEffect data)
    {
        var dst = new sSEActionInfo();
        dst.actionFuntionType = (MAFIA.StatusEffectActionFuntionType)data.What;
        dst.actionValue1 = data.Value1;
        dst.actionValue2 = data.Value2;
        dst.actionValue3 = data.Value3;
        dst.actionValue4 = data.Value4;
        return dst;
    }
    /// <summary>
    /// Builds the full status-effect description from one row: display and asset fields, the
    /// action, and the three condition rows it refers to by id. Each call performs three
    /// condition-table lookups, and the row's next-effect ids are kept so the effect can chain.
    /// </summary>
    public static cSatausEffectInfo TocSatausEffectInfo(MasterData.MasterSkillStatusEffect data)
    {
        cSatausEffectInfo ret = new cSatausEffectInfo();

        // The start, update and end ids are resolved here, before any assignment, because
        // TocSEConditionInfo below needs the actual rows and not the ids.
        MasterData.MasterSkillStatusEffectCondition startCondition = CSVManager.Instance.skill_ConditionTable.GetInfo(data.StartConditionID);
        MasterData.MasterSkillStatusEffectCondition updateCondition = CSVManager.Instance.skill_ConditionTable.GetInfo(data.UpdateConditionID);
        MasterData.MasterSkillStatusEffectCondition endCondition = CSVManager.Instance.skill_ConditionTable.GetInfo(data.EndConditionID);

        ret.SEId = data.StatusEffectID;
        ret.SkillId = data.SkillID;
        ret.StatusEffectGroupID = data.StatusEffectGroupID;
        ret.desc = data.Name;
        ret.descShort = data.DescShort;
        ret.CrossHairIndicator = data.IsCrossHairIndicator;
        ret.icon_AssetBundleName = data.Icon_AssetBundleName;
        ret.icon = data.Icon;
        // Enum.ToObject turns the numeric Type column into a StatusEffectBuffType. As with a plain
        // cast, a value outside the enum is kept as is and no error is raised.
        ret.buffType = (StatusEffectBuffType)System.Enum.ToObject(typeof(StatusEffectBuffType), data.Type);
        ret.EffectPrefab01 = data.EffectPrefab01;
        ret.EffectPrefab02 = data.EffectPrefab02;
        ret.EffectPrefab03 = data.EffectPrefab03;
        ret.ActionEffectPrefab01 = data.ActionEffectPrefab01;
        ret.ActionEffectPrefab02 = data.ActionEffectPrefab02;
        ret.ActionEffectPrefab03 = data.ActionEffectPrefab03;
        ret.statusEffectBehaviourName = data.StatusEffectBehaviourName;

        // The action comes from the same status-effect row, not from a separate table, which is
        // why TocSEActionInfo takes the whole row.
        ret.action = TocSEActionInfo(data);
        ret.startCondition = TocSEConditionInfo(startCondition);
        ret.updateCondition = TocSEConditionInfo(updateCondition);
        ret.endCondition = TocSEConditionInfo(endCondition);
        // Up to five follow-up status-effect ids are stored as int. Per the skill code below, a
        // value of zero means no follow-up.
        ret.nextSEId01 = (int)data.NextSE1;
        ret.nextSEId02 = (int)data.NextSE2;
        ret.nextSEId03 = (int)data.NextSE3;
        ret.nextSEId04 = (int)data.NextSE4;
        ret.nextSEId05 = (int)data.NextSE5;
        return ret;
    }
    /// <summary>
    /// Resolves a skill id into a cSkillInfo. It copies the skill row, then expands up to three
    /// status-effect ids and three charging ids into dictionaries keyed by their own ids. Car,
    /// shooter, driver-gun and gun conversions all call this for each non-zero skill id.
    /// </summary>
    public static cSkillInfo TocSkillInfo(uint id)
    {
        MasterData.MasterSkill skillInfo = CSVManager.Instance.skillTable.GetInfo(id);

        if (skillInfo == null)
        {
            MafiaDebug.Debug.LogError("Error! BattleDataConvertor - Invalid SkillID!!");
        }
        cSkillInfo ret = new cSkillInfo();
        ret.skillId = skillInfo.ID;
        ret.skillTypeID = skillInfo.SkillTypeID;
        ret.skillGroupID = skillInfo.SkillGroupID;
        ret.skillType = (SKILL_ACTION_TYPE)skillInfo.SkillType;
        ret.skillCoolType = (SKILL_COOL_TYPE)skillInfo.CoolType;
        ret.maxChargeCount = skillInfo.StackMax;
        // Clamps the stack count to at least 1. For example, StackMax 0 gives maxChargeCount 1,
        // while 3 stays 3.
        ret.maxChargeCount = ret.maxChargeCount < 1 ? 1 : ret.maxChargeCount;
        ret.coolTime = skillInfo.CoolTime;
        ret.skillEffect = skillInfo.SkillEffect;
        ret.BTNPosition = skillInfo.BTNPosition;
        ret.Skill_AssetBundleName = skillInfo.Skill_AssetBundleName;
        ret.SkillBTName = skillInfo.SkillBTName;
        ret.skillBtnPrefab = skillInfo.SkillBtnPrefab;
        ret.tier = skillInfo.Tier;
        ret.skillIcon = skillInfo.Icon;
        ret.conditionToUse = (SKILL_USE_CONDITION)skillInfo.ConditionToUse;
        ret.behaviourName = skillInfo.BehaviourName;
        ret.DamageEffectID_1 = skillInfo.DamageEffectID_1;
        ret.DamageEffectID_2 = skillInfo.DamageEffectID_2;
        ret.StatusEffectID_1 = skillInfo.StatusEffectID_1;
        ret.StatusEffectID_2 = skillInfo.StatusEffectID_2;
        ret.StatusEffectID_3 = skillInfo.StatusEffectID_3;
        ret.SpawnEffectID_1 = skillInfo.SpawnEffectID_1;
        ret.SpawnEffectID_2 = skillInfo.SpawnEffectID_2;
        ret.SpawnEffectID_3 = skillInfo.SpawnEffectID_3;
        ret.SkillChargingID_1 = skillInfo.SkillChargingID_1;
        ret.SkillChargingID_2 = skillInfo.SkillChargingID_2;
        ret.SkillChargingID_3 = skillInfo.SkillChargingID_3;
        // The dictionary is created even when all three ids are zero, so consumers always receive
        // a non-null, possibly empty, collection.
        ret.statusEffectInfos = new Dictionary<uint, cSatausEffectInfo>();
        // An id of zero or less means the slot is unused. Only positive ids are looked up and
        // converted.
        if (skillInfo.StatusEffectID_1 > 0)
        {
            MasterData.MasterSkillStatusEffect se = CSVManager.Instance.skill_Status_EffectTable.GetInfo(skillInfo.StatusEffectID_1);
            if (se == null)
            {
                UnityEngine.Debug.LogError(string.Format("Skill status Effect is NULL!! : {0}", skillInfo.StatusEffectID_1));
            }
            cSatausEffectInfo s1 = TocSatausEffectInfo(se);
            // The key is the effect's own StatusEffectID. Dictionary.Add throws on a duplicate
            // key, so a skill whose slots name the same effect twice fails here.
            ret.statusEffectInfos.Add(s1.SEId, s1);
        }
        if (skillInfo.StatusEffectID_2 > 0)
        {
            MasterData.MasterSkillStatusEffect se = CSVManager.Instance.skill_Status_EffectTable.GetInfo(skillInfo.StatusEffectID_2);
            if (se == null)
            {
                UnityEngine.Debug.LogError(string.Format("Skill status Effect is NULL!! : {0}", skillInfo.StatusEffectID_2));
            }
            cSatausEffectInfo s2 = TocSatausEffectInfo(se);
            ret.statusEffectInfos.Add(s2.SEId, s2);
        }
        if (skillInfo.StatusEffectID_3 > 0)
        {
            MasterData.MasterSkillStatusEffect se = CSVManager.Instance.skill_Status_EffectTable.GetInfo(skillInfo.StatusEffectID_3);
            if (se == null)
            {
                UnityEngine.Debug.LogError(string.Format("Skill status Effect is NULL!! : {0}", skillInfo.StatusEffectID_3));
            }
            cSatausEffectInfo s3 = TocSatausEffectInfo(se);
            ret.statusEffectInfos.Add(s3.SEId, s3);
        }

        // Charging rows follow the same three-slot pattern as status effects: a positive id is
        // converted, and the result is keyed by skillChargingId.
        ret.skillChargingInfos = new Dictionary<uint, cSkillChargingInfo>();
        if (skillInfo.SkillChargingID_1 > 0)
        {
            // This row is fetched only to decide whether to log an error. The conversion itself is
            // done by the table's TocSkillChargingInfo using the id.
            MasterSkillCharging sc = CSVManager.Instance.skill_ChargingTable.GetInfo(skillInfo.SkillChargingID_1);
            if (sc == null)
            {
                UnityEngine.Debug.LogError(string.Format("Skill Charging is NULL!! : {0}", skillInfo.SkillChargingID_1));
            }
            // The charging table builds the cSkillChargingInfo from the id directly, so this class
            // does not copy any charging fields itself.
            var c1 = CSVManager.Instance.skill_ChargingTable.TocSkillChargingInfo(skillInfo.SkillChargingID_1);
            ret.skillChargingInfos.Add(c1.skillChargingId, c1);
        }
        if (skillInfo.SkillChargingID_2 > 0)
        {
            MasterSkillCharging sc = CSVManager.Instance.skill_ChargingTable.GetInfo(skillInfo.SkillChargingID_2);
            if (sc == null)
            {
                UnityEngine.Debug.LogError(string.Format("Skill Charging is NULL!! : {0}", skillInfo.SkillChargingID_2));
            }
            var c2 = CSVManager.Instance.skill_ChargingTable.TocSkillChargingInfo(skillInfo.SkillChargingID_2);
            ret.skillChargingInfos.Add(c2.skillChargingId, c2);
        }
        if (skillInfo.SkillChargingID_3 > 0)
        {
            MasterSkillCharging sc = CSVManager.Instance.skill_ChargingTable.GetInfo(skillInfo.SkillChargingID_3);
            if (sc == null)
            {
                UnityEngine.Debug.LogError(string.Format("Skill Charging is NULL!! : {0}", skillInfo.SkillChargingID_3));
            }
            var c3 = CSVManager.Instance.skill_ChargingTable.TocSkillChargingInfo(skillInfo.SkillChargingID_3);
            ret.skillChargingInfos.Add(c3.skillChargingId, c3);
        }

        return ret;
    }

    /// <summary>
    /// Player 정보를 Battle 시스템에서 사용 중인 데이터로 변환 하는 함수
    /// </summary>
    /// <param name="userData"></param>
    /// <returns></returns>
    public static cPlayerInfo TocPlayerInfo(UserData userData)
    {
        // Assembles the full battle description of one player. Player data, one shooter, the
        // selected driver, the driver's optional gun and the car are each built by the matching
        // Toc method. All unit ids stay at 10000 until the mapping methods run.
        cPlayerInfo ret = new cPlayerInfo();

        ret.playerData = TocPlayerData(userData);

        ret.shooters = TocShooterInfos(userData);

        //level.2 driver를 추가함
        ret.driver = TocDriverInfo(userData.selectedDriver);

        // The driver's gun is appended to gunInfos, which the driver conversion must already have
        // created. It is always tagged as Slot1, and a null driver gun leaves that list as it was.
        if (null != userData.selectedDriverGun)
        {
            ret.driver.shooterBaseInfo.gunInfos.Add(TocGunInfo(userData.selectedDriverGun, GunSlot.Slot1));
        }

        // The car is built last. It does not depend on the shooter or driver objects, only on
        // userData.selectedCar.
        ret.carInfo = TocCarInfo(userData);

        return ret;
    }
    /// <summary>
    /// Battle 시스템에서 사용 중인 PlayerData로 변화 해주는 함수
    /// </summary>
    /// <param name="userData"></param>
    /// <returns></returns>
    public static cPlayerData TocPlayerData(UserData userData)
    {
        // Copies the account id, local flag and team, attaches the item list and picks a display
        // name.
        cPlayerData ret = new cPlayerData();

        // account_idx is narrowed to int. This player_id is overwritten later by
        // MappingcPlayerInfo with the server's id.
        ret.player_id = (int)userData.account_idx;
        ret.localUser = userData.localUser;
        ret.team = userData.team;

        // Player-level items come from TocBattleItemInfos, which currently returns a new empty
        // list.
        ret.itemInfos = TocBattleItemInfos(userData);

        // Only an exactly empty nickname falls back to the selected shooter's master name. A null
        // nickname is not equal to string.Empty, so it is copied as null.
        if (userData.user_nickname == string.Empty)
            ret.playerName = userData.selectedShooter.Master.Name;
        else
            ret.playerName = userData.user_nickname;

        return ret;
    }
    /// <summary>
    /// Battle 시스템에서 사용 중인 UnitBaseInfo로 변화 해주는 함수
    /// </summary>
    /// <param name="baseInfo"></param>
    /// <param name="userData"></param>
    /// <returns></returns>
    public static void TocUnitBaseInfo(cUnitBaseInfo baseInfo, UserData userData)
    {
        // Every unit passed in gets the same fixed id 10000. The real shooter, driver and car ids
        // are written later by MappingcPlayerInfo and MappingPlayer.
        baseInfo.nUnitId = 10000;
    }
    /// <summary>
    /// Battle 시스템에서 사용 중인 ItemInfo로 변화 해주는 함수
    /// </summary>
    /// <param name="userData"></param>
    /// <returns></returns>
    /// 
    public static List<cBattleItemInfo> TocBattleItemInfos(UserData userData)
    {
        // A fresh list is returned on each call, so the player and the shooter never share one
        // item list instance.
        List<cBattleItemInfo> item = new List<cBattleItemInfo>();
        return item;
    }
    /// <summary>
    /// Battle 시스템에서 사용 중인 CarInfo로 변화 해주는 함수
    /// </summary>
    /// <param name="userData"></param>
    /// <returns></returns>
    public static cCarInfo TocCarInfo(UserData userData)
    {
        // Builds the car from the selected car and its master row. It copies sound and malfunction
        // settings, one skin, HP and mobility totals, wait-time and distance values, and up to
        // three skills.
        cCarInfo ret = new cCarInfo();

        ret.SoundIdx = userData.selectedCar.MasterCar.SoundIdx;
        ret.MalfunctionPoint1 = userData.selectedCar.MasterCar.MalfunctionPoint1;
        ret.MalfunctionPoint2 = userData.selectedCar.MasterCar.MalfunctionPoint2;

        var skinInfo = new cCarSkinInfo();
        skinInfo.assetBundleName = userData.selectedCar.AssetBundleName;
        skinInfo.prefabName = userData.selectedCar.Prefab;

        // Exactly one skin entry is added. The skinInfo list and stat object are expected to
        // already exist on a new cCarInfo.
        ret.skinInfo.Add(skinInfo);

        // HP and mobility use GetTotalStat, the selected car's total for that stat. The wait times
        // and distance are read raw from the master car row.
        ret.maxHP = userData.selectedCar.GetTotalStat(CarStatType.HP);
        ret.stat.mobility = userData.selectedCar.GetTotalStat(CarStatType.Mobility);

        ret.stat.WaitTimeMin = userData.selectedCar.MasterCar.WaitTimeMin;
        ret.stat.WaitTimeMax = userData.selectedCar.MasterCar.WaitTimeMax;
        ret.stat.Distance = userData.selectedCar.MasterCar.Distance;

        ret.skills = new Dictionary<int, cSkillInfo>();

        //Car skills
        MasterCarInfo carInfoFromCarID = MasterTable.Instance.GetMasterCarInfo(userData.selectedCar.car_master_id, userData.selectedCar.car_level);
        // The car's skill ids come from the master row for this car id and level, so a level
        // change can change the skills. A missing row or a zero id skips the slot, and two equal
        // non-zero ids would make Add throw.
        if (carInfoFromCarID != null && carInfoFromCarID.SkillID1 != 0)
            ret.skills.Add((int)carInfoFromCarID.SkillID1, TocSkillInfo(carInfoFromCarID.SkillID1));
        if (carInfoFromCarID != null && carInfoFromCarID.SkillID2 != 0)
            ret.skills.Add((int)carInfoFromCarID.SkillID2, TocSkillInfo(carInfoFromCarID.SkillID2));
        if (carInfoFromCarID != null && carInfoFromCarID.SkillID3 != 0)
            ret.skills.Add((int)carInfoFromCarID.SkillID3, TocSkillInfo(carInfoFromCarID.SkillID3));

        // The car is given the shared fixed id here, which MappingcPlayerInfo later replaces with
        // car_id.
        TocUnitBaseInfo(ret, userData);

        return ret;
    }
    /// <summary>
    /// Battle 시스템에서 사용 중인 ShooterInfos로 변화 해주는 함수
    /// </summary>
    /// <param name="userData"></param>
    /// <returns></returns>
    public static List<cShooterInfo> TocShooterInfos(UserData userData)
    {
        MafiaDebug.Debug.Log("[MatchingServer]", "TocShooterInfos Start");

        // Always returns a list of exactly one shooter, built from the user's selected shooter.
        // MappingcPlayerInfo only writes an id to index 0.
        List<cShooterInfo> ret = new List<cShooterInfo>();
        cShooterInfo shooterInfo = new cShooterInfo();

        shooterInfo.shooterBaseInfo = TocShooterBaseInfo(userData);
        shooterInfo.itemInfos = TocBattleItemInfos(userData);
        ret.Add(shooterInfo);

        return ret;
    }

    /// <summary>
    /// Chooses AI tuning for a shooter from the local player's league and current streak. It reads
    /// LocalUserData, not the userData argument, so every converted shooter gets a profile based on
    /// the local player's standing. If no league entry or pool result is found, a fixed default
    /// profile is used.
    /// </summary>
    public static cShooterAIInfo TocShooterAIInfo(UserData userData)
    {
        MafiaDebug.Debug.Log("[MatchingServer]", "TocShooterAIInfo Start");

        uint LeageId = Singleton<LocalUserData>.Instance.league.league_master_id;
        // A tie counts as a win streak. For example, wins 4 and losses 0 give WinStreak true and
        // Streak 4, wins 0 and losses 0 give true and 0, and wins 1 and losses 3 give false and 3.
        bool WinStreak = ((Singleton<LocalUserData>.Instance.user_win_streak >= Singleton<LocalUserData>.Instance.user_lose_streak) ? true : false);
        uint Streak = ((Singleton<LocalUserData>.Instance.user_win_streak >= Singleton<LocalUserData>.Instance.user_lose_streak) ?
            Singleton<LocalUserData>.Instance.user_win_streak : Singleton<LocalUserData>.Instance.user_lose_streak);

        MafiaDebug.Debug.Log("[MatchingServer]", "TocShooterAIInfo leagueDummy");
        // The league, streak direction and streak length select a dummy entry, whose PoolID is
        // then used to pick a random AI profile from the AI table.
        MasterLeagueDummy leagueDummy = MasterTable.Instance.GetMasterLeagueDummy(LeageId, WinStreak, Streak);
        cShooterAIInfo AIInfo = null;

        if (leagueDummy != null)
        {
            MafiaDebug.Debug.Log("[MatchingServer]", "TocShooterAIInfo GetRandomAIInfo");
            AIInfo = CSVManager.Instance.aiTable.GetRandomAIInfo(leagueDummy.PoolID);
        }

        // Reached either when no league dummy matched or when the pool returned nothing. Both
        // cases get the same hard-coded SHOOTER_AI_NORMAL values, so the method never returns
        // null.
        if (AIInfo == null)
        {
            MafiaDebug.Debug.Log("[MatchingServer]", "TocShooterAIInfo ret is null");
            
            AIInfo = new cShooterAIInfo();
            AIInfo.BehaviourTreePrefab = "SHOOTER_AI_NORMAL";
            AIInfo.Sensitivity = 0.5f;
            AIInfo.CrouchFrequencyTime = 5f;
            AIInfo.StandFrequencyTime = 5f;
            AIInfo.Aggresiveness = 0.6f;
            AIInfo.Accuracy = 0.8f;

            AIInfo.CoreTargetRate = 1f;
            AIInfo.AimSpeed = 0.9f;
            AIInfo.Careful = 0.2f;
            AIInfo.FireTermSecMin = 0.0f;
            AIInfo.FireTermSecMax = 1.0f;
            AIInfo.FireSequentialMin = 0.0f;
            AIInfo.FireSequentialMax = 1.0f;
        }    

        return AIInfo;
    }
    /// <summary>
    /// Battle 시스템에서 사용 중인 ShooterBaseInfos로 변화 해주는 함수
    /// </summary>
    /// <param name="userData"></param>
    /// <returns></returns>
    public static cShooterBaseInfo TocShooterBaseInfo(UserData userData)
    {
        MafiaDebug.Debug.Log("[MatchingServer]", "TocShooterBaseInfo Start");

        // Fills the shooter's base info in a fixed order: identity and timing ratios from the
        // master row, then AI, skills, HP, guns and costumes, and finally the shared unit id.
        cShooterBaseInfo ret = new cShooterBaseInfo();

        ret.characterID = userData.selectedShooter.Master.CharacterID;
        ret.characterLevel = userData.selectedShooter.character_level;
        ret.name = userData.selectedShooter.Master.Name;
        ret.characterAssetBundleName = userData.selectedShooter.Master.AssetBundle;
        ret.characterPrefabName = userData.selectedShooter.Master.Prefab;

        ret.SitTimeRatio = userData.selectedShooter.Master.SitTimeRatio;
        ret.StandTimeRatio = userData.selectedShooter.Master.StandTimeRatio;
        ret.SwapTimeRatio = userData.selectedShooter.Master.SwapTimeRatio;
        ret.ReloadTimeRatio = userData.selectedShooter.Master.ReloadTimeRatio;
        ret.FirerateTimeRatio = userData.selectedShooter.Master.FirerateRatio;

        // Shooters get a league-based AI profile here. The DriverInfo overload below instead
        // starts from a default cShooterAIInfo.
        ret.AIInfo = TocShooterAIInfo(userData);

        ret.skills = new Dictionary<int, cSkillInfo>();

        // Skills are looked up by character master id and level, so the character's level decides
        // which of the up to five skill slots are filled.
        MasterCharacterInfo charInfo = MasterTable.Instance.GetMasterCharacterInfo(userData.selectedShooter.character_master_id,
            userData.selectedShooter.character_level);
        // Each slot is skipped when the row is missing or the id is zero. Keys are the skill ids
        // cast to int, and two equal ids would make Add throw.
        if (charInfo != null && charInfo.SkillID1 != 0)
            ret.skills.Add((int)charInfo.SkillID1, TocSkillInfo(charInfo.SkillID1));
        if (charInfo != null && charInfo.SkillID2 != 0)
            ret.skills.Add((int)charInfo.SkillID2, TocSkillInfo(charInfo.SkillID2));
        if (charInfo != null && charInfo.SkillID3 != 0)
            ret.skills.Add((int)charInfo.SkillID3, TocSkillInfo(charInfo.SkillID3));
        if (charInfo != null && charInfo.SkillID4 != 0)
            ret.skills.Add((int)charInfo.SkillID4, TocSkillInfo(charInfo.SkillID4));
        if (charInfo != null && charInfo.SkillID5 != 0)
            ret.skills.Add((int)charInfo.SkillID5, TocSkillInfo(charInfo.SkillID5));

        // HP comes from the selected shooter's stat totals, guns from the two equipped slots, and
        // costumes from the head and body costume ids.
        ret.hpInfo = TocAvataHPInfo(userData.selectedShooter);
        ret.gunInfos = TocGunInfos(userData);
        ret.costumeInfos = ToShootersAvataCostumeInfos(userData);

        // The shooter also starts with id 10000 until MappingcPlayerInfo assigns shooter_id to
        // shooters[0].
        TocUnitBaseInfo(ret, userData);


        return ret;
    }
    /// <summary>
    /// Battle 시스템에서 사용 중인 cShooterBaseInfo로 변화 해주는 함수
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    public static cShooterBaseInfo TocShooterBaseInfo(DriverInfo info)
    {
        // A minimal base info for a driver. It copies only identity, asset names and max HP, and
        // leaves guns, costumes and skills as empty collections that callers may fill.
        cShooterBaseInfo ret = new cShooterBaseInfo();

        ret.characterID = info.character_master_id;
        ret.characterLevel = info.character_level;
        ret.name = info.Master.Name;
        ret.characterAssetBundleName = info.Master.AssetBundle;
        ret.characterPrefabName = info.Master.Prefab;
        // A default AI object is created so that TocDriverInfo(DriverInfo) can overwrite selected
        // fields without a null check.
        ret.AIInfo = new cShooterAIInfo();
        ret.hpInfo = TocAvataHPInfo(info);
        ret.gunInfos = new List<cGunInfo>();
        ret.costumeInfos = new Dictionary<DefsCostume.COSTUME_AVATA_TYPE, cAvataCostumeInfo>();
        ret.skills = new Dictionary<int, cSkillInfo>();
        return ret;
    }
    /// <summary>
    /// Battle 시스템에서 사용 중인 cAvataHPInfo로 변화 해주는 함수
    /// </summary>
    /// <param name="userData"></param>
    /// <returns></returns>	
    public static cAvataHPInfo TocAvataHPInfo(WASObject_CharacterInfo userData)
    {
        // Reads four totals from the character: max HP, regen amount, regen max ratio and regen
        // start time.
        return new cAvataHPInfo
        {
            maxHP = userData.GetTotalStat(CharacterStatType.HP),
            recoverHP = userData.GetTotalStat(CharacterStatType.HP_REGEN),
            recoverRatio = userData.GetTotalStat(CharacterStatType.HP_REGEN_MAX_RATIO),
            recoverStartHP = userData.GetTotalStat(CharacterStatType.HP_REGEN_START_TIME)
        };
    }
    /// <summary>
    /// Battle 시스템에서 사용 중인 cAvataHPInfo로 변화 해주는 함수
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>	
    public static cAvataHPInfo TocAvataHPInfo(DriverInfo info)
    {
        // Drivers only carry max HP. All three regen fields are zero, so a driver built this way
        // does not regenerate.
        return new cAvataHPInfo
        {
            maxHP = info.GetTotalStat(CharacterStatType.HP),
            recoverHP = 0,
            recoverRatio = 0,
            recoverStartHP = 0
        };
    }

    /// <summary>
    /// Battle 시스템에서 사용 중인 cGunInfo로 변화 해주는 함수
    /// </summary>
    /// <param name="userData"></param>
    /// <returns></returns>	

    public static List<cGunInfo> TocGunInfos(UserData userData)
    {
        // Slot 1 and slot 2 are added in that order, and each is skipped when null. With only gun
        // 2 equipped, the list holds one entry that is still tagged Slot2.
        List<cGunInfo> ret = new List<cGunInfo>();

        if (null != userData.selectedShooterGun1)
        {
            ret.Add(TocGunInfo(userData.selectedShooterGun1, GunSlot.Slot1));
        }

        if (null != userData.selectedShooterGun2)
        {
            ret.Add(TocGunInfo(userData.selectedShooterGun2, GunSlot.Slot2));
        }

        return ret;
    }

    public static cGunInfo TocGunInfo(WAS_GunInfo gunInfo, GunSlot slot)
    {
        // Converts an equipped gun: prefab and id from its master row, stats from TocGunStat, an
        // optional skill, and the AI and swap behaviour names from the gun table.
        cGunInfo ret = new cGunInfo();
        ret.gunPrefab_assetBundleName = gunInfo.MasterGun.Prefab_AssetBundleName;
        ret.gunPrefab = gunInfo.MasterGun.Prefab;
        ret.ID = gunInfo.MasterGun.ID;
        ret.category = gunInfo.gun_category;
        ret.slot = slot;
        ret.stat = TocGunStat(gunInfo);
        ret.skills = new Dictionary<int, cSkillInfo>();
        // A gun has at most one skill. A zero SkillID leaves the dictionary empty.
        if (gunInfo.SkillID != 0)
        {
            ret.skills.Add((int)gunInfo.SkillID, TocSkillInfo(gunInfo.SkillID));
        }
        // The master gun is fetched again from gunTable by the id just copied, because the AI id
        // and swap behaviour-tree fields are read from that table row.
        MasterData.MasterGunInfo masterGun = CSVManager.Instance.gunTable.GetInfo(ret.ID);
        ret.gunAI = CSVManager.Instance.gunAITable.TocGunAIInfo(masterGun.FireAI_TGunAI_ID);

        ret.SwapBTName_AssetBundleName = masterGun.SwapBTName_AssetBundleName;
        ret.SwapBTName = masterGun.SwapBTName;

        return ret;
    }
    /// <summary>
    /// Battle 시스템에서 사용 중인 cGunStat로 변화 해주는 함수
    /// </summary>
    /// <param name="gunInfo"></param>
    /// <returns></returns>	
    public static cGunStat TocGunStat(WAS_GunInfo gunInfo)
    {
        // Combines two sources. Fields read through GetTotalStat use the gun's totals for that
        // stat, while the rest are copied from the master gun row unchanged.
        cGunStat ret = new cGunStat();

        ret.CriBulletOdds = gunInfo.GetTotalStat(GunStatType.CRITICAL_BULLET_ODDS);
        ret.accuracy = gunInfo.GetTotalStat(GunStatType.ACCURACY);
        ret.amplitudeX = gunInfo.MasterGun.AmplitudeX;
        ret.amplitudeZ = gunInfo.MasterGun.AmplitudeZ;
        ret.cameraFollowingRatio = gunInfo.MasterGun.CameraFollowingRatio;
        ret.carMultiplier = gunInfo.GetTotalStat(GunStatType.CAR_MULTIPLIER);
        ret.charMultiplier = gunInfo.GetTotalStat(GunStatType.CHARACTER_MULTIPLIER);
        ret.criMultiplier = gunInfo.GetTotalStat(GunStatType.CRITICAL_MULTIPLIER);
        ret.criOdds = gunInfo.GetTotalStat(GunStatType.CRITICAL_ODDS);
        ret.damage = gunInfo.GetTotalStat(GunStatType.DAMAGE);
        // Total damage is split evenly across the bullets of one shot. For example, 120 damage
        // with BulletAtOnce 8 gives damageOneBullet 15.
        ret.damageOneBullet = gunInfo.GetTotalStat(GunStatType.DAMAGE) / gunInfo.MasterGun.BulletAtOnce;
        ret.decrement = gunInfo.GetTotalStat(GunStatType.DECREMENT);
        ret.decrementPosition = gunInfo.MasterGun.DecrementPosition;
        ret.decrementRotation = gunInfo.MasterGun.DecrementRotation;
        ret.detriggerDecrementBonus = gunInfo.MasterGun.DetriggerDecrementBonus;
        ret.engineMultiplier = gunInfo.GetTotalStat(GunStatType.ENGINE_MULTIPLIER);
        ret.fireRate = gunInfo.GetTotalStat(GunStatType.FIRERATE);
        ret.headMultiplier = gunInfo.GetTotalStat(GunStatType.HEAD_SHOT_MULTIPLIER);
        ret.maxIncrement = gunInfo.MasterGun.MaxIncrement;
        ret.maxRecoilRadius = gunInfo.GetTotalStat(GunStatType.MAX_RECOIL_RADIUS);
        ret.maxSpreadRadius = gunInfo.GetTotalStat(GunStatType.MAX_SPREAD_RADIUS);
        ret.minIncrement = gunInfo.MasterGun.MinIncrement;
        ret.movementX = gunInfo.MasterGun.MovementX;
        ret.movementY = gunInfo.MasterGun.MovementY;
        ret.movementZ = gunInfo.MasterGun.MovementZ;
        ret.piercing = gunInfo.GetTotalStat(GunStatType.PIERCING);
        ret.recoilAngle = gunInfo.MasterGun.RecoilAngle;
        ret.recoilSpeed = gunInfo.MasterGun.RecoilSpeed;
        ret.recoilWeight = gunInfo.MasterGun.RecoilWeight;
        ret.reloadRatio = gunInfo.GetTotalStat(GunStatType.RELOAD_RATIO);
        ret.rotationX = gunInfo.MasterGun.RotationX;
        ret.rotationZ = gunInfo.MasterGun.RotationZ;
        ret.sitTime = gunInfo.GetTotalStat(GunStatType.SIT_TIME);
        ret.standTime = gunInfo.GetTotalStat(GunStatType.STAND_TIME);
        ret.AvailableShotTime = gunInfo.MasterGun.AvailableShotTime;
        ret.AvailableSkillTime = gunInfo.MasterGun.AvailableSkillTime;
        ret.swapInTime = gunInfo.GetTotalStat(GunStatType.SWAP_IN_TIME);
        ret.swapOutTime = gunInfo.GetTotalStat(GunStatType.SWAP_OUT_TIME);
        ret.AnimationID = (int)gunInfo.MasterGun.AnimationID;
        // Counts and frame numbers are cast to int. The magazine size comes from the total stat,
        // not from the master row.
        ret.bulletCountAtOnce = (int)gunInfo.MasterGun.BulletAtOnce;
        ret.magazineSize = (int)gunInfo.GetTotalStat(GunStatType.MAGAZINE_SIZE);
        ret.reloadFrame = (int)gunInfo.MasterGun.ReloadFrame;
        ret.usageBulletCountAtOnce = (int)gunInfo.MasterGun.UsageBulletCountAtOnce;
        ret.gunCategory = gunInfo.GunCategory;
        // Damage type, elemental type and power-bullet type are always Normal here, whatever the
        // gun row contains.
        ret.gunDamageType = GunDamageType.Normal;
        ret.gunElemental = GunElementalType.Normal;
        // DualGun 0 selects SingleFire, and any other value selects DualFire.
        ret.gunHandType = gunInfo.MasterGun.DualGun == 0 ? GunHandFireType.SingleFire : GunHandFireType.DualFire;
        ret.gunPowerbullet = GunPowerBulletType.Normal;
        ret.zoomRatio = gunInfo.MasterGun.ZoomRatio;
        ret.zoomTime = gunInfo.GetTotalStat(GunStatType.ZOOM_TIME);
        ret.burstsCount = (int)gunInfo.MasterGun.BurstsCount;
        ret.reloadType = gunInfo.MasterGun.GunReloadType;

        ret.gunActionPrefab_assetBundleName = gunInfo.MasterGun.FireActionPrefab_AssetBundleName;
        ret.gunActionPrefab = gunInfo.MasterGun.FireActionPrefab;
        ret.scopePrefab = gunInfo.MasterGun.ScopePrefab;
        ret.crosshair_AssetBundleName = gunInfo.MasterGun.Crosshair_AssetBundleName;
        ret.crosshairPrefab = gunInfo.MasterGun.CrosshairPrefab;
        ret.chargingDuration = gunInfo.MasterGun.ChargingDuration;
        // The cooldown-reduction value is assigned only when the factor is non-zero. Otherwise
        // reduceCoolMagicNum keeps whatever value cGunStat starts with.
        if (gunInfo.MasterGun.SkillChargingFactor != 0.0f)
        {
            ret.reduceCoolMagicNum = gunInfo.MasterGun.SkillChargingFactor;
        }
        
        return ret;
    }
    /// <summary>
    /// Battle 시스템에서 사용 중인 cShootersAvataCostumeInfo로 변화 해주는 함수
    /// </summary>
    /// <param name="userData"></param>
    /// <returns></returns>	

    public static Dictionary<DefsCostume.COSTUME_AVATA_TYPE, cAvataCostumeInfo> ToShootersAvataCostumeInfos(UserData userData)
    {
        // Always produces exactly two entries, Head and Body. Each is resolved from the selected
        // shooter's costume master id through the user's costume list.
        return new Dictionary<DefsCostume.COSTUME_AVATA_TYPE, cAvataCostumeInfo>()
        {
            {DefsCostume.COSTUME_AVATA_TYPE.Head, TocAvataCostumeInfo(DefsCostume.COSTUME_AVATA_TYPE.Head,userData.GetCostumeInfoByCostumeID(userData.selectedShooter.head_costume_master_id).Master) },
            {DefsCostume.COSTUME_AVATA_TYPE.Body, TocAvataCostumeInfo(DefsCostume.COSTUME_AVATA_TYPE.Body,userData.GetCostumeInfoByCostumeID(userData.selectedShooter.body_costume_master_id).Master) }
        };
    }
    public static cAvataCostumeInfo TocAvataCostumeInfo(DefsCostume.COSTUME_AVATA_TYPE type, MasterCharacterCostumeInfo costume)
    {
        // The slot type comes from the caller. Only the asset bundle and prefab names are taken
        // from the costume row.
        return new cAvataCostumeInfo
        {
            costumeType = type,
            assetBundleName = costume.AssetBundle,
            prefabName = costume.Prefab
        };
    }

    /// <summary>
    /// Driver 인포 수치 컨버전
    /// </summary>
    /// <param name="driverCharacterId">드라이버 캐릭터 ID</param>
    /// <returns></returns>
    public static cDriverInfo TocDriverInfo(uint driverCharacterId)
    {
        // Builds the driver from a character id, delegating entirely to the character table.
        cDriverInfo ret = CSVManager.Instance.characterTable.TocDriverInfo(driverCharacterId);

        return ret;
    }

    public static cDriverInfo TocDriverInfo(MasterData.DriverInfo info)
    {
        // Builds a driver from a DriverInfo. It starts with the minimal shooter base info, then
        // copies the firing and aiming fields from the character's AI row when one exists, and
        // finally adds the driver cooldown and shoot duration.
        cDriverInfo ret = new cDriverInfo();

        ret.shooterBaseInfo = TocShooterBaseInfo(info);

        // Only these seven AI fields are overwritten. If no AI row exists, all AI values keep the
        // cShooterAIInfo defaults.
        var aiInfo = CSVManager.Instance.aiTable.GetInfo(info.Master.AIID);
        if (null != aiInfo)
        {
            ret.shooterBaseInfo.AIInfo.FireTermSecMin = aiInfo.FireTermSecMin;
            ret.shooterBaseInfo.AIInfo.FireTermSecMax = aiInfo.FireTermSecMax;
            ret.shooterBaseInfo.AIInfo.FireSequentialMin = aiInfo.FireSequentialMin;
            ret.shooterBaseInfo.AIInfo.FireSequentialMax = aiInfo.FireSequentialMax;
            ret.shooterBaseInfo.AIInfo.Accuracy = aiInfo.Accuracy;
            ret.shooterBaseInfo.AIInfo.AimSpeed = aiInfo.AimSpeed;
            ret.shooterBaseInfo.AIInfo.CoreTargetRate = aiInfo.CoreTargetRate;
        }

        // These two timing values come from the character master row, not from the AI row.
        ret.driverSkillCoolTime = info.Master.DriverCooltime;
        ret.driverShootDuration = info.Master.DriverShootDuration;

        return ret;
    }

    public static uint GetItemLevel(ConsumableItemType_new itemType, UserData userData)
    {
        uint ret = 0;

        return ret;
    }

    public static int GetItemDamege(cBattleItemInfo itemInfo, bool damageToCar)
    {
        int ret = 0;
        switch (itemInfo.itemType)
        {
            case ConsumableItemType_new.Grenade:
                break;
            case ConsumableItemType_new.Acid:
                break;
            case ConsumableItemType_new.FlashBang:
                ret = 0;
                break;
            case ConsumableItemType_new.Molotov:
                ret = 0;
                break;
            default:
                break;
        }

        return ret;
    }

    public static void TocPlayerInfo(cDriverInfo driverInfo, int driverMasterId, WAS_GunInfo driverGuninfo)
    {
        // The level is read from the existing shooterBaseInfo before the next line replaces it, so
        // this lookup has to come first.
        var characterInfo = MasterTable.Instance.GetMasterCharacterInfo((uint)driverMasterId, driverInfo.shooterBaseInfo.characterLevel);

        // Replaces the driver's whole base info, dropping any skills, costumes or guns it held
        // before.
        driverInfo.shooterBaseInfo = new cShooterBaseInfo();

        driverInfo.shooterBaseInfo.characterID = characterInfo.CharacterID;
        driverInfo.shooterBaseInfo.characterLevel = characterInfo.Level;
        driverInfo.shooterBaseInfo.characterAssetBundleName = characterInfo.AssetBundle;
        driverInfo.shooterBaseInfo.characterPrefabName = characterInfo.Prefab;

        driverInfo.shooterBaseInfo.AIInfo = new cShooterAIInfo();

        driverInfo.shooterBaseInfo.hpInfo = new cAvataHPInfo();
        // The HP values are fixed: maxHP 100, recoverStartHP 1 and recoverRatio 1. Only recoverHP
        // comes from the character row, using its HPRegenMaxRatio.
        driverInfo.shooterBaseInfo.hpInfo.recoverHP = characterInfo.HPRegenMaxRatio;
        driverInfo.shooterBaseInfo.hpInfo.maxHP = 100;
        driverInfo.shooterBaseInfo.hpInfo.recoverStartHP = 1;
        driverInfo.shooterBaseInfo.hpInfo.recoverRatio = 1;

        // The gun object is added to the list first and filled afterwards in place, so the list
        // entry ends up fully populated.
        cGunInfo cguninfo = new cGunInfo();
        driverInfo.shooterBaseInfo.gunInfos = new List<cGunInfo>();
        driverInfo.shooterBaseInfo.gunInfos.Add(cguninfo);
        TocGunInfo(cguninfo, driverGuninfo);
    }

    public static void TocGunInfo(cGunInfo cgunInfo , WAS_GunInfo guninfo)
    {
        // Fills an existing cGunInfo instead of creating one. Unlike the other TocGunInfo, it
        // leaves ID, gunAI and the swap behaviour-tree fields untouched.
        var masterGunInfo = guninfo.MasterGun;

        cgunInfo.gunPrefab_assetBundleName = masterGunInfo.Prefab_AssetBundleName;
        cgunInfo.gunPrefab = masterGunInfo.Prefab;
        // The slot is always Slot1, because this overload only fills the driver's single gun.
        cgunInfo.slot = GunSlot.Slot1;
        cgunInfo.stat = TocGunStat(guninfo);
        cgunInfo.skills = new Dictionary<int, cSkillInfo>();
        if (guninfo.SkillID != 0)
        {
            cgunInfo.skills.Add((int)guninfo.SkillID, TocSkillInfo(guninfo.SkillID));
        }
        cgunInfo.category = guninfo.gun_category;
    }

    //BattlePlayer에 조립 해줌
    public static MafiaPacket.UnitIDInfo ToUnitIDInfo(MafiaPacket.SpawnedContextInfo spawncontextInfo)
    {
        // Copies the six id fields into a new UnitIDInfo built here, rather than returning the
        // spawn packet's own unit_id_info object.
        return new MafiaPacket.UnitIDInfo
        {
            player_id = spawncontextInfo.unit_id_info.player_id,
            shooter_id = spawncontextInfo.unit_id_info.shooter_id,
            driver_id = spawncontextInfo.unit_id_info.driver_id,
            car_id = spawncontextInfo.unit_id_info.car_id,
            team_id = spawncontextInfo.unit_id_info.team_id,
            nPositionRandomValue = spawncontextInfo.unit_id_info.nPositionRandomValue
        };
    }
    public static SpawnInfoId ToSpawnInfoId(MafiaPacket.SpawnedContextInfo spawncontextInfo)
    {
        // The spawn id is narrowed to int, while spawn_type is copied as is.
        SpawnInfoId spawnInfoId;
        spawnInfoId.spawn_type = spawncontextInfo.spawn_type;
        spawnInfoId.spawn_id = (int)spawncontextInfo.spawn_id;
        return spawnInfoId;
    }

    public static void MappingcPlayerInfo(ref cPlayerInfo playerInfo, MafiaPacket.UnitIDInfo idInfo)
    {
        // Writes the server ids onto the converted data: the player id, team number and position
        // random value first, then the team relation, then the shooter, driver and car unit ids.
        playerInfo.playerData.player_id = idInfo.player_id;
        playerInfo.playerData.teamNum = idInfo.team_id;
        playerInfo.playerData.playerPositionRandomValue = idInfo.nPositionRandomValue;
        // The team is seen from the local player's side: anyone sharing the local team_id is
        // FRIENDLY and everyone else ENEMY. localUserIds must already be set before any
        // mapping.
        playerInfo.playerData.team = Singleton<BattlePlayerInfoHolder>.Instance.localUserIds.team_id == idInfo.team_id ?
            MAFIA.BATTLE_TEAM.FRIENDLY : MAFIA.BATTLE_TEAM.ENEMY;

        // Only the first shooter receives an id, which matches TocShooterInfos always building
        // exactly one shooter.
        if (null != playerInfo.shooters && playerInfo.shooters.Count > 0)
        {
            playerInfo.shooters[0].shooterBaseInfo.nUnitId = idInfo.shooter_id;
        }

        if (null != playerInfo.driver && null != playerInfo.driver.shooterBaseInfo)
        {
            playerInfo.driver.shooterBaseInfo.nUnitId = idInfo.driver_id;
        }

        if (null != playerInfo.carInfo)
        {
            playerInfo.carInfo.nUnitId = idInfo.car_id;
        }
    }

    public static void MappingPlayer(ref Player player, MafiaPacket.UnitIDInfo idInfo)
    {
        // The cPlayerInfo is updated first, so InitLayer and RebindSkillId, which run afterwards,
        // see the new ids and team.
        BattleDataConvertor.MappingcPlayerInfo(ref player.playerInfo, idInfo);
        player.InitLayer();

        if (player != null)
        {
            player.skillManager.RebindSkillId();
        }

        // The live shooter, car and driver Unit objects also get the same ids on their
        // unitBaseInfo. A unit that is missing or not a Unit is skipped.
        Unit shooter = player.GetMainShooter() as Unit;
        if (shooter != null)
        {
            shooter.unitBaseInfo.nUnitId = idInfo.shooter_id;
        }

        Unit car = player.GetCar() as Unit;
        if (car != null)
        {
            car.unitBaseInfo.nUnitId = idInfo.car_id;
        }

        Unit driver = player.GetMainDriver() as Unit;
        if (driver != null)
        {
            driver.unitBaseInfo.nUnitId = idInfo.driver_id;
        }

    }

}
