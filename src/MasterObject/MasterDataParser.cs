/*
 * Turns CSV text into a typed array. The first non-empty line names the columns, and each later
 * line becomes a new instance of dataType whose public fields named by those columns are filled.
 * Cell text is converted to the field's type with the invariant culture, and a cell that fails
 * conversion is logged and left at its default.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Reflection;
using MafiaDebug;
using System.Linq;
using System.Text.RegularExpressions;
using System.Globalization;

namespace MasterObject
{
	public class MasterDataParser
	{
		/// <summary>
		/// Returns one string per cell and drops the quotes around quoted cells, so a,"b,c" yields
		/// a and b,c. Doubled quotes inside a cell stay doubled.
		/// </summary>
		static string[] _SplitCsvLine(string line)
		{
			return (from System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(line,
				@"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)",
				System.Text.RegularExpressions.RegexOptions.ExplicitCapture | System.Text.RegularExpressions.RegexOptions.Multiline)
					select m.Groups[1].Value).ToArray();
		}

		//csv 파일 data Parse
		//dataType = typeof(tbl_baseballTeam with hidden_Master)
		public static Array ParseCsv(string csv, System.Type dataType)
		{
			//row
			string[] csvLine = csv.Split('\n');
			// Text with fewer than two lines returns null.
			if(csvLine.Length < 2)
			{
				MafiaDebug.Debug.LogErrorFormat("Invalid Master Data : {0}" , dataType);
				return null;
			}

			//csvLine 중 빈줄 없애기
			List<string> lines = new List<string>();
			for (int i = 0; i < csvLine.Length; i++)
			{
				if (csvLine[i].Length < 1)
					continue;

				lines.Add(csvLine[i]);
			}

			//Data 영역 초기화
			Array objects = Array.CreateInstance(dataType, lines.Count - 1);

			//Column 영역 처리
			string[] columns = _SplitCsvLine(lines[0]);
			List<string> columnNames = new List<string>();

			//Empty Column은 자리만 유지 (데이터 매핑에서는 제외)
			for (int i = 0; i < columns.Length; i++)
			{
				// Blank header cells keep their position so that data cells still line up by
				// index.
				if (columns[i].Length < 1)
				{
					columnNames.Add(string.Empty);
					continue;
				}
				columnNames.Add(columns[i]);
			}
			MafiaDebug.Debug.Log("[MasterData]", string.Format("MasterDataManager Parse Column [ {0} ]", string.Join(", ", columnNames.ToArray())));
			

			//Row 영역 시작
			for (int i = 1; i < lines.Count; i++)
			{
				//Column Data - "data01", "data02", "data03", "data04"......
				string[] columnData = _SplitCsvLine(lines[i]);

				object result = Activator.CreateInstance(dataType);

				//Data Column column
				for (int j = 0; j < columnData.Length; j++)
				{
					// Cells beyond the last header column are ignored.
					if (j >= columnNames.Count)
						break;

					if(string.IsNullOrEmpty(columnNames[j]))
						continue;
					
					// Only public instance fields whose names exactly match the column name are
					// set.
					var field = dataType.GetField(columnNames[j]);
					//첫번째 Column이름 = "column_01"
					if (field != null)
					{
						try
						{
							field.SetValue(result, System.Convert.ChangeType(columnData[j], field.FieldType, System.Globalization.CultureInfo.InvariantCulture));
						}
						catch
						{
                            MafiaDebug.Debug.LogErrorFormat("테이블:{0} column:{1} row:{2} 데이터가 잘못 입력되었습니다. : {3}", dataType, columnNames[j], i, columnData[j]);
						}
					}
				}

				// Row i is stored at i - 1, since row 0 is the header.
				objects.SetValue(result, i - 1);
			}

			MafiaDebug.Debug.Log("[MasterData]", "MasterDataManager Parse Done");
			
			return objects;
		}
	}
}
