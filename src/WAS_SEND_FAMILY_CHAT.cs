/*
 * Sends the SEND_FAMILY_CHAT request without changing _retryCount, unlike the chat receive
 * packets; Recv calls EraseMe after base.Recv.
 */
using UnityEngine;

public class WAS_SEND_FAMILY_CHAT : WASPacketBase 
{
	public REQ_SEND_FAMILY_CHAT reqData = new REQ_SEND_FAMILY_CHAT ();

	public WAS_SEND_FAMILY_CHAT()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.SEND_FAMILY_CHAT;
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
