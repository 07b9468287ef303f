/*
 * Grid cell that shows one hot time entry's period, bonus text and icon. The period label is
 * optional, and the cell data is expected to be a MasterHotTime.
 */
using UnityEngine;


public class HotTimeEventCell : GridCellBase
{
	public ObjectSelector iconSelector;
	public UILabel labelTime;
	public UILabel labelBonus;
	protected override void UpdateCellData( object data )
	{
		MasterData.MasterHotTime masterTime = data as MasterData.MasterHotTime;

		if (null != labelTime)
		{
			labelTime.text = masterTime.LocalizedPeriod;
		}

		labelBonus.text = masterTime.LocalizedBonus;

		iconSelector.Select(masterTime.HotTimeIconIndex);
	}
}
