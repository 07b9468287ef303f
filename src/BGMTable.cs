/*
 * Holds background music rows, from the BGM CSV or from server master data, in a dictionary keyed
 * by track name. CreateTable fills it from the CSV when asked, SetFromMasterTable swaps in
 * MasterTable rows, and GetBGMData looks up either one.
 */
using UnityEngine;
using System;
using MAFIA;

public class BGMTable : CSVTableBase< string, MasterData.MasterBGMlData >
{
	/// <summary>
	/// 파일의 외부 경로
	/// </summary>
	private const string fileName = "BGM";

	public static BGMTable CreateTable( bool load  )
	{
		BGMTable table = new BGMTable();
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
		
		for( int indexLow = 1; indexLow < tableHeight; ++indexLow)
        {
            MasterData.MasterBGMlData info = new MasterData.MasterBGMlData();
            index = 0;

            // Convert.ToUInt16 throws on text that is not a number or on values outside 0 to
            // 65535, which aborts the whole load.
            info.ID                     = Convert.ToUInt16( _GetString( index++, indexLow ) );
            info.Name                   = _GetString( index++, indexLow );
			info.BgmAssetBundleName     = _GetString(index++, indexLow);
			info.BgmPrefabName          = _GetString(index++, indexLow);
			
			// Rows are keyed by Name rather than ID. When rows share a name, the first is kept and
			// later ones are silently dropped, and SetFromMasterTable follows the same rule.
			if ( !tableData.ContainsKey( info.Name ) )
            {
                tableData.Add( info.Name, info );
			}
		}
	}
    public MasterData.MasterBGMlData GetBGMData(string name)
    {   
        if (!tableData.ContainsKey(name))
        {
            return null;
        }
        return tableData[name];
    }
    public override void SetFromMasterTable()
	{
		if(MasterTable.Instance.master_bgm == null)
		{
			return;
		}
		tableData.Clear();
		for(int i = 0 ; i < MasterTable.Instance.master_bgm.Length; i++)
		{
			if ( !tableData.ContainsKey( MasterTable.Instance.master_bgm[ i ].Name ) )
			{
				tableData.Add( MasterTable.Instance.master_bgm[ i ].Name , MasterTable.Instance.master_bgm[ i ] );
			}
		}
	}
}
