/*
 * Holds player character rows keyed by ID and turns them into the shooter, driver and base
 * character records used at runtime. Rows arrive either from the Character CSV, where _LoadInfo
 * reads each line in a fixed column order, or from the master protobuf container through
 * SetFromMasterTable, which replaces the dictionary outright. The per-ID Toc methods look up a row
 * and pass it to the static converters. TocShooterBaseInfo gathers AI, gun, costume and skill
 * records from other tables on CSVManager.Instance, and lookups that find nothing are skipped or
 * replaced by placeholders.
 */
using System;
using MasterData;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

//캐릭터 정보를 가지고 있는 테이블
public class CharacterTable : CSVTableBase<uint, MasterData.MasterCharacterInfo>
{
    private const string fileName = "Character";

    public CharacterTable() { }

    /// <summary>
    /// With load false no file is read and the dictionary stays empty; SetFromMasterTable is the
    /// shown way to fill it.
    /// </summary>
    public static CharacterTable CreateTable(bool load)
    {
        CharacterTable table = new CharacterTable();
        if (load == true)
            table.LoadTable(MAFIA.PathGetter.GetCsvFilePath(fileName));
        return table;
    }

    /// <summary>
    /// Row 0 is skipped and every later row becomes one record. The 32 columns are read strictly in
    /// the order below, so inserting or moving a CSV column means moving the matching ReadNext
    /// line.
    /// </summary>
    protected override void _LoadInfo()
    {
        int index = 0;
        for (int row = 1; row < tableHeight; ++row)
        {
            var newForm = new MasterData.MasterCharacterInfo();
            index = 0;
            // index is post-incremented on each call, so ID comes from column 0, CharacterID from
            // column 1, and so on up to DriverShootDuration at column 31.
            ReadNext(ref newForm.ID, index++, row);
            ReadNext(ref newForm.CharacterID, index++, row);
            ReadNext(ref newForm.Name, index++, row);
            ReadNext(ref newForm.Description, index++, row);
            ReadNext(ref newForm.AssetBundle, index++, row);
            ReadNext(ref newForm.Prefab, index++, row);
            ReadNext(ref newForm.Type, index++, row);
            ReadNext(ref newForm.AIID, index++, row);

            ReadNext(ref newForm.Level, index++, row);
            ReadNext(ref newForm.LevelUpGold, index++, row);
            ReadNext(ref newForm.HP, index++, row);
            ReadNext(ref newForm.HPRegen, index++, row);
            ReadNext(ref newForm.Armor, index++, row);
            ReadNext(ref newForm.HPRegenMaxRatio, index++, row);
            ReadNext(ref newForm.HPRegenStartTime, index++, row);
            ReadNext(ref newForm.SitTimeRatio, index++, row);
            ReadNext(ref newForm.StandTimeRatio, index++, row);
            ReadNext(ref newForm.SwapTimeRatio, index++, row);
            ReadNext(ref newForm.ReloadTimeRatio, index++, row);

            ReadNext(ref newForm.HeadCostumeID, index++, row);
            ReadNext(ref newForm.BodyCostumeID, index++, row);
            ReadNext(ref newForm.HPBar, index++, row);
            ReadNext(ref newForm.HPRegenBar, index++, row);

            ReadNext(ref newForm.GunID1, index++, row);
            ReadNext(ref newForm.GunID2, index++, row);
            ReadNext(ref newForm.SkillID1, index++, row);
            ReadNext(ref newForm.SkillID2, index++, row);
            ReadNext(ref newForm.SkillID3, index++, row);
            ReadNext(ref newForm.SkillID4, index++, row);
            ReadNext(ref newForm.SkillID5, index++, row);

            ReadNext(ref newForm.DriverCooltime, index++, row);
            ReadNext(ref newForm.DriverShootDuration, index++, row);

            // Dictionary.Add throws on a repeated ID, which stops the load partway through.
            tableData.Add(newForm.ID, newForm);
        }
    }

    //마스터 프로토 버퍼 테이블 컨테이너에서 테이블 전환
    public override void SetFromMasterTable()
    {
        if (MasterTable.Instance.master_character_client == null)
            return;

        tableData.Clear();

        // The cleared dictionary is replaced by a new one; a duplicate ID in the master list makes
        // ToDictionary throw and leaves the table empty.
        tableData = MasterTable.Instance.master_character_client.ToDictionary<MasterData.MasterCharacterInfo, uint, MasterData.MasterCharacterInfo>
             (
                 v => v.ID,
                 v => v
             );
    }

    public cDriverInfo TocDriverInfo(uint id)
    {
        if (tableData.ContainsKey(id) == false)
        {
            // An unknown ID of 0 returns null silently because 0 means no character; other unknown
            // IDs are logged.
            if (id > 0)
            {
                UnityEngine.Debug.LogError(string.Format("Cant find CharacterTableID!! : ID:{0}" , id));
            }

            return null;
        }

        // Dispatches to the static converter below. CharacterNPCTable hides these methods with
        // new, so the static type of the reference decides which gun table is used.
        return TocDriverInfo(tableData[id]);
    }

    public cShooterInfo TocShooterInfo(uint id)
    {
        if (tableData.ContainsKey(id) == false)
        {
            if (id > 0)
            {
                UnityEngine.Debug.LogError(string.Format("Cant find CharacterTableID!! : ID:{0}" , id));
            }
            return null;
        }

        return TocShooterInfo(tableData[id]);
    }

    public static cDriverInfo TocDriverInfo(MasterData.MasterCharacterInfo info)
    {
        cDriverInfo res = new cDriverInfo();
        {
            // Both timings are fixed at 10.0f for every character rather than read from the row.
            res.driverShootDuration = 10.0f;
            res.driverSkillCoolTime = 10.0f;
            res.shooterBaseInfo = TocShooterBaseInfo(info);
        }
        return res;
    }

    public static cShooterInfo TocShooterInfo(MasterData.MasterCharacterInfo info)
    {
        cShooterInfo res = new cShooterInfo();
        {
            res.itemInfos = new List<cBattleItemInfo>();
            res.shooterBaseInfo = TocShooterBaseInfo(info);
        }
        return res;
    }

    /// <summary>
    /// Builds a fresh cShooterBaseInfo. Plain fields are copied first, then AI, guns, costumes and
    /// skills are looked up by the row's IDs, and a missing result is skipped or replaced instead
    /// of failing the whole conversion.
    /// </summary>
    public static cShooterBaseInfo TocShooterBaseInfo(MasterData.MasterCharacterInfo info)
    {
        cShooterBaseInfo res = new cShooterBaseInfo();

        // 캐릭터 에셋먼트 정보
        res.characterID = info.CharacterID;
        res.characterLevel = info.Level;
        res.name = info.Name;
        res.characterAssetBundleName = info.AssetBundle;
        res.characterPrefabName = info.Prefab;

        // 캐릭터 속도 정보
        res.SitTimeRatio = info.SitTimeRatio;
        res.StandTimeRatio = info.StandTimeRatio;
        res.SwapTimeRatio = info.SwapTimeRatio;
        res.ReloadTimeRatio = info.ReloadTimeRatio;

        // 체력 정보
        res.hpInfo = new cAvataHPInfo();
        res.hpInfo.maxHP = info.HP;
        res.hpInfo.recoverHP = info.HPRegen;
        res.hpInfo.recoverRatio = info.HPRegenMaxRatio;
        res.hpInfo.recoverStartHP = info.HPRegenStartTime;

        // AI 정보
        cShooterAIInfo aiInfo = CSVManager.Instance.aiTable.TocShooterAIInfo(info.AIID);
        // If the AI table has no entry, AIInfo keeps the default that cShooterBaseInfo gives it.
        if (aiInfo != null)
            res.AIInfo = aiInfo;

        // 무기 정보
        res.gunInfos = new List<cGunInfo>();

        cGunInfo gun1 = CSVManager.Instance.gunTable.TocGunInfo(info.GunID1);
        cGunInfo gun2 = CSVManager.Instance.gunTable.TocGunInfo(info.GunID2);

        // The slot is written onto the object the gun table returned. Missing guns are left out,
        // so when only GunID2 is found the list holds one gun marked Slot2.
        if (gun1 != null)
        {
            gun1.slot = GunSlot.Slot1;
            res.gunInfos.Add(gun1);
        }

        if (gun2 != null)
        {
            gun2.slot = GunSlot.Slot2;
            res.gunInfos.Add(gun2);
        }

        // 의상 정보
        res.costumeInfos = new Dictionary<DefsCostume.COSTUME_AVATA_TYPE, cAvataCostumeInfo>();

        cAvataCostumeInfo head = CSVManager.Instance.costumeTable.TocAvataCostumeInfo(info.HeadCostumeID);
        cAvataCostumeInfo body = CSVManager.Instance.costumeTable.TocAvataCostumeInfo(info.BodyCostumeID);

        // 데이터가 반대로 들어오면 스왑
        if (head != null && head.costumeType == DefsCostume.COSTUME_AVATA_TYPE.Body)
        {
            // Example: the head lookup gives a Body costume and the body lookup a Head one, and
            // swapping puts each under its matching key. If body was null, head becomes null here
            // and gets the placeholder below.
            cAvataCostumeInfo swap = null;
            swap = body;
            body = head;
            head = swap;
        }

        // The placeholder guarantees a Head entry even without costume data, with empty asset
        // bundle and prefab names.
        if (head == null)
        {
            head = new cAvataCostumeInfo();
            head.costumeType = DefsCostume.COSTUME_AVATA_TYPE.Head;
            head.assetBundleName = string.Empty;
            head.prefabName = string.Empty;
        }
        res.costumeInfos.Add(head.costumeType , head);

        if (body == null)
        {
            body = new cAvataCostumeInfo();
            body.costumeType = DefsCostume.COSTUME_AVATA_TYPE.Body;
            body.assetBundleName = string.Empty;
            body.prefabName = string.Empty;
        }

        // When both lookups share a type, such as two Head costumes, the body entry is dropped
        // with an error instead of letting Add throw.
        if (res.costumeInfos.ContainsKey(body.costumeType) == false)
            res.costumeInfos.Add(body.costumeType , body);
        else
            MafiaDebug.Debug.LogError("Invalid CostumeData! duplicated costume type");

        // 스킬 정보
        res.skills = new Dictionary<int, cSkillInfo>();

        cSkillInfo skill1 = CSVManager.Instance.skillTable.TocSkillInfo(info.SkillID1);
        cSkillInfo skill2 = CSVManager.Instance.skillTable.TocSkillInfo(info.SkillID2);
        cSkillInfo skill3 = CSVManager.Instance.skillTable.TocSkillInfo(info.SkillID3);
        cSkillInfo skill4 = CSVManager.Instance.skillTable.TocSkillInfo(info.SkillID4);
        cSkillInfo skill5 = CSVManager.Instance.skillTable.TocSkillInfo(info.SkillID5);

        // Skills are keyed by skillId cast to int. Unresolved IDs are skipped, and two slots
        // sharing one skillId make Add throw.
        if (skill1 != null)
            res.skills.Add((int)skill1.skillId, skill1);
        if (skill2 != null)
            res.skills.Add((int)skill2.skillId, skill2);
        if (skill3 != null)
            res.skills.Add((int)skill3.skillId, skill3);
        if (skill4 != null)
            res.skills.Add((int)skill4.skillId, skill4);
        if (skill5 != null)
            res.skills.Add((int)skill5.skillId, skill5);

        return res;
    }
}
