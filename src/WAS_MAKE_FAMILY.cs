/*
 * Sends the MAKE_FAMILY request; Init fills the api id and user info in reqData, Send passes it to
 * the base, and Recv finishes with EraseMe.
 */
using UnityEngine;

public class WAS_MAKE_FAMILY : WASPacketBase 
{
	public REQ_MAKE_FAMILY reqData = new REQ_MAKE_FAMILY ();

	public WAS_MAKE_FAMILY()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.MAKE_FAMILY;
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
