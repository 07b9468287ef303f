/*
 * Holds costume rows keyed by ID, filled from the Costume CSV or from the master protobuf
 * container. It converts a row into the cAvataCostumeInfo that CharacterTable and
 * CharacterNPCTable place into a character's head and body slots.
 */
using MasterData;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

//의상 정보를 가지고 있는 테이블
public class CostumeTable : CSVTableBase<uint, MasterData.MasterCharacterCostumeInfo>
{
    private const string fileName = "Costume";

    public CostumeTable() { }

    public static CostumeTable CreateTable(bool load)
    {
        CostumeTable table = new CostumeTable();
        if (load == true)
            table.LoadTable(MAFIA.PathGetter.GetCsvFilePath(fileName));
        return table;
    }

    /// <summary>
    /// Row 0 is skipped and each later row fills ten fields in column order; a repeated ID makes
    /// Add throw.
    /// </summary>
    protected override void _LoadInfo()
    {
        int index = 0;
        for (int row = 1; row < tableHeight; ++row)
        {
            var newForm = new MasterData.MasterCharacterCostumeInfo();
            index = 0;

            ReadNext(ref newForm.ID , index++ , row); 
            ReadNext(ref newForm.CharacterID_TCharacter_CharacterID , index++ , row); 
            ReadNext(ref newForm.Category , index++ , row); 
            ReadNext(ref newForm.Color , index++ , row); 
            ReadNext(ref newForm.AssetBundle , index++ , row); 
            ReadNext(ref newForm.Prefab , index++ , row);
            ReadNext(ref newForm.Icon_AssetBundleName , index++ , row);
            ReadNext(ref newForm.Icon , index++ , row);
            ReadNext(ref newForm.Name , index++ , row);
            ReadNext(ref newForm.Description , index++ , row);

            tableData.Add(newForm.ID, newForm);
        }
    }

    //마스터 프로토 버퍼 테이블 컨테이너에서 테이블 전환
    public override void SetFromMasterTable()
    {
        if (MasterTable.Instance.master_costume == null)
            return;

        tableData.Clear();

        tableData = MasterTable.Instance.master_costume.ToDictionary<MasterData.MasterCharacterCostumeInfo, uint, MasterData.MasterCharacterCostumeInfo>
            (
                v => v.ID,
                v => v
            );
    }

    public cAvataCostumeInfo TocAvataCostumeInfo(uint id)
    {
        if (tableData.ContainsKey(id) == false)
        {
            // ID 0 returns null without a log, and the character tables turn that null into a
            // placeholder costume.
            if(id > 0)
                UnityEngine.Debug.LogError(string.Format("Cant find CustumeTableID!! : ID:{0}", id));

            return null;
        } 

        return TocAvataCostumeInfo(tableData[id]);
    }

    /// <summary>
    /// Returns a new object on each call, so callers can swap or edit it without altering the
    /// table. The integer CostumeType is cast straight to the enum with no range check, so an
    /// unknown value passes through unchanged.
    /// </summary>
    public static cAvataCostumeInfo TocAvataCostumeInfo(MasterData.MasterCharacterCostumeInfo info)
    {
        return new cAvataCostumeInfo()
        {
            costumeType = (DefsCostume.COSTUME_AVATA_TYPE)info.CostumeType,
            assetBundleName = info.AssetBundle,
            prefabName = info.Prefab,
        };
    }
}
