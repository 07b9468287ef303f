/// <summary>
/// PVE 옵서버 총기 선택 팝업에 전달할 데이터
/// </summary>
public class SponsorGunSelectInfo {
	/// <summary>
	/// Passed into each cell's data in the CHANGE_GUN_SPONSOR list.
	/// </summary>
	public uint sponsor_idx; 
	public uint gun_slot_number;

	public SponsorGunSelectInfo(uint sponsorIdx, uint slotNumber )
	{
		sponsor_idx = sponsorIdx;
		gun_slot_number = slotNumber;
	}
	
	public void WAS_SetGun(uint gunID , System.Action callBack)
    {
		// The request is sent only when the sponsor schedule check passes; the check is given a
		// lambda that moves to the battle list zone.
		if (Singleton.Singleton<LocalUserData>.Instance.CurrentSponsor.CheckSponsorScheduleValid(() => Singleton.Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.BattleList)))
		{
			var _req = new WAS_SET_SPONSOR_GUN();
			_req.reqData.sponsor_idx = sponsor_idx;
			_req.reqData.gun_slot_number = gun_slot_number;
			_req.reqData.gun_master_id = gunID;
			// callBack runs only on a successful response and must not be null.
			_req.resWasDataSuccessFn += (_packet) =>
			{
				callBack();
			};
			_req.Send();
		}

	}
}
