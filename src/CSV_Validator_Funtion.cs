using System.Globalization;
using System.Collections.Generic;

/// <summary>
/// The checks a schema can name. Each gets one value of a cell (a cell like "[a,b]" or "a/b" is
/// checked value by value) and, on failure, returns false with the reason in error. An empty value
/// fails only "notnull".
/// - notnull: the value is not empty.
/// - int, uint, float: the value parses as that number.
/// - bool: the value is 0 or 1.
/// - range: a number within param, written "min~max".
/// - unique: no other row of the column has the value (until Reset).
/// - ref: the value is in the column param names, written "Table.Column"; 0 means none and passes.
/// - asset: an asset of that name is in the bundle that the same row's param column names.
/// - local: the value is a key of either localization file.
/// </summary>
public class CSV_Validator_Funtion
{
	public mfCSVValidator validator;

	private Dictionary<string, HashSet<string>> _uniqueValues = new Dictionary<string, HashSet<string>>();
	private HashSet<string> _localKeys = null;

	/// <summary>
	/// Forgets the values "unique" has seen; called before each table.
	/// </summary>
	public void Reset()
	{
		_uniqueValues.Clear();
	}

	public bool CSV_Validate_Fn(string table, int line, string columnName, string function, string data, string param, out string error)
	{
		error = string.Empty;

		if (string.IsNullOrEmpty(data))
		{
			if (function == "notnull")
			{
				error = "Empty value";
				return false;
			}
			return true;
		}

		switch (function)
		{
			case "notnull":
				return true;

			case "int":
				{
					int value;
					if (int.TryParse(data, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
						return true;
					error = "Not an int";
					return false;
				}

			case "uint":
				{
					uint value;
					if (uint.TryParse(data, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
						return true;
					error = "Not a uint";
					return false;
				}

			case "float":
				{
					float value;
					if (float.TryParse(data, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
						return true;
					error = "Not a float";
					return false;
				}

			case "bool":
				if (data == "0" || data == "1")
					return true;
				error = "Not 0 or 1";
				return false;

			case "range":
				{
					string[] bounds = (param ?? string.Empty).Split('~');
					float min, max, value;
					if (bounds.Length != 2
						|| float.TryParse(bounds[0], NumberStyles.Float, CultureInfo.InvariantCulture, out min) == false
						|| float.TryParse(bounds[1], NumberStyles.Float, CultureInfo.InvariantCulture, out max) == false)
					{
						error = string.Format("Bad range param : {0}", param);
						return false;
					}
					if (float.TryParse(data, NumberStyles.Float, CultureInfo.InvariantCulture, out value) == false)
					{
						error = "Not a number";
						return false;
					}
					if (value < min || max < value)
					{
						error = string.Format("Out of range {0}", param);
						return false;
					}
					return true;
				}

			case "unique":
				{
					HashSet<string> seen;
					if (_uniqueValues.TryGetValue(columnName, out seen) == false)
					{
						seen = new HashSet<string>();
						_uniqueValues.Add(columnName, seen);
					}
					if (seen.Add(data))
						return true;
					error = "Duplicated value";
					return false;
				}

			case "ref":
				{
					if (data == "0")
						return true;

					string[] target = (param ?? string.Empty).Split('.');
					CSVReaderBase refTable;
					if (target.Length != 2 || validator.tableReader.tableData.TryGetValue(target[0], out refTable) == false || refTable.column.ContainsKey(target[1]) == false)
					{
						error = string.Format("Bad ref param : {0}", param);
						return false;
					}
					int col = refTable.column[target[1]];
					for (int row = 1; row < refTable.csvFileData.GetLength(1); ++row)
					{
						if (refTable.csvFileData[col, row] == data)
							return true;
					}
					error = string.Format("Not in {0}", param);
					return false;
				}

			case "asset":
				{
					CSVReaderBase reader = validator.tableReader.tableData[table];
					if (reader.column.ContainsKey(param ?? string.Empty) == false)
					{
						error = string.Format("Bad asset param : {0}", param);
						return false;
					}
					string bundle = reader.csvFileData[reader.column[param], reader.low[line]];
					if (validator.validatorAssetFileChecker.isIn(bundle ?? string.Empty, data))
						return true;
					error = string.Format("Not in bundle {0}", bundle);
					return false;
				}

			case "local":
				if (_localKeys == null)
					_localKeys = _ReadLocalKeys();
				if (_localKeys.Contains(data))
					return true;
				error = "No localization key";
				return false;
		}

		error = string.Format("Unknown function : {0}", function);
		return false;
	}

	/// <summary>
	/// The first column of each row, header excluded, of both localization files.
	/// </summary>
	private HashSet<string> _ReadLocalKeys()
	{
		HashSet<string> keys = new HashSet<string>();
		string[] files = new string[] { validator.LocalFile01, validator.LocalFile02 };
		for (int i = 0; i < files.Length; ++i)
		{
			CSVReaderBase reader;
			if (string.IsNullOrEmpty(files[i]) || validator.tableReader.tableData.TryGetValue(files[i], out reader) == false)
				continue;
			for (int row = 1; row < reader.csvFileData.GetLength(1); ++row)
			{
				if (string.IsNullOrEmpty(reader.csvFileData[0, row]) == false)
					keys.Add(reader.csvFileData[0, row]);
			}
		}
		return keys;
	}
}
