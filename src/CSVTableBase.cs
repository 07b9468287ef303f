using UnityEngine;
using System;
using System.Collections.Generic;
using Singleton;

//< <Key, Class> 형식으로 파싱 할 수 있으면 여기서 상속을 받으면 된다.
public class CSVTableBase<T1, T2> : CSVReader<T2>
{
	/// <summary>
	/// Keys must be unique. Subclasses that use Add throw on a duplicate ID in the CSV.
	/// </summary>
	protected Dictionary< T1, T2 >	tableData	= new Dictionary< T1, T2 >();			//< 읽어들인 csv 의 실제 값
	//< 인덱스 순서를 주의 해야 한다. 테이블 지정 시 Header 와 데이터 부분이 꼭 일치 해야 한다.

	/// <summary>
	/// csv 파싱 함수
	/// </summary>
	public void LoadTable( string filePath )
	{
		TextAsset tableAsset = Singleton<ResourceManager>.Instance.Load<TextAsset>(filePath);

		_Init( );
		// The parse reads the grid and then clears it. _GetString is only valid while _LoadInfo is
		// running.
		_LoadTable( tableAsset );
	}

	public void ReloadTable( string filePath )
	{
		// Rows are cleared first, so a reload does not collide with keys already loaded.
		ClearTableData();

		LoadTable( filePath );
	}

	public void ClearTableData( )
	{
		if(tableData != null)
		{
			tableData.Clear();
		}

		ClearData();
	}

	private void _Init( )
	{
		if ( tableData == null )
		{
			tableData = new Dictionary< T1, T2 >();
		}
	}

	private void _LoadTable( TextAsset tableAsset )
	{
		_ConvertData( tableAsset );

		_LoadInfo( );
		_Clean();
	}

	//< 하위 클래스에서 재정의 해서 _GetString( ) 을 이용하여 파싱해라.
	//< int 부터는 Convert.ToInt32 같은 함수를 참조
	protected virtual void _LoadInfo()
	{

	}

	/// <summary>
	/// A missing ID returns default(T2), which is null for the class row types, with no error.
	/// </summary>
	public T2 GetInfo( T1 id )
	{ 
		T2 info;
		if ( GetInfo( id, out info ) == true )
		{
			return info;
		}


		return default( T2 );
	}

	public bool GetInfo( T1 id, out T2 info )
	{
		if ( tableData.ContainsKey( id ) )
		{
			info = tableData[ id ];
			return true;
		}

		info = default( T2 );
		return false;
	}

	/// <summary>
	/// 내부 구현
	/// </summary>
	protected string _GetString( int indexColumn, int indexLow )
	{
		// Reading past the padded size throws IndexOutOfRangeException. A cell inside the padding
		// returns null.
		return csvFileData[ indexColumn, indexLow ];
	}

	private void _Clean()
	{
		ClearData();
	}

	protected void ReadNext( ref uint storedata, int indexColumn, int nIndexLow )
	{
		// Convert.ToUInt32 turns a null cell into 0, but throws FormatException on an empty string
		// or text. A negative value throws OverflowException.
		storedata = Convert.ToUInt32( _GetString( indexColumn, nIndexLow ) );
	}

	protected void ReadNext( ref int storedata, int indexColumn, int nIndexLow )
	{
			storedata = Convert.ToInt32( _GetString( indexColumn, nIndexLow ) );
	}

	protected void ReadNext( ref string storedata, int indexColumn, int nIndexLow )
	{
			storedata = Convert.ToString( _GetString( indexColumn, nIndexLow ) );
	}

	protected void ReadNext( ref float storedata, int indexColumn, int nIndexLow )
	{
			storedata = Convert.ToSingle( _GetString( indexColumn, nIndexLow ), System.Globalization.CultureInfo.InvariantCulture );
	}

	protected void ReadNext( ref bool storedata, int indexColumn, int nIndexLow )
	{
			// Any nonzero number reads as true. For example, "2" becomes true. Non-numeric text
			// throws, just as in the uint overload.
			storedata = Convert.ToUInt32( _GetString( indexColumn, nIndexLow ) ) == 0 ? false : true;
	}
	protected void ReadNext( ref double storedata, int indexColumn, int nIndexLow )
	{
		storedata = Convert.ToDouble(_GetString(indexColumn, nIndexLow), System.Globalization.CultureInfo.InvariantCulture);
	}
	//서버의 마스터 데이터로 Update하는 함수
	public virtual void SetFromMasterTable()
	{

	}
}
