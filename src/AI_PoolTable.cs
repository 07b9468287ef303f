using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using MAFIA;

public class AI_PoolTable : CSVTableBase<uint, MasterData.MasterAIPoolInfo >
{
	/// <summary>
	/// 파일의 외부 경로
	/// </summary>
	private const string fileName = "AI_Pool";

	/// <summary>
	/// This is built from tableData, grouping rows by PoolID. It is rebuilt only while it is
	/// null.
	/// </summary>
	private Dictionary<uint, List<MasterData.MasterAIPoolInfo>> poolIdTable;	// pool ID를 별도로 관리함.

	public static AI_PoolTable CreateTable( bool load  )
	{
		AI_PoolTable table = new AI_PoolTable();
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
			MasterData.MasterAIPoolInfo info = new MasterData.MasterAIPoolInfo();

			// These columns must stay in this exact order. Each call takes the next column, so
			// inserting a column in the CSV shifts every field after it.
			index = 0;
			//< 재매핑
			ReadNext( ref info.ID,					index++, indexLow );
			ReadNext( ref info.PoolID,				index++, indexLow );
			ReadNext( ref info.Notes,				index++, indexLow );
			ReadNext( ref info.BehaviourTreePrefab,	index++, indexLow );
			ReadNext( ref info.Sensitivity,			index++, indexLow );
			ReadNext( ref info.CrouchFrequencyTime,					index++, indexLow );
			ReadNext( ref info.StandFrequencyTime,			index++, indexLow );
			ReadNext( ref info.Aggresiveness,					index++, indexLow );
			ReadNext( ref info.Accuracy,			index++, indexLow );
			ReadNext( ref info.CoreTargetRate,		index++, indexLow );
			ReadNext( ref info.AimSpeed,			index++, indexLow );
			ReadNext( ref info.Careful,				index++, indexLow );
			ReadNext( ref info.FireTermSecMin,	index++, indexLow );
			ReadNext( ref info.FireTermSecMax,	index++, indexLow );
			ReadNext( ref info.FireSequentialMin,		index++, indexLow );
			ReadNext( ref info.FireSequentialMax,		index++, indexLow );

			// A duplicate ID throws ArgumentException and stops the rest of the load.
			tableData.Add( info.ID, info );
		}

		// Pools are grouped right after the CSV load, using the rows currently in tableData.
		_InitPoolIdTable();
	}


	//poolID와 동일한 AI 들의 모임.
	//
	//	해당 테이블의 특성상
	//	모든 루틴을 확인하며 AI를 가져오는 것이 아니라
	//	스테이지, 게임모드에 따라 적당한 PoolID를 등록해 놓으면
	//	_InitPoolIdTable() 함수에서 초기화 해 놓고
	//	별도 구조적 변경 없이 범용적으로 사용할 수 있는 AI구조를 제공한다.
	//
	private void _InitPoolIdTable()
	{
		// Nothing is done once the table exists, so the grouping reflects tableData only as it was
		// when the table was built.
		if( poolIdTable == null )
		{
			poolIdTable = new Dictionary<uint, List<MasterData.MasterAIPoolInfo>>();
			Dictionary< uint, MasterData.MasterAIPoolInfo >.Enumerator it = tableData.GetEnumerator();

			while(it.MoveNext())
			{
				List<MasterData.MasterAIPoolInfo> poolIdList;
				if( poolIdTable.ContainsKey( it.Current.Value.PoolID ) == false)
				{
					poolIdList = new List<MasterData.MasterAIPoolInfo>();
					poolIdList.Add( it.Current.Value );
					poolIdTable.Add( it.Current.Value.PoolID, poolIdList );
				}
				else
				{
					poolIdList = poolIdTable[ it.Current.Value.PoolID ];
					poolIdList.Add( it.Current.Value );
				}
			}
		}
	}

	public override void SetFromMasterTable()
	{
		if(MasterTable.Instance.master_ai_pool == null)
		{
			return;
		}
		//CSV로딩이되었을때 정리.
		tableData.Clear();
		// ToDictionary throws ArgumentException on duplicate IDs in the server data. It also
		// replaces the dictionary instance rather than refilling it.
		tableData = MasterTable.Instance.master_ai_pool
			.ToDictionary(v => v.ID, v => v);
		poolIdTable = null;
	}

	public cShooterAIInfo TocShooterAIInfo(uint id)
	{
		if(tableData.ContainsKey(id) == false)
		{
			// ID 0 fails quietly, which lets 0 stand for "no AI" without writing to the log.
			if(id > 0)
				Debug.LogError(string.Format("Cant find PoolTable!! : ID:{0}",id));
			return null;
		}
		return TocShooterAIInfo( tableData[id] ); 
	}

	/// <summary>
	/// poolId에 속하는 Info중 1개를 랜덤 반환한다.
	/// </summary>
	public cShooterAIInfo GetRandomAIInfo( uint poolId )
	{
		//풀 ID생성 진행
		_InitPoolIdTable();

		// An unknown pool returns null, so callers must check.
		if( poolIdTable.ContainsKey( poolId ) == false)
		{
			return null;
		}

		List<MasterData.MasterAIPoolInfo> poolList = poolIdTable[ poolId ];

		// The int overload of Random.Range excludes the maximum, so the index ranges from 0 to
		// Count-1. A pool list is never empty, because it is created together with its first
		// entry.
		int randomId = UnityEngine.Random.Range( 0, poolList.Count );

		return TocShooterAIInfo( poolList[ randomId ] );
	}

	public static cShooterAIInfo TocShooterAIInfo(MasterData.MasterAIPoolInfo info)
	{
		return new cShooterAIInfo()
		{
			ID = info.ID,
			PoolID = info.PoolID,
			Notes = info.Notes,
			BehaviourTreePrefab = info.BehaviourTreePrefab,
			Sensitivity = info.Sensitivity,
			CrouchFrequencyTime = info.CrouchFrequencyTime,
			StandFrequencyTime = info.StandFrequencyTime,
			Aggresiveness = info.Aggresiveness,
			Accuracy = info.Accuracy,
			CoreTargetRate = info.CoreTargetRate,
			AimSpeed = info.AimSpeed,
			Careful = info.Careful,
			FireTermSecMin = info.FireTermSecMin,
			FireTermSecMax = info.FireTermSecMax,
			FireSequentialMin = info.FireSequentialMin,
			FireSequentialMax = info.FireSequentialMax
		};
	}
}
