using System;
using MasterData;

/// <summary>
/// A contents guide row chosen by ID in the inspector.
/// </summary>
[Serializable]
public class ContentsGuideData
{
	public uint ID;

	MasterContentsGuide _data;

	/// <summary>
	/// Looked up on first use and cached; a failed lookup is tried again next time.
	/// </summary>
	public MasterContentsGuide Data
	{
		get
		{
			if (_data == null)
				Singleton.Singleton<CSVManager>.Instance.contentsGuideTable.FindData(out _data, ID);

			return _data;
		}
	}
}
