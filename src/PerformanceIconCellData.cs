/*
 * Icon data and delay for BattlePerformanceIcon; a delay of 0 or less starts the pop and sound at
 * once.
 */
using UnityEngine;

public class PerformanceIconCellData
{
	public MasterData.MasterPerformanceIcon iconData;
	public float delay;

	public PerformanceIconCellData(MasterData.MasterPerformanceIcon icon, float delayTime)
	{
		iconData = icon;
		delay = delayTime;
	}
}
