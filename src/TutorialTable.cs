/*
 * Maps tutorial entries by ID, loaded from either CSV columns or the master table array.
 * CreateTable reads the CSV only when load is true.
 */
using System;
using System.Linq;
using MasterData;

public class TutorialTable : CSVTableBase<uint, MasterTutorialData>
{
	private const string fileName = "Tutorial";

	public static TutorialTable CreateTable(bool load)
	{
		TutorialTable tutorialTable = new TutorialTable();
		if (load)
		{
			tutorialTable.LoadTable(MAFIA.PathGetter.GetCsvFilePath(fileName));
		}
		return tutorialTable;
	}

	protected override void _LoadInfo()
	{
		int x = 0;
		// Row 0 is skipped. Skip and CutSceneIDs are kept as raw strings, while ID and NextID must
		// parse into UInt16.
		for (int i = 1; i < tableHeight; i++)
		{
			MasterTutorialData masterTutorialData = new MasterTutorialData();
			x = 0;
			masterTutorialData.ID = Convert.ToUInt16(_GetString(x++, i));
			masterTutorialData.NextID = Convert.ToUInt16(_GetString(x++, i));
			masterTutorialData.PrefabName = Convert.ToString(_GetString(x++, i));
			masterTutorialData.Skip = _GetString(x++, i);
			masterTutorialData.CutSceneIDs = _GetString(x++, i);
			tableData.Add(masterTutorialData.ID, masterTutorialData);
		}
	}

	public override void SetFromMasterTable()
	{
		if (MasterTable.Instance.master_tutorial != null)
		{
			tableData.Clear();
			// The dictionary is replaced as a whole, and ToDictionary throws if two entries share
			// an ID.
			tableData = MasterTable.Instance.master_tutorial.ToDictionary((MasterTutorialData v) => v.ID, (MasterTutorialData v) => v);
		}
	}
}
