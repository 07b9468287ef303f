/*
 * Holds NPC car rows, reusing CarTable's column layout, _LoadInfo and TocCarInfo, but reads the
 * Car_NPC_Client CSV or the MasterTable NPC car array instead of the player car sources.
 */
using UnityEngine;
using System.Linq;
using MAFIA;

public class CarNPCTable : CarTable
{
	private const string fileName = "Car_NPC_Client";
	
	public static CarNPCTable CreateTable( bool load  )
	{
		CarNPCTable table = new CarNPCTable();
		if(load)
			table.LoadTable( PathGetter.GetCsvFilePath( fileName ) );
		return table;
	}

	public override void SetFromMasterTable()
	{
		if(MasterTable.Instance.master_car_npc_client == null)
		{
			return;
		}
		//CSV로딩이되었을때 정리.
		tableData.Clear();
		tableData = MasterTable.Instance.master_car_npc_client
			.ToDictionary(v => v.ID, v => v);
	}

}
