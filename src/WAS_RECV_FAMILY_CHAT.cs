/*
 * Sends the RECV_FAMILY_CHAT request with _retryCount set to 3; reqData is stamped in Init and
 * passed on in Send, and Recv ends in EraseMe.
 */
using UnityEngine;

public class WAS_RECV_FAMILY_CHAT : WASPacketBase 
{
	public REQ_RECV_FAMILY_CHAT reqData = new REQ_RECV_FAMILY_CHAT ();

	public WAS_RECV_FAMILY_CHAT()
		: base()
	{
	}

	override public void Init()
	{
		_retryCount = 3;

		reqData.api_id = WASPacket.WASAPI.RECV_FAMILY_CHAT;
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
