/*
 * Sends the RECV_FAMILY_CHAT_LIST request; Init sets _retryCount to 3 before stamping reqData,
 * Send hands it to the base, and Recv calls EraseMe.
 */
using UnityEngine;

public class WAS_RECV_FAMILY_CHAT_LIST : WASPacketBase 
{
	public REQ_RECV_FAMILY_CHAT_LIST reqData = new REQ_RECV_FAMILY_CHAT_LIST ();

	public WAS_RECV_FAMILY_CHAT_LIST()
		: base()
	{
	}

	override public void Init()
	{
		_retryCount = 3;

		reqData.api_id = WASPacket.WASAPI.RECV_FAMILY_CHAT_LIST;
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
