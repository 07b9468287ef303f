using System;

/// <summary>
/// Headquarters theme list; each cell shows one master theme and sends the change itself.
/// </summary>
public class ThemePopup : PopupBase
{
	public GridBase gridTheme;

	public override void OnOpenEnter(object data, Action callback)
	{
		gridTheme.ClearChilds();
		gridTheme.AddCells(MasterTable.Instance.master_agit);

		base.OnOpenEnter(data, callback);
	}
}
