/*
 * Sends the GET_FAMILY_SERVER_INFO request: Init tags reqData with its api id and user info, Send
 * hands it to the base, and Recv calls EraseMe afterwards.
 */
using UnityEngine;

public class WAS_GET_FAMILY_SERVER_INFO : WASPacketBase 
{
	public REQ_GET_FAMILY_SERVER_INFO reqData = new REQ_GET_FAMILY_SERVER_INFO ();

	public WAS_GET_FAMILY_SERVER_INFO()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.GET_FAMILY_SERVER_INFO;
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
