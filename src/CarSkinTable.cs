/*
 * Maps skin IDs to car skin rows read from the Car_Skin CSV or from MasterTable, and turns them
 * into cCarSkinInfo objects. CarTable.TocCarInfo calls the ID overload through CSVManager to
 * attach each car's default skin.
 */
using UnityEngine;
using System.Linq;
using MAFIA;

public class CarSkinTable : CSVTableBase<uint, MasterData.MasterCarSkinInfo>
{
	private const string fileName = "Car_Skin";

	public static CarSkinTable CreateTable( bool load  )
	{
		CarSkinTable table = new CarSkinTable();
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
			MasterData.MasterCarSkinInfo info = new MasterData.MasterCarSkinInfo();

			index = 0;
			//< 재매핑
			ReadNext( ref info.ID,					index++, indexLow ); 
			ReadNext( ref info.Name,				index++, indexLow ); 
			ReadNext( ref info.CarID_TCar_CarID,			index++, indexLow ); 
			ReadNext( ref info.Desc,				index++, indexLow ); 
			ReadNext( ref info.Prefab_AsserBundleName,				index++, indexLow ); 
			ReadNext( ref info.Prefab,			index++, indexLow );
			ReadNext( ref info.Icon_Rtexture,			index++, indexLow );
			ReadNext( ref info.DisableIcon_Rtexture, index++, indexLow );
						
			// Dictionary.Add throws if an ID appears twice in the CSV.
			tableData.Add( info.ID, info );
		}
	}

	public override void SetFromMasterTable()
	{
		if(MasterTable.Instance.master_car_skin == null)
		{
			return;
		}
		//CSV로딩이되었을때 정리.
		tableData.Clear();
		tableData = MasterTable.Instance.master_car_skin
			.ToDictionary(v => v.ID, v => v);
	}

	public cCarSkinInfo TocCarSkinInfo(uint id)
	{
		if(tableData.ContainsKey(id) == false)
		{
			// ID 0 counts as no skin: it returns null without logging, while any other missing ID
			// is logged as an error first.
			if(id > 0)
				Debug.LogError(string.Format("Cant find CarSkinTableID!! : ID:{0}",id));
			return null;
		}
		return TocCarSkinInfo( tableData[id] ); 
	}

	/// <summary>
	/// Copies only the ID, car ID, description, asset bundle name and prefab; the row's Name and
	/// both icon textures are not carried over.
	/// </summary>
	public cCarSkinInfo TocCarSkinInfo(MasterData.MasterCarSkinInfo info)
	{
		return new cCarSkinInfo()
		{
			ID = info.ID,
			CarID_TCar_CarID = info.CarID_TCar_CarID,
			desc = info.Desc,
			assetBundleName = info.Prefab_AsserBundleName,
			prefabName = info.Prefab
		};
	}
}
