/*
 * Loads weapon definitions keyed by uint ID from a CSV file or the master gun_client array, and
 * converts each record into a cGunInfo for runtime use. CreateTable(true) parses the file through
 * _LoadInfo, and SetFromMasterTable replaces the contents when master data exists. Conversion
 * pulls related data from other tables held by the CSVManager singleton: the fire AI from
 * gunAITable and a skill from skillTable. Those tables must therefore be filled before TocGunInfo
 * is called. The static TocGunInfo can also convert a record that did not come from this table.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using MAFIA;
using Singleton;

public class GunTable : CSVTableBase<uint, MasterData.MasterGunInfo>
{
    const string fileName = "Gun";

    public GunTable()
    {
    }

    /// <summary>
    /// Returns an empty table when load is false; with true it parses the Gun CSV before returning.
    /// </summary>
    public static GunTable CreateTable(bool load)
    {
        GunTable table = new GunTable();
        if (load)
        {
            table.LoadTable(PathGetter.GetCsvFilePath(fileName));
        }

        return table;
    }

	protected override void _LoadInfo()
    {
        int index = 0;
        // Row 0 holds the headers. Each ReadNext takes the next column in order, so adding or
        // removing a column in the file means changing this sequence at the same place; otherwise
        // every later field shifts by one.
        for (int i = 1; i < tableHeight; i++)
        {
            // A new record is made for each row, so rows never share field values.
            MasterData.MasterGunInfo info = new MasterData.MasterGunInfo();

            index = 0;

            ReadNext(ref info.ID, index++, i);

            ReadNext(ref info.GunID, index++, i);

            ReadNext(ref info.Name, index++, i);

            ReadNext(ref info.LocalName, index++, i);

            ReadNext(ref info.Category, index++, i);

            ReadNext(ref info.DamageType, index++, i);

            ReadNext(ref info.Company_TGunCompany_ID, index++, i);

            ReadNext(ref info.Rarity_TGunRarity_ID, index++, i);

            ReadNext(ref info.UnlockLeague, index++, i);

            ReadNext(ref info.Level, index++, i);

            ReadNext(ref info.Damage, index++, i);

            ReadNext(ref info.Firerate, index++, i);

            ReadNext(ref info.Decrement, index++, i);

            ReadNext(ref info.Piercing, index++, i);

            ReadNext(ref info.Accuracy, index++, i);

            ReadNext(ref info.Stability, index++, i);

            ReadNext(ref info.CriBulletOdds, index++, i);

            ReadNext(ref info.CriOdds, index++, i);

            ReadNext(ref info.CriMultiplier, index++, i);

            ReadNext(ref info.HeadMultiplier, index++, i);

            ReadNext(ref info.EngineMultiplier, index++, i);

            ReadNext(ref info.CharMultiplier, index++, i);

            ReadNext(ref info.CarMultiplier, index++, i);

            ReadNext(ref info.DriverMultiplier, index++, i);

            ReadNext(ref info.ReloadRatio, index++, i);

            ReadNext(ref info.MagazineSize, index++, i);

            ReadNext(ref info.SitTime, index++, i);

            ReadNext(ref info.StandTime, index++, i);

            ReadNext(ref info.AvailableShotTime, index++, i);

            ReadNext(ref info.AvailableSkillTime, index++, i);

            ReadNext(ref info.SwapInTime, index++, i);

            ReadNext(ref info.SwapOutTime, index++, i);

            ReadNext(ref info.MaxRecoilRadius, index++, i);

            ReadNext(ref info.MaxSpreadRadius, index++, i);

            ReadNext(ref info.Prefab_AssetBundleName, index++, i);

            ReadNext(ref info.Prefab, index++, i);

            ReadNext(ref info.Icon_AssetBundleName, index++, i);

            ReadNext(ref info.Icon, index++, i);

            ReadNext(ref info.ReloadType, index++, i);

            ReadNext(ref info.FireActionPrefab_AssetBundleName, index++, i);

            ReadNext(ref info.FireActionPrefab, index++, i);

            ReadNext(ref info.ScopePrefab, index++, i);

            ReadNext(ref info.ReloadFrame, index++, i);

            ReadNext(ref info.BurstsCount, index++, i);

            ReadNext(ref info.BulletAtOnce, index++, i);

            ReadNext(ref info.UsageBulletCountAtOnce, index++, i);

            ReadNext(ref info.RecoilSpeed, index++, i);

            ReadNext(ref info.MinIncrement, index++, i);

            ReadNext(ref info.MaxIncrement, index++, i);

            ReadNext(ref info.RecoilAngle, index++, i);

            ReadNext(ref info.DetriggerDecrementBonus, index++, i);

            ReadNext(ref info.CameraFollowingRatio, index++, i);

            ReadNext(ref info.RecoilWeight, index++, i);

            ReadNext(ref info.ZoomRatio, index++, i);

            ReadNext(ref info.ZoomTime, index++, i);

            ReadNext(ref info.DualGun, index++, i);

            ReadNext(ref info.AnimationID, index++, i);

            ReadNext(ref info.SkillID_TSkill_ID, index++, i);

            ReadNext(ref info.FireAI_TGunAI_ID, index++, i);

            ReadNext(ref info.SwapBTName_AssetBundleName, index++, i);

            ReadNext(ref info.SwapBTName, index++, i);

            ReadNext(ref info.ChargingDuration, index++, i);

            ReadNext(ref info.RotationX, index++, i);

            ReadNext(ref info.RotationZ, index++, i);

            ReadNext(ref info.MovementX, index++, i);

            ReadNext(ref info.MovementY, index++, i);

            ReadNext(ref info.MovementZ, index++, i);

            ReadNext(ref info.AmplitudeX, index++, i);

            ReadNext(ref info.AmplitudeZ, index++, i);

            ReadNext(ref info.DecrementRotation, index++, i);

            ReadNext(ref info.DecrementPosition, index++, i);

            ReadNext(ref info.Gun_Desc, index++, i);

            ReadNext(ref info.Crosshair_AssetBundleName, index++, i);

            ReadNext(ref info.CrosshairPrefab, index++, i);

            // Add throws if two rows share an ID.
            tableData.Add(info.ID, info);
        }
    }
    /// <summary>
    /// When the master array is null, the current contents stay as they were, whether loaded from
    /// CSV or empty.
    /// </summary>
    public override void SetFromMasterTable()
    {
        if (null == MasterTable.Instance.master_gun_client)
        {
            return;
        }

        tableData.Clear();

        // The table is replaced by a new dictionary built from the master array, and ToDictionary
        // throws on duplicate IDs.
        tableData = MasterTable.Instance.master_gun_client.ToDictionary(v => v.ID, v => v);
    }

    /// <summary>
    /// DB/csv 테이블로부터 총기 정보를 얻어오는 함수
    /// </summary>
    public cGunInfo TocGunInfo(uint id)
    {
        // A missing ID 0 returns null quietly. Other missing IDs log an error and also return
        // null, so callers must handle null.
        if (!tableData.ContainsKey(id))
        {
            if (id > 0)
            { 
                Debug.LogError(string.Format("Cant find GunTableID!! : ID:{0}", id));
            }

            return null;
        }

        return TocGunInfo(tableData[id]);
    }

    /// <summary>
    /// Creates a new cGunInfo and a new cGunStat from the record on every call, so callers receive
    /// new objects. Several numeric columns are cast to int or float on the way.
    /// </summary>
    public static cGunInfo TocGunInfo(MasterData.MasterGunInfo info)
    {
        cGunInfo gunInfo = new cGunInfo();

        gunInfo.gunPrefab_assetBundleName = info.Prefab_AssetBundleName;
        gunInfo.gunPrefab = info.Prefab;
        gunInfo.ID = info.ID;
        gunInfo.category = info.Category;
        gunInfo.Icon = info.Icon;
        gunInfo.Level = info.Level;
        gunInfo.Company_TGunCompany_ID = info.Company_TGunCompany_ID;
        gunInfo.Rarity_TGunRarity_ID = info.Rarity_TGunRarity_ID;
        gunInfo.UnlockLeague = info.UnlockLeague;

        // Looks up the gun's fire AI by FireAI_TGunAI_ID; an ID of 0 or an unknown ID leaves gunAI
        // null.
        gunInfo.gunAI = Singleton<CSVManager>.Instance.gunAITable.TocGunAIInfo(info.FireAI_TGunAI_ID);

        gunInfo.SwapBTName_AssetBundleName = info.SwapBTName_AssetBundleName;
        gunInfo.SwapBTName = info.SwapBTName;

        gunInfo.stat = new cGunStat();

        // infiniteMagazine starts at 0 here regardless of the record.
        gunInfo.stat.infiniteMagazine = 0;
        gunInfo.stat.piercing = info.Piercing;
        gunInfo.stat.criOdds = info.CriOdds;
        gunInfo.stat.criMultiplier = info.CriMultiplier;
        gunInfo.stat.headMultiplier = info.HeadMultiplier;
        gunInfo.stat.engineMultiplier = info.EngineMultiplier;
        gunInfo.stat.charMultiplier = info.CharMultiplier;
        gunInfo.stat.carMultiplier = info.CarMultiplier;
        gunInfo.stat.reloadFrame = (int)info.ReloadFrame;
        gunInfo.stat.accuracy = info.Accuracy;
        gunInfo.stat.CriBulletOdds = info.CriBulletOdds;
        gunInfo.stat.cameraFollowingRatio = info.CameraFollowingRatio;

        gunInfo.stat.damage = info.Damage;
        gunInfo.stat.decrement = info.Decrement;
        // These columns are cast explicitly to float to match the stat fields.
        gunInfo.stat.detriggerDecrementBonus = (float)info.DetriggerDecrementBonus;
        gunInfo.stat.fireRate = info.Firerate;
        gunInfo.stat.AvailableShotTime = info.AvailableShotTime;
        gunInfo.stat.AvailableSkillTime = info.AvailableSkillTime;
        gunInfo.stat.swapInTime = info.SwapInTime;
        gunInfo.stat.swapOutTime = info.SwapOutTime;
        gunInfo.stat.maxIncrement = info.MaxIncrement;
        gunInfo.stat.maxRecoilRadius = info.MaxRecoilRadius;
        gunInfo.stat.maxSpreadRadius = info.MaxSpreadRadius;
        gunInfo.stat.minIncrement = info.MinIncrement;
        gunInfo.stat.recoilAngle = (float)info.RecoilAngle;
        gunInfo.stat.recoilSpeed = (float)info.RecoilSpeed;
        gunInfo.stat.recoilWeight = info.RecoilWeight;
        gunInfo.stat.reloadRatio = info.ReloadRatio;
        gunInfo.stat.sitTime = info.SitTime;
        gunInfo.stat.standTime = info.StandTime;
        gunInfo.stat.bulletCountAtOnce = (int)info.BulletAtOnce;
        gunInfo.stat.usageBulletCountAtOnce = (int)info.UsageBulletCountAtOnce;
        gunInfo.stat.magazineSize = (int)info.MagazineSize;
        gunInfo.stat.AnimationID = (int)info.AnimationID;

        // Damage is split across the bullets fired at once. For example, damage 120 with 6 bullets
        // gives 20 per bullet. A count of 0 is treated as 1, giving 120 and avoiding division by
        // zero.
        int bulletAtOnce = gunInfo.stat.bulletCountAtOnce;
        gunInfo.stat.damageOneBullet = (float)gunInfo.stat.damage / (bulletAtOnce == 0 ? 1 : bulletAtOnce);


        // Enum.Parse throws when Category matches no GunCategory value, so the column must hold a
        // valid name.
        gunInfo.stat.gunCategory = (GunCategory)System.Enum.Parse(typeof(GunCategory), info.Category);
        // DualGun 0 gives single-hand fire; any other value gives dual fire.
        gunInfo.stat.gunHandType = info.DualGun == 0 ? GunHandFireType.SingleFire : GunHandFireType.DualFire;

		// 갓건과 차별성을 주기위해 임시로 하드코딩
		gunInfo.stat.gunCategory = GunCategory.Pistol;

        // Elemental, damage and power-bullet types are set to Normal regardless of the record.
        gunInfo.stat.gunElemental = GunElementalType.Normal;
        gunInfo.stat.gunDamageType = GunDamageType.Normal;
        gunInfo.stat.gunPowerbullet = GunPowerBulletType.Normal;


		// Zoom, burst, reload and action and scope prefab settings are copied field by field;
		// BurstsCount is narrowed to int.
		gunInfo.stat.zoomRatio = info.ZoomRatio;
		gunInfo.stat.zoomTime = info.ZoomTime;

		gunInfo.stat.burstsCount = (int)info.BurstsCount;

		gunInfo.stat.reloadType = info.GunReloadType;


        gunInfo.stat.gunActionPrefab_assetBundleName = info.FireActionPrefab_AssetBundleName;
        gunInfo.stat.gunActionPrefab = info.FireActionPrefab;
		gunInfo.stat.scopePrefab = info.ScopePrefab;

        // The skills map is always created, so callers get an empty dictionary rather than null
        // when the gun has no skill.
        gunInfo.skills = new Dictionary<int, cSkillInfo>();

        // Only the one skill named by SkillID_TSkill_ID is added, keyed by its skillId cast to
        // int. A null result from the skill table leaves the map empty.
        cSkillInfo skill = Singleton<CSVManager>.Instance.skillTable.TocSkillInfo(info.SkillID_TSkill_ID);
        if (skill != null)
        {
            gunInfo.skills.Add((int)skill.skillId, skill);
        }

		gunInfo.stat.chargingDuration =info.ChargingDuration;

		gunInfo.stat.rotationX = info.RotationX;
		gunInfo.stat.rotationZ = info.RotationZ;

		gunInfo.stat.movementX = info.MovementX;
		gunInfo.stat.movementY = info.MovementY;
		gunInfo.stat.movementZ = info.MovementZ;


		gunInfo.stat.amplitudeX = info.AmplitudeX;
		gunInfo.stat.amplitudeZ = info.AmplitudeZ;

		gunInfo.stat.decrementRotation = info.DecrementRotation;
		gunInfo.stat.decrementPosition = info.DecrementPosition;

        gunInfo.stat.crosshair_AssetBundleName = info.Crosshair_AssetBundleName;
        gunInfo.stat.crosshairPrefab = info.CrosshairPrefab;
        return gunInfo;
    }
}
