/*
 * Sends the DONATE request: Init tags reqData with its api id and user info, Send hands it to the
 * base, and Recv calls EraseMe.
 */
using UnityEngine;

public class WAS_DONATE : WASPacketBase 
{
	public REQ_DONATE reqData = new REQ_DONATE ();

	public WAS_DONATE()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.DONATE;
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
