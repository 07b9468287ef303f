/*
 * Shows one league hall-of-fame entry at a time. Entries come from the server and are kept between
 * openings of the popup. On open, the index goes back to the remembered start position. A request
 * is sent when the cached list is null or empty, or when its last entry's season is older than the
 * season before the player's current one; otherwise the cached list is redrawn. The reply handler
 * stores the list and points both indexes at its last element, and the left and right buttons step
 * through entries, re-rendering after each move.
 */
using System;
using static DefsLeague;
using MasterData;
using Singleton;

public class LeagueHallOfFamePopup : PopupBase
{
	public LeagueHallOfFameGrid gridHallOfFame;
	public UIButton buttonLeft;
	public UIButton buttonRight;

	/// <summary>
	/// Cached server reply; it stays null until the first request succeeds and is reused on later
	/// openings.
	/// </summary>
	private WASObjectLeagueHallOfFame[] _hallOfFameList = null;
	private int _hallOfFameIndex;
	/// <summary>
	/// Position the popup reopens at; it is set from each new reply.
	/// </summary>
	private int _hallOfFameStartIndex;

	public override void OnOpenEnter(object data, Action callback)
	{
		base.OnOpenEnter(data, callback);

		_hallOfFameIndex = _hallOfFameStartIndex;

		if (_NeedUpdate())
			_SendHallOfFame();
		else
			_UpdateHallOfFame();
	}

	bool _NeedUpdate()
	{
		if (_hallOfFameList == null)
			return true;

		if (_hallOfFameList.Length == 0)
			return true;
		
		// A refetch happens only when the newest cached season is more than one season behind; for
		// example, current season 12 refetches when the last cached season is 10 but not when it
		// is 11.
		if (_hallOfFameList[_hallOfFameList.Length - 1].season < Singleton<LocalUserData>.Instance.league.season - 1)
			return true;

		return false;
	}

	void _SendHallOfFame()
	{
		WAS_GET_LEAGUE_HALL_OF_FAME wasPacket = new WAS_GET_LEAGUE_HALL_OF_FAME();
		wasPacket.resReadWasCustomDataFn += (reader, _str) =>
		{
			if (_str == "league_hall_of_fame")
			{
				_hallOfFameList = LitJson.JsonMapper.ToObject<WASObjectLeagueHallOfFame[]>(reader);
				// Both indexes point at the last element; an empty reply sets them to -1, which
				// _UpdateHallOfFame sends down its no-rank branch.
				_hallOfFameIndex = _hallOfFameStartIndex = _hallOfFameList.Length - 1;
			}
			return WasDataResult.Success;
		};
		wasPacket.resWasDataSuccessFn += (_packet) => {
			Singleton<CEO>.Instance.ShowLoadingIndicator(false);
			_UpdateHallOfFame();
		};
		wasPacket.resNetErrorFn = new Action<WASPacketBase>(
			(WASPacketBase _packet) =>
			{				
				PopupManager.InfoOK("Info_Msg_WaitForServer", Close);
			});
		wasPacket.Send();
	}

	void _UpdateHallOfFame()
	{
		// Left stays enabled except at index 0, and right stays enabled until the last index, so
		// each click moves by one within the list.
		buttonLeft.isEnabled = (_hallOfFameIndex != 0);
		buttonRight.isEnabled = (_hallOfFameIndex < _hallOfFameList.Length-1);

		if (_hallOfFameList.Length < 1)
		{
			gridHallOfFame.UpdateNoRank();
			return;	
		}

		// 보정
		if (_hallOfFameIndex < 0)
			_hallOfFameIndex = 0;
		// Clamps into 0..Length-1 so an out-of-range index still shows an existing entry; button
		// states above were taken from the unclamped index.
		if (_hallOfFameIndex >= _hallOfFameList.Length)
			_hallOfFameIndex = _hallOfFameList.Length - 1;

		gridHallOfFame.UpdateHallOfFame(_hallOfFameList[_hallOfFameIndex]);
	}

	public void OnClickLeftButton()
	{
		--_hallOfFameIndex;
		_UpdateHallOfFame();
	}

	public void OnClickRightButton()
	{
		++_hallOfFameIndex;
		_UpdateHallOfFame();
	}
}

public class LeagueHallOfFamePopupData
{
	public HallOfFameType hallOfFameType;
}
