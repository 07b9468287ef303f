/*
 * Maps car IDs to car rows read from the Car CSV or from MasterTable, and builds cCarInfo objects
 * from them. TocCarInfo pulls the default skin and up to three skills from the skin and skill
 * tables held by CSVManager, so those tables must already be loaded when it is called. CarNPCTable
 * inherits this logic.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using Singleton;
using MAFIA;

public class CarTable : CSVTableBase<uint, MasterData.MasterCarInfo>
{
	private const string fileName = "Car";

	public static CarTable CreateTable( bool load  )
	{
		CarTable table = new CarTable();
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
			MasterData.MasterCarInfo info = new MasterData.MasterCarInfo();

			index = 0;
			//< 재매핑
			ReadNext( ref info.ID,						index++, indexLow ); 
			// Column order here must follow the CSV header exactly, and CarNPCTable reads its own
			// file with this same order.
			ReadNext( ref info.CarID,					index++, indexLow ); 
			ReadNext( ref info.Name,					index++, indexLow ); 
			ReadNext( ref info.LocalName,				index++, indexLow ); 
			ReadNext( ref info.DefaultSkin_TCarSkin_ID,			index++, indexLow ); 
			ReadNext( ref info.Level,					index++, indexLow ); 
			ReadNext( ref info.LevelUpGold,				index++, indexLow ); 
			ReadNext( ref info.HP,						index++, indexLow ); 
			ReadNext( ref info.Armor,					index++, indexLow ); 
			ReadNext( ref info.Mobility,				index++, indexLow ); 
			ReadNext( ref info.WaitTimeMin,				index++, indexLow ); 
			ReadNext( ref info.WaitTimeMax,				index++, indexLow ); 
			ReadNext( ref info.Distance,					index++, indexLow ); 
			ReadNext( ref info.MalfunctionPoint1,					index++, indexLow );
			ReadNext( ref info.MalfunctionPoint2,					index++, indexLow ); 
			ReadNext( ref info.SoundIdx,					index++, indexLow ); 
			ReadNext( ref info.SkillID1,			index++, indexLow ); 
			ReadNext( ref info.SkillID2,			index++, indexLow ); 
			ReadNext( ref info.SkillID3,			index++, indexLow ); 
	
			// Dictionary.Add throws on a repeated ID.
			tableData.Add( info.ID, info );
		}
	}

	public override void SetFromMasterTable()
	{
		if(MasterTable.Instance.master_car_client == null)
		{
			return;
		}
		//CSV로딩이되었을때 정리.
		tableData.Clear();
		tableData = MasterTable.Instance.master_car_client
			.ToDictionary(v => v.ID, v => v);
	}

	public cCarInfo TocCarInfo(uint id)
	{
		if(tableData.ContainsKey(id) == false)
		{
			// ID 0 returns null quietly; any other unknown ID is also logged.
			if(id > 0)
				Debug.LogError(string.Format("Cant find CarTable!! : ID:{0}",id));
			return null;
		}
		return TocCarInfo( tableData[id] ); 
	}

	public cCarInfo TocCarInfo(MasterData.MasterCarInfo info)
	{
		// Only some row fields are copied: Level, LevelUpGold and Armor are not set on the result.
		cCarInfo ret = new cCarInfo();

		ret.ID = info.ID;
		ret.CarID = info.CarID;
		ret.name =		info.Name;
		ret.localName =	info.LocalName;
		ret.SoundIdx = info.SoundIdx;

		// The skin list receives whatever TocCarSkinInfo returns, which is null for ID 0 or for an
		// unknown skin ID.
		cCarSkinInfo skinInfo = Singleton<CSVManager>.Instance.carSkinTable.TocCarSkinInfo(info.DefaultSkin_TCarSkin_ID);
		ret.skinInfo.Add(skinInfo);
		ret.maxHP = info.HP;
		ret.stat.mobility = info.Mobility;		

		ret.stat.WaitTimeMin = info.WaitTimeMin;
		ret.stat.WaitTimeMax = info.WaitTimeMax;

		ret.MalfunctionPoint1 = info.MalfunctionPoint1;
		ret.MalfunctionPoint2 = info.MalfunctionPoint2;

		ret.SoundIdx = info.SoundIdx;

		ret.stat.Distance = info.Distance;

		// Skills are keyed by their skillId and null lookups are skipped. Dictionary.Add throws if
		// two of the three IDs resolve to the same skillId.
		ret.skills = new Dictionary<int, cSkillInfo>();
		
		cSkillInfo skill1 = Singleton<CSVManager>.Instance.skillTable.TocSkillInfo(info.SkillID1);
		cSkillInfo skill2 = Singleton<CSVManager>.Instance.skillTable.TocSkillInfo(info.SkillID2);
		cSkillInfo skill3 = Singleton<CSVManager>.Instance.skillTable.TocSkillInfo(info.SkillID3);
		if(skill1 != null)
		{
			ret.skills.Add((int)skill1.skillId, skill1);
		}
		if(skill2 != null)
		{
			ret.skills.Add((int)skill2.skillId, skill2);
		}
		if(skill3 != null)
		{
			ret.skills.Add((int)skill3.skillId, skill3);
		}

		return ret;
	}
}
