/*
 * Loads the schema CSV through CSVReaderBase and groups its rows by table name, each table's
 * checks kept in row order. Clear runs first, so a file that cannot be read or lacks a needed
 * column leaves the schema empty, with only an error logged.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The checks to run, read from a schema CSV whose header names the columns Table, Column,
/// Function and Param; one check per row.
/// </summary>
public class CSVValidatorSchema
{
	public Dictionary<string, CSVValidatorSchemaData> CSVSchema = new Dictionary<string, CSVValidatorSchemaData>();

	public void LoadSchema(string path)
	{
		CSVSchema.Clear();

		CSVReaderBase reader = new CSVReaderBase();
		if (reader.LoadFile(path) == false)
		{
			Debug.LogError(string.Format("Can't read the schema file : {0}", path));
			return;
		}

		if (reader.column.ContainsKey("Table") == false || reader.column.ContainsKey("Column") == false || reader.column.ContainsKey("Function") == false)
		{
			Debug.LogError(string.Format("The schema file needs Table, Column and Function columns : {0}", path));
			return;
		}

		int tableCol = reader.column["Table"];
		int columnCol = reader.column["Column"];
		int functionCol = reader.column["Function"];
		// Param is optional; -1 marks its absence, and every check then gets an empty parameter.
		int paramCol = reader.column.ContainsKey("Param") ? reader.column["Param"] : -1;

		// Starts at row 1 because row 0 is the header.
		for (int row = 1; row < reader.csvFileData.GetLength(1); ++row)
		{
			string table = reader.csvFileData[tableCol, row];
			// Short rows leave null cells, so rows without a table or column name are skipped.
			if (string.IsNullOrEmpty(table) || string.IsNullOrEmpty(reader.csvFileData[columnCol, row]))
				continue;

			if (CSVSchema.ContainsKey(table) == false)
				CSVSchema.Add(table, new CSVValidatorSchemaData());

			// A null Param cell becomes an empty string.
			CSVSchema[table].data.Add(new CSVValidatorSchemaDataSet()
			{
				columName = reader.csvFileData[columnCol, row],
				function = reader.csvFileData[functionCol, row],
				param = paramCol < 0 ? string.Empty : (reader.csvFileData[paramCol, row] ?? string.Empty)
			});
		}
	}
}
