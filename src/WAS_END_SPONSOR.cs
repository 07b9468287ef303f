/*
 * Sends the END_SPONSOR request, setting the base _retryCount to 3 in Init before reqData gets its
 * api id and user info.
 */
using UnityEngine;

public class WAS_END_SPONSOR : WASPacketBase 
{
	public REQ_END_SPONSOR reqData = new REQ_END_SPONSOR ();

	public WAS_END_SPONSOR()
		: base()
	{
	}

	override public void Init()
	{
		_retryCount = 3;

		reqData.api_id = WASPacket.WASAPI.END_SPONSOR;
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
