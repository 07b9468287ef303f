/*
 * Sends the FAMILY_BATTLE_REQUEST_CANCLE request with _retryCount set to 3 during Init; the rest
 * follows the shared pattern of stamping reqData, sending it and calling EraseMe.
 */
using UnityEngine;

public class WAS_FAMILY_BATTLE_REQUEST_CANCLE : WASPacketBase 
{
	public REQ_FAMILY_BATTLE_REQUEST_CANCLE reqData = new REQ_FAMILY_BATTLE_REQUEST_CANCLE ();

	public WAS_FAMILY_BATTLE_REQUEST_CANCLE()
		: base()
	{
	}

	override public void Init()
	{
		_retryCount = 3;

		reqData.api_id = WASPacket.WASAPI.FAMILY_BATTLE_REQUEST_CANCLE;
		InitReqDataUserInfo (reqData);
	}

	override public void Send(bool loadingIndicator = true)
	{
		requestData = reqData;
		base.Send (loadingIndicator);
	}

	override public void Recv()
	{
		base.Recv ();

		EraseMe ();
	}
}
