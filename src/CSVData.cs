using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The CSV tables the validator checks, keyed by table name. Files that cannot be read are noted in
/// log.
/// </summary>
public class CSVData : MonoBehaviour
{
	public Dictionary<string, CSVReaderBase> tableData = new Dictionary<string, CSVReaderBase>();
	public string log = string.Empty;

	public void Clear()
	{
		tableData.Clear();
		log = string.Empty;
	}

	/// <summary>
	/// Reads every .csv file of the folder; each is keyed by its file name without extension.
	/// </summary>
	public void ReadTableFolder(string path, List<string> exceptList)
	{
		string[] files = Directory.GetFiles(path, "*.csv");
		for (int i = 0; i < files.Length; ++i)
		{
			ReadTable(files[i], exceptList, Path.GetFileNameWithoutExtension(files[i]));
		}
	}

	/// <summary>
	/// Reads the file at path and keys it by file. A key in exceptList is not read.
	/// </summary>
	public void ReadTable(string path, List<string> exceptList, string file)
	{
		if (exceptList != null && exceptList.Contains(file))
			return;

		CSVReaderBase reader = new CSVReaderBase();
		if (reader.LoadFile(path))
		{
			tableData[file] = reader;
		}
		else
		{
			log += string.Format("{0},{1},Can't read the table\n", file, path);
		}
	}

	/// <summary>
	/// ReadTableFolder without an except list, one file per frame.
	/// </summary>
	public IEnumerator ReadTable_(string path)
	{
		string[] files = Directory.GetFiles(path, "*.csv");
		for (int i = 0; i < files.Length; ++i)
		{
			yield return null;
			ReadTable(files[i], null, Path.GetFileNameWithoutExtension(files[i]));
		}
	}
}
