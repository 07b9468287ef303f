/*
 * Sends the START_SPONSOR request with _retryCount set to 3 in Init, matching END_SPONSOR; reqData
 * is handed to the base in Send.
 */
using UnityEngine;

public class WAS_START_SPONSOR : WASPacketBase
{
	public REQ_START_SPONSOR reqData = new REQ_START_SPONSOR ();

	public WAS_START_SPONSOR()
		: base()
	{
	}

	override public void Init()
	{
		_retryCount = 3;

		reqData.api_id = WASPacket.WASAPI.START_SPONSOR;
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
