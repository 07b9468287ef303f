using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;
using Singleton;

/// <summary>
/// csv파일 읽어 2차원 배열로 변환.
/// </summary>
public class CSVReader<T>
{
	/// <summary>
	/// The grid is indexed [column, row]. Row 0 is the CSV header.
	/// </summary>
	protected string[ , ]	 csvFileData	= null;			//< 읽어들인 csv 의 실제 값
	protected int			 tableWidth		= 0;			//< 배열의 첫 인덱스 크기
	protected int			 tableHeight	= 0;			//< 배열의 둘 번째 인덱스 크기

	void Start()
	{

	}

	/// <summary>
	/// 읽어들인 csv 데이터를 비움.
	/// </summary>
	public void ClearData()
	{
		if ( csvFileData != null )
		{
			// The grid is released after each table has parsed it, so this data is only readable
			// inside _LoadInfo.
			Array.Clear( csvFileData, 0, tableWidth * tableHeight );
		}
		csvFileData = null;
	}

	public void LoadFile( string filename )
	{
		TextAsset csvFile = Singleton<ResourceManager>.Instance.Load<TextAsset>(filename);
		_ConvertData( csvFile );
	}

	protected void _ConvertData( TextAsset csvFile )
	{
		SplitCsvGrid( csvFile.text );
	}

	/// <summary>
	/// string 라인을 \n로 잘라내 List로 만든 후 2차원 배열에 입력.
	/// </summary>
	private void SplitCsvGrid( string csvText )
	{
		// Lines are split on '\n' only. A trailing '\r' stays on the line, but the field pattern
		// in SplitCsvLine excludes '\r' from values.
		string[] lines = csvText.Split("\n"[0]); 
		List<string> _lines = new List<string>();
		
		// 빈 줄 제거
		for (int i = 0; i < lines.Length; i++)
		{
			// Only truly empty lines are dropped. A line holding just "\r" is longer than zero, so
			// it stays and counts toward tableHeight.
			if (lines[i].Length < 1) continue;
			
			_lines.Add (lines [i]);
		}

		int maxLength = 0;
		for(int i = 0; i < _lines.Count; i++)
		{
			var stringData = CSVReader<T>.SplitCsvLine( _lines[i] );
			
			maxLength = Mathf.Max ( maxLength, stringData.Length );
		}
		
		// Width is the longest row. For example, rows of 3, 5 and 4 fields give a width of 5.
		// Shorter rows leave their trailing cells null.
		tableWidth = maxLength;
		tableHeight = _lines.Count;
		
		//최대 값에 맞게 2차원 배열 생성
		csvFileData = new string[maxLength+1,_lines.Count+1];

		//데이타 입력
		for(int i = 0; i < _lines.Count; i++)
		{
			var stringData = CSVReader<T>.SplitCsvLine( _lines[i] );

			for( int j = 0; j < stringData.Length; j++)
			{
				// Each dimension is allocated one larger than needed, so cells at index tableWidth
				// or tableHeight are always null.
				csvFileData[j, i ] = stringData[j];

				//csv에서 "" 가 처리가 제대로 안됨. 여기에서 처리
				csvFileData[j, i ] = csvFileData[j, i ].Replace( "\"\"", "\"" );
			}
		}

	}

	public static void DebugOutputGrid( string[,] grid)
	{
		string textOutput = string.Empty;
		// GetUpperBound returns the last index, and the loop stops before it. With the +1 padding,
		// that skipped slot is the empty one.
		for (int y = 0; y < grid.GetUpperBound(1); y++) {
			for (int x = 0; x < grid.GetUpperBound(0); x++) {
				textOutput += grid[x, y];
				textOutput += "|";
			}
			textOutput += "\n";
		}

		MafiaDebug.Debug.Log(textOutput);
	}


	public static string[] SplitCsvLine( string line )
	{
		// A field is either empty (matched by the lookahead before a comma), quoted with ""
		// escapes inside, or a bare run with no comma. For example, a,"b,c",,d gives a / b,c /
		// (empty) / d. The surrounding quotes are dropped, but "" pairs are only collapsed later
		// in SplitCsvGrid.
		return (from System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches( line,
		                                                                                                        @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)",
		                                                                                                        System.Text.RegularExpressions.RegexOptions.ExplicitCapture )
		        select m.Groups[ 1 ].Value).ToArray();
	}
}
