using System.IO;
using System.Collections.Generic;

/// <summary>
/// Reads a CSV file from disk into a grid indexed [column, row], split as CSVReader splits it. Row
/// 0 is the header.
/// </summary>
public class CSVReaderBase
{
	public string[,] csvFileData = null;

	/// <summary>
	/// Header name to column index.
	/// </summary>
	public Dictionary<string, int> column = new Dictionary<string, int>();

	/// <summary>
	/// Line number in the file (from 1) to row index. Empty lines get no row, so the two differ
	/// after the first empty line.
	/// </summary>
	public Dictionary<int, int> low = new Dictionary<int, int>();

	/// <summary>
	/// False when the file does not exist or has no line.
	/// </summary>
	public bool LoadFile(string path)
	{
		csvFileData = null;
		column.Clear();
		low.Clear();

		if (string.IsNullOrEmpty(path) || File.Exists(path) == false)
			return false;

		string[] lines = File.ReadAllText(path).Split('\n');
		List<string[]> rows = new List<string[]>();
		int width = 0;
		for (int i = 0; i < lines.Length; ++i)
		{
			if (lines[i].TrimEnd('\r').Length < 1)
				continue;

			string[] cells = CSVReader<CSVReaderBase>.SplitCsvLine(lines[i]);
			low.Add(i + 1, rows.Count);
			rows.Add(cells);
			width = System.Math.Max(width, cells.Length);
		}

		if (rows.Count == 0)
			return false;

		csvFileData = new string[width, rows.Count];
		for (int row = 0; row < rows.Count; ++row)
		{
			for (int col = 0; col < rows[row].Length; ++col)
			{
				csvFileData[col, row] = rows[row][col].Replace("\"\"", "\"");
			}
		}

		for (int col = 0; col < width; ++col)
		{
			string name = csvFileData[col, 0];
			if (string.IsNullOrEmpty(name) == false && column.ContainsKey(name) == false)
				column.Add(name, col);
		}

		return true;
	}
}
