/*
 * Lists upcoming hot times. With no current entries it asks for those after the server time,
 * otherwise for those after the latest start among the entries. It then shows the first result's
 * next-time text.
 */
using UnityEngine;
using System;


public class HotTimeNextList : HotTimeOnGoingList
{
	public UILabel		labelNextTime;

	/// <summary>
	/// This Init hides the base Init instead of overriding it, so a call through a
	/// HotTimeOnGoingList reference runs the base version.
	/// </summary>
	public void Init( MasterData.MasterHotTime[] hotTimeList )
	{
		MasterData.MasterHotTime[] nextTimes = null;
		if ( null == hotTimeList || hotTimeList.Length == 0)
		{
			nextTimes = MasterTable.Instance.GetNextHotTime(Util.GetServerTime() );
		}
		else
		{
			DateTime  lastTime = GetLastTime( hotTimeList );

			nextTimes = MasterTable.Instance.GetNextHotTime(lastTime);
		} 
		_UpdateHotTimeList(nextTimes);
	}

	protected override void _UpdateHotTimeList( MasterData.MasterHotTime[] hotTimeList )
	{
		base._UpdateHotTimeList(hotTimeList);

		if ( null != hotTimeList && hotTimeList.Length != 0)
		{
			labelNextTime.text = hotTimeList[0].LocalizedNextTime;
		}
	}

	private DateTime  GetLastTime( MasterData.MasterHotTime[] hotTimeList )
	{
		DateTime  lastTime = DateTime.MinValue;
		for (int i = 0; i < hotTimeList.Length; ++i )
		{
			if((hotTimeList[i].StartDatetime - lastTime).TotalMinutes > 0)
			{
				lastTime = hotTimeList[i].StartDatetime;
			}
		}
		return lastTime;
	}
}
