/*
 * Sends the GET_DONATION_RECV_INFO request: Init writes the api id and user info into reqData,
 * Send sets it as requestData, and Recv calls EraseMe last.
 */
using UnityEngine;

public class WAS_GET_DONATION_RECV_INFO : WASPacketBase 
{
	public REQ_GET_DONATION_RECV_INFO reqData = new REQ_GET_DONATION_RECV_INFO ();

	public WAS_GET_DONATION_RECV_INFO()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.GET_DONATION_RECV_INFO;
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
