/*
 * Builds a lookup of gun firing-behaviour settings keyed by uint ID, either by parsing a CSV file
 * row by row or by copying the master table's gunai array. CreateTable(true) fills it from the
 * CSV. SetFromMasterTable replaces the contents when master data is present and otherwise leaves
 * them unchanged. Lookups turn a stored record into a new cGunAIInfo, and GunTable calls the
 * instance lookup through CSVManager while converting guns.
 */
using UnityEngine;
using System.Linq;
using MAFIA;

public class GunAITable : CSVTableBase<uint, MasterData.MasterGunAIInfo>
{
    const string fileName = "GunAI";

    public GunAITable()
    {
    }

    public static GunAITable CreateTable(bool load)
    {
        GunAITable table = new GunAITable();
        if (load)
        {
            table.LoadTable(PathGetter.GetCsvFilePath(fileName));
        }

        return table;
    }

    protected override void _LoadInfo()
    {
        int index = 0;
        // Row 0 is the header, so data rows start at 1. Columns are read in a fixed order, so the
        // file's column layout must match this sequence.
        for (int i = 1; i < tableHeight; ++i)
        {
            MasterData.MasterGunAIInfo info = new MasterData.MasterGunAIInfo();

            index = 0;

            ReadNext(ref info.ID, index++, i);

            ReadNext(ref info.Desc, index++, i);

            ReadNext(ref info.FireTermSecMin, index++, i);

            ReadNext(ref info.FireTermSecMax, index++, i);

            ReadNext(ref info.FireSequentialMin, index++, i);

            ReadNext(ref info.FireSequentialMax, index++, i);

            ReadNext(ref info.CrouchFreMinRatio, index++, i);

            ReadNext(ref info.CrouchFreMaxRatio, index++, i);

            ReadNext(ref info.AggressiveMinRatio, index++, i);

            ReadNext(ref info.AggressiveMaxRatio, index++, i);

            // Dictionary.Add throws on a repeated ID, so each row needs a distinct ID.
            tableData.Add(info.ID, info);
        }
    }

    public override void SetFromMasterTable()
    {
        if (null == MasterTable.Instance.master_gunai)
        {
            return;
        }

        tableData.Clear();

        tableData = MasterTable.Instance.master_gunai.ToDictionary(v => v.ID, v => v);
    }

    /// <summary>
    /// DB/csv 테이블로부터 총기 AI 정보를 얻어오는 함수
    /// </summary>
    public cGunAIInfo TocGunAIInfo(uint id)
    {
        if (!tableData.ContainsKey(id))
        {
            // ID 0 means no AI and returns null without logging; any other missing ID also returns
            // null but is logged as an error.
            if (id > 0)
            {
                Debug.LogError(string.Format("Cant find GunAIID!! : ID:{0}", id));
            }

            return null;
        }

        return TocGunAIInfo(tableData[id]);
    }

    public static cGunAIInfo TocGunAIInfo(MasterData.MasterGunAIInfo info)
    {
        cGunAIInfo gunAI = new cGunAIInfo();

        gunAI.ID = info.ID;					    
        gunAI.Desc = info.Desc;				    
        gunAI.FireTermSecMin = info.FireTermSecMin;			    
        gunAI.FireTermSecMax = info.FireTermSecMax;			    
        gunAI.FireSequentialMin = info.FireSequentialMin;		    
        gunAI.FireSequentialMax = info.FireSequentialMax;		    
        gunAI.CrouchFreMinRatio = info.CrouchFreMinRatio;		    
        gunAI.CrouchFreMaxRatio = info.CrouchFreMaxRatio;		    
        gunAI.AggressiveMinRatio = info.AggressiveMinRatio;	    
        gunAI.AggressiveMaxRatio = info.AggressiveMaxRatio;	    
        gunAI.ID = info.ID;
        return gunAI;
    }
}
