/*
 * Sends the UNREG_ACCOUNT request: Init writes the api id and user info into reqData, Send hands
 * it over, and Recv runs base.Recv then EraseMe.
 */
using UnityEngine;

public class WAS_UNREG_ACCOUNT : WASPacketBase
{
	public REQ_UNREG_ACCOUNT reqData = new REQ_UNREG_ACCOUNT ();

	public WAS_UNREG_ACCOUNT()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.UNREG_ACCOUNT;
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
