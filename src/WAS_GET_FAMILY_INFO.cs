/*
 * Sends the GET_FAMILY_INFO request; reqData is stamped in Init and assigned to requestData in
 * Send, and Recv runs the base handling before EraseMe.
 */
using UnityEngine;

public class WAS_GET_FAMILY_INFO : WASPacketBase 
{
	public REQ_GET_FAMILY_INFO reqData = new REQ_GET_FAMILY_INFO ();

	public WAS_GET_FAMILY_INFO()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.GET_FAMILY_INFO;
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
