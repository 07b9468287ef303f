/*
 * Keeps spawn rows keyed by ID, filled from the "Spawn" CSV or from the master spawn list; it only
 * stores rows and offers no conversion.
 */
using UnityEngine;
using System.Linq;

public class SpawnTable : CSVTableBase<uint, MasterData.MasterSpawnInfo>
{
	// Table file name
	private const string fileName = "Spawn";
	
	public SpawnTable() {}
	
	public static SpawnTable CreateTable (bool load)
	{
        SpawnTable vtable = new SpawnTable();
        if(load) vtable.LoadTable(MAFIA.PathGetter.GetCsvFilePath(fileName));
        return vtable;
	}
	
	protected override void _LoadInfo()
	{
		int i=0;
		// Row 0 is skipped; the ten reads below follow CSV column order, and a repeated ID makes
		// Add throw.
		for(int readCnt=1;readCnt<tableHeight;++readCnt)
		{
			i=0;
			MasterData.MasterSpawnInfo newInfo = new MasterData.MasterSpawnInfo();
			
            ReadNext(ref newInfo.ID,					i++,	readCnt);  
            ReadNext(ref newInfo.Desc,					i++,	readCnt);  
            ReadNext(ref newInfo.Player_TPlayer_ID,			i++,	readCnt);  
            ReadNext(ref newInfo.SpawnType,				i++,	readCnt);  
            ReadNext(ref newInfo.WaveEnd,				i++,	readCnt);  
            ReadNext(ref newInfo.WaveStay,				i++,	readCnt);  
            ReadNext(ref newInfo.Position,				i++,	readCnt);  
            ReadNext(ref newInfo.Direction,				i++,	readCnt);  
            ReadNext(ref newInfo.DeathCondition,			i++,	readCnt);  
            ReadNext(ref newInfo.DelayTime,				i++,	readCnt);  
			
			tableData.Add(newInfo.ID, newInfo);
		}
	}
	
	public override void SetFromMasterTable()
	{
		// With no master list the old data stays; otherwise the old dictionary is cleared and
		// replaced by one built from the list.
		if (null == MasterTable.Instance.master_spawn) return;
		tableData.Clear();
		tableData = MasterTable.Instance.master_spawn.ToDictionary(v => v.ID, v => v);
	}
}
