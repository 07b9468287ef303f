// Stand-in for NGUI: Localization, the key-to-text tables read from a CSV ("KEY,Lang1,Lang2,...") for the current language.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static readonly Dictionary<string, Dictionary<string, string>> mTables = new Dictionary<string, Dictionary<string, string>>();
	static readonly List<string> mLanguages = new List<string>();
	static string mLanguage;
	static Dictionary<string, string> mCurrent;

	public static string language
	{
		get { return mLanguage; }
		// Setting the language here only picks its table. NGUI also stores the choice in
		// PlayerPrefs and sends OnLocalize to the UI, and neither happens here.
		set
		{
			mLanguage = value;
			SelectLanguage();
		}
	}

	public static bool LoadCSV(TextAsset asset, bool merge = false)
	{
		return asset != null && LoadCSV(asset.text, merge);
	}

	public static bool LoadCSV(byte[] bytes, bool merge = false)
	{
		return bytes != null && LoadCSV(Encoding.UTF8.GetString(bytes), merge);
	}

	static bool LoadCSV(string text, bool merge)
	{
		List<List<string>> rows = ReadCSV(text.TrimStart('\uFEFF'));
		if (rows.Count == 0 || rows[0].Count < 2) return false;

		if (!merge)
		{
			mTables.Clear();
			mLanguages.Clear();
		}

		List<string> header = rows[0];
		Dictionary<string, string>[] columns = new Dictionary<string, string>[header.Count];
		for (int c = 1; c < header.Count; ++c)
		{
			string lang = header[c].Trim();
			if (lang.Length == 0) continue;
			if (!mTables.TryGetValue(lang, out columns[c]))
			{
				columns[c] = new Dictionary<string, string>();
				mTables.Add(lang, columns[c]);
				mLanguages.Add(lang);
			}
		}

		for (int r = 1; r < rows.Count; ++r)
		{
			List<string> row = rows[r];
			string key = row[0];
			if (string.IsNullOrEmpty(key)) continue;
			for (int c = 1; c < header.Count && c < row.Count; ++c)
			{
				if (columns[c] != null) columns[c][key] = row[c];
			}
		}

		SelectLanguage();
		return true;
	}

	// The table of the set language, or the first one loaded when the CSV has no column for it.
	static void SelectLanguage()
	{
		mCurrent = null;
		if (mLanguages.Count == 0) return;
		if (string.IsNullOrEmpty(mLanguage) || !mTables.TryGetValue(mLanguage, out mCurrent))
		{
			mLanguage = mLanguages[0];
			mCurrent = mTables[mLanguage];
		}
	}

	public static string Get(string key)
	{
		if (key == null) return null;
		string val;
		if (mCurrent != null && mCurrent.TryGetValue(key, out val)) return val;
		return key;
	}

	public static string Format(string key, params object[] parameters)
	{
		string format = Get(key);
		try
		{
			return string.Format(format, parameters);
		}
		catch (System.FormatException e)
		{
			Debug.LogError("Localization.Format(" + key + "): " + e.Message);
			return format;
		}
	}

	public static bool Exists(string key)
	{
		return mCurrent != null && key != null && mCurrent.ContainsKey(key);
	}

	// Rows of fields: commas separate fields, a quoted field may hold commas, line breaks and doubled quotes,
	// and the two characters \n stand for a line break.
	static List<List<string>> ReadCSV(string text)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		bool any = false;

		for (int i = 0; i < text.Length; ++i)
		{
			char ch = text[i];
			if (quoted)
			{
				if (ch == '"')
				{
					if (i + 1 < text.Length && text[i + 1] == '"')
					{
						field.Append('"');
						++i;
					}
					else quoted = false;
				}
				else field.Append(ch);
			}
			else if (ch == '"')
			{
				quoted = true;
				any = true;
			}
			else if (ch == ',')
			{
				row.Add(field.ToString().Replace("\\n", "\n"));
				field.Length = 0;
				any = true;
			}
			else if (ch == '\n' || ch == '\r')
			{
				if (ch == '\r' && i + 1 < text.Length && text[i + 1] == '\n') ++i;
				if (any || field.Length > 0)
				{
					row.Add(field.ToString().Replace("\\n", "\n"));
					rows.Add(row);
				}
				row = new List<string>();
				field.Length = 0;
				any = false;
			}
			else
			{
				field.Append(ch);
				any = true;
			}
		}
		if (any || field.Length > 0)
		{
			row.Add(field.ToString().Replace("\\n", "\n"));
			rows.Add(row);
		}
		return rows;
	}
}
