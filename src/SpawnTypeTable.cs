/*
 * Keeps spawn type rows keyed by ID from the "Spawn_Type" CSV or the master list. Each row carries
 * four slots, P1 to P4, and each slot holds a player type, a spawn type and a spawn time.
 */
using UnityEngine;
using System.Linq;


public class SpawnTypeTable : CSVTableBase<uint, MasterData.MasterSpawnTypeInfo>
{
	// Table file name
	private const string fileName = "Spawn_Type";
	
	public SpawnTypeTable() {}
	
	public static SpawnTypeTable CreateTable (bool load)
	{
        SpawnTypeTable vtable = new SpawnTypeTable();
        if(load) vtable.LoadTable(MAFIA.PathGetter.GetCsvFilePath(fileName));
        return vtable;
	}
	
	protected override void _LoadInfo()
	{
		int i=0;
		// The first row is skipped; each remaining row is read as 14 columns: ID, description,
		// then three columns per slot in P1 to P4 order.
		for(int readCnt=1;readCnt<tableHeight;++readCnt)
		{
			i=0;
			MasterData.MasterSpawnTypeInfo newInfo = new MasterData.MasterSpawnTypeInfo();
			
            ReadNext(ref newInfo.ID,				i++,	readCnt);  
            ReadNext(ref newInfo.Desc,			i++,	readCnt);  

            ReadNext(ref newInfo.P1_PlayerType,	    i++,	readCnt);  
            ReadNext(ref newInfo.P1_SpawnType,	    i++,	readCnt);  
            ReadNext(ref newInfo.P1_SpawnTime,	    i++,	readCnt);  

            ReadNext(ref newInfo.P2_PlayerType,	    i++,	readCnt);  
            ReadNext(ref newInfo.P2_SpawnType,	    i++,	readCnt);  
            ReadNext(ref newInfo.P2_SpawnTime,	    i++,	readCnt);  

            ReadNext(ref newInfo.P3_PlayerType,	    i++,	readCnt);  
            ReadNext(ref newInfo.P3_SpawnType,	    i++,	readCnt);  
            ReadNext(ref newInfo.P3_SpawnTime,	    i++,	readCnt);  

            ReadNext(ref newInfo.P4_PlayerType,    i++,	readCnt);  
            ReadNext(ref newInfo.P4_SpawnType,	    i++,	readCnt);  
            ReadNext(ref newInfo.P4_SpawnTime,	    i++,	readCnt);  

			// A repeated ID makes Add throw and stops the load.
			tableData.Add(newInfo.ID, newInfo);
		}
	}
	
	public override void SetFromMasterTable()
	{
		// A missing master list keeps the current entries; otherwise they are cleared and
		// replaced.
		if(null == MasterTable.Instance.master_spawn_type) return;
		tableData.Clear();
		tableData = MasterTable.Instance.master_spawn_type.ToDictionary(v => v.ID, v => v);
	}
}
