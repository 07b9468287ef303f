/*
 * Maps wave IDs to battle wave rows. Each row holds a description, four M and four F spawn IDs, a
 * plate sprite, two wave text fields, and a goal name and description. Rows come either from the
 * Battle_Wave CSV through CreateTable or from MasterTable through SetFromMasterTable, which
 * replaces them.
 */
using UnityEngine;
using System.Linq;
using MAFIA;

public class Battle_WaveTable : CSVTableBase<uint, MasterData.MasterBattleWaveInfo>
{
	private const string fileName = "Battle_Wave";
	
	public static Battle_WaveTable CreateTable( bool load  )
	{
		Battle_WaveTable table = new Battle_WaveTable();
		if(load)
			table.LoadTable( PathGetter.GetCsvFilePath( fileName ) );
		return table;
	}
	
	/// <summary>
	/// table에 데이타 값 입력
	/// </summary>
	protected override void _LoadInfo()
	{
		int index = 0;

		//< 라인 전체를 이동
		for( int indexLow = 1; indexLow < tableHeight; ++indexLow)
		{
			MasterData.MasterBattleWaveInfo info = new MasterData.MasterBattleWaveInfo();
			
			index = 0;
			//< 재매핑
			ReadNext( ref info.ID,						index++, indexLow ); 
			// Each ReadNext takes the next column in order, so this list must match the CSV header
			// column by column; inserting a column shifts every field after it.
			ReadNext( ref info.Desc,					index++, indexLow ); 
			ReadNext( ref info.M1_TSpawn_ID,			index++, indexLow ); 
			ReadNext( ref info.M2_TSpawn_ID,			index++, indexLow ); 
			ReadNext( ref info.M3_TSpawn_ID,			index++, indexLow ); 
			ReadNext( ref info.M4_TSpawn_ID,			index++, indexLow ); 
			ReadNext( ref info.F1_TSpawn_ID,			index++, indexLow ); 
			ReadNext( ref info.F2_TSpawn_ID,			index++, indexLow ); 
			ReadNext( ref info.F3_TSpawn_ID,			index++, indexLow ); 
			ReadNext( ref info.F4_TSpawn_ID,			index++, indexLow ); 
			ReadNext( ref info.WavePlate_RSprite,		index++, indexLow ); 
			ReadNext( ref info.WaveLocal1,			index++, indexLow ); 
			ReadNext( ref info.WaveLocal2,			index++, indexLow ); 
			ReadNext( ref info.WaveGoal_Name,			index++, indexLow ); 
			ReadNext( ref info.WaveGoal_Desc,			index++, indexLow ); 		
			
			// Dictionary.Add throws on a repeated ID, so IDs in the file must be unique.
			tableData.Add(info.ID, info);
		}
	}

	public override void SetFromMasterTable()
	{
		if(MasterTable.Instance.master_battle_wave == null)
		{
			return;
		}
		//CSV로딩이되었을때 정리.
		tableData.Clear();
		tableData = MasterTable.Instance.master_battle_wave
			.ToDictionary(v => v.ID, v => v);
	}
}
