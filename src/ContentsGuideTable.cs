/*
 * Holds content guide rows keyed by ID, loaded from the Contents_Guide CSV or replaced wholesale
 * from the master protobuf container. Callers look entries up by ID, ask whether a guide is
 * cleared, filter all entries with a predicate, or remove entries from the live table.
 */
using System;
using MasterData;
using System.Collections.Generic;
using System.Linq;

//컨텐츠 가이드 테이블
public class ContentsGuideTable : CSVTableBase<uint, MasterData.MasterContentsGuide>
{
    private const string fileName = "Contents_Guide";

    public ContentsGuideTable() { }

    public static ContentsGuideTable CreateTable(bool load)
    {
        ContentsGuideTable table = new ContentsGuideTable();
        if (load == true)
            table.LoadTable(MAFIA.PathGetter.GetCsvFilePath(fileName));
        return table;
    }

    protected override void _LoadInfo()
    {
        int index = 0;
        for (int row = 1; row < tableHeight; ++row)
        {
            var newForm = new MasterData.MasterContentsGuide();
            index = 0;

            // Numeric columns go through Convert.ToUInt16. An empty or non-numeric cell throws
            // FormatException, and a value above 65535 throws OverflowException, either of which
            // aborts the load.
            newForm.ID = Convert.ToUInt16(_GetString(index++, row));
            newForm.ConditionType = _GetString(index++, row);
            newForm.Value = Convert.ToUInt16(_GetString(index++, row));
            newForm.CompleteType = _GetString(index++, row);
            newForm.CompleteValue = Convert.ToUInt16(_GetString(index++, row));
            newForm.GuideType = _GetString(index++, row);
            newForm.Icon_AssetBundleName = _GetString(index++, row);
            newForm.IconName = _GetString(index++, row);
            newForm.TitleID = _GetString(index++, row);
            newForm.DescID = _GetString(index++, row);
            newForm.DetailDescID = _GetString(index++, row);

            // A repeated ID makes Add throw.
            tableData.Add(newForm.ID, newForm);
        }
    }

    //마스터 프로토 버퍼 테이블 컨테이너에서 테이블 전환
    public override void SetFromMasterTable()
    {
        if (MasterTable.Instance.master_contents_guide == null)
            return;

        tableData.Clear();

        tableData = MasterTable.Instance.master_contents_guide.ToDictionary<MasterData.MasterContentsGuide, uint, MasterData.MasterContentsGuide>
             (
                 v => v.ID,
                 v => v
             );
    }

    /// <summary>
    /// Returns true only when the ID is present and its stored entry is not null; otherwise
    /// out_data is null.
    /// </summary>
    public bool FindData(out MasterData.MasterContentsGuide out_data, uint id)
    {
        out_data = null;

        if (tableData.ContainsKey(id) == true)
            out_data = tableData[id];

        return (out_data != null);
    }

    /// <summary>
    /// An ID with no entry counts as not cleared; otherwise the entry's own IsClear decides.
    /// </summary>
    public bool IsClear(uint id)
    {
        MasterData.MasterContentsGuide findData = null;

        bool result = FindData(out findData, id);
        if(result == true)
        {
            return findData.IsClear();
        }

        return false;
    }

    /// <summary>
    /// Filters a copy of the values, so the caller can change the returned list without touching
    /// the table; the order follows the dictionary's enumeration.
    /// </summary>
    public List<MasterData.MasterContentsGuide> GetCurrentDataList(Predicate<MasterData.MasterContentsGuide> match)
    {
        List<MasterData.MasterContentsGuide> list = new List<MasterData.MasterContentsGuide>(this.tableData.Values);
        return list.FindAll(match);
    }

    //받아온 id 값으로 match하는값이 있는가??
    public bool IsContainData(uint id)
    {
        if (this.tableData == null)
            return false;

        return this.tableData.ContainsKey(id);
    }

    /// <summary>
    /// Removing an absent ID does nothing; a removed ID stays gone until SetFromMasterTable
    /// rebuilds the dictionary.
    /// </summary>
    public void RemoveData(uint id)
    {
        this.tableData.Remove(id);
    }
}
