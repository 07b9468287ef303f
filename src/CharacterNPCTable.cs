/*
 * Builds the runtime shooter, driver and base character records for non-player characters from the
 * Character_NPC_Client data, while still parsing rows with the column layout inherited from
 * CharacterTable. Rows come from the CSV through CreateTable or from the master protobuf container
 * through SetFromMasterTable. The per-ID Toc methods then assemble a cShooterBaseInfo from the AI,
 * gun, costume and skill tables held by CSVManager.Instance. Every member here hides its
 * CharacterTable counterpart with new rather than overriding it, so the static type of the
 * reference decides which version runs.
 */
using MasterData;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

//캐릭터 정보를 가지고 있는 테이블
public class CharacterNPCTable : CharacterTable
{
    /// <summary>
    /// Hides the base file name, so CreateTable below passes this file, but the inherited _LoadInfo
    /// still reads it in the CharacterTable column order.
    /// </summary>
    private new const string fileName = "Character_NPC_Client";

    /// <summary>
    /// With load false the table comes back empty for SetFromMasterTable to fill. Because this is a
    /// new static, calling CharacterTable.CreateTable still builds a plain CharacterTable from the
    /// Character file.
    /// </summary>
    public new static CharacterNPCTable CreateTable(bool load)
    {
        CharacterNPCTable table = new CharacterNPCTable();
        if (load == true)
            table.LoadTable(MAFIA.PathGetter.GetCsvFilePath(fileName));
        return table;
    }

    //마스터 프로토 버퍼 테이블 컨테이너에서 테이블 전환
    public override void SetFromMasterTable()
    {
        if (MasterTable.Instance.master_character_npc_client == null)
            return;

        tableData.Clear();

        // ToDictionary builds a fresh dictionary keyed by ID and throws on a repeated ID; because
        // Clear already ran, that failure leaves the table empty.
        tableData = MasterTable.Instance.master_character_npc_client.ToDictionary<MasterData.MasterCharacterInfo, uint, MasterData.MasterCharacterInfo>
             (
                 v => v.ID,
                 v => v
             );
    }

    /// <summary>
    /// Resolves to this class's static TocShooterInfo, so NPC guns come from gunNpcTable; a caller
    /// holding the object as a CharacterTable gets the base version, which uses gunTable.
    /// </summary>
    public new cShooterInfo TocShooterInfo(uint id)
    {
        if (tableData.ContainsKey(id) == false)
        {
            // ID 0 is treated as no character and returns null without logging.
            if (id > 0)
            {
                UnityEngine.Debug.LogError(string.Format("Cant find CharacterNPCTableID!! : ID:{0}" , id));
            }

            return null;
        }

        return TocShooterInfo(tableData[id]);
    }

    public new cDriverInfo TocDriverInfo(uint id)
    {
        if (tableData.ContainsKey(id) == false)
        {
            if (id > 0)
            {
                UnityEngine.Debug.LogError(string.Format("Cant find CharacterNPCTableID!! : ID:{0}" , id));
            }

            return null;
        }

        return TocDriverInfo(tableData[id]);
    }

    public static new cDriverInfo TocDriverInfo(MasterData.MasterCharacterInfo info)
    {
        cDriverInfo res = new cDriverInfo();
        {
            // Both driver timings are fixed at 10.0f for every NPC rather than taken from the row.
            res.driverShootDuration = 10.0f;
            res.driverSkillCoolTime = 10.0f;
            res.shooterBaseInfo = TocShooterBaseInfo(info);
        }
        return res;
    }

    public static new cShooterInfo TocShooterInfo(MasterData.MasterCharacterInfo info)
    {
        cShooterInfo res = new cShooterInfo();
        {
            res.itemInfos = new List<cBattleItemInfo>();
            res.shooterBaseInfo = TocShooterBaseInfo(info);
        }
        return res;
    }

    public static new cShooterBaseInfo TocShooterBaseInfo(MasterData.MasterCharacterInfo info)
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
        if (aiInfo != null)
            res.AIInfo = aiInfo;

        // 무기 정보
        res.gunInfos = new List<cGunInfo>();

        // Guns come from gunNpcTable, which is the only lookup that differs from
        // CharacterTable.TocShooterBaseInfo.
        cGunInfo gun1 = CSVManager.Instance.gunNpcTable.TocGunInfo(info.GunID1);
        cGunInfo gun2 = CSVManager.Instance.gunNpcTable.TocGunInfo(info.GunID2);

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
            // Example: HeadCostumeID resolves to a Body costume and BodyCostumeID to a Head one,
            // and after the swap each goes under its own key.
            cAvataCostumeInfo swap = null;
            swap = body;
            body = head;
            head = swap;
        }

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

        // If both lookups share one type, such as two Head costumes, the body entry is dropped and
        // an error is logged instead of Add throwing.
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

        // Unresolved skill IDs are skipped; two slots that resolve to the same skillId make
        // Dictionary.Add throw.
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
