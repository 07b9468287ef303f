/*
 * Sends the DONATION_REQUEST call: Init stamps reqData with its api id and user info, Send makes
 * it the base requestData, and Recv finishes with EraseMe.
 */
using UnityEngine;

public class WAS_DONATION_REQUEST : WASPacketBase 
{
	public REQ_DONATION_REQUEST reqData = new REQ_DONATION_REQUEST ();

	public WAS_DONATION_REQUEST()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.DONATION_REQUEST;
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
