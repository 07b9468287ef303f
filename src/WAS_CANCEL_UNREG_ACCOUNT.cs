/*
 * Sends the CANCEL_UNREG_ACCOUNT request; reqData is public, so fields beyond the api id and user
 * info can be set on it between Init and Send.
 */
using UnityEngine;

public class WAS_CANCEL_UNREG_ACCOUNT : WASPacketBase
{
	public REQ_CANCEL_UNREG_ACCOUNT reqData = new REQ_CANCEL_UNREG_ACCOUNT ();

	public WAS_CANCEL_UNREG_ACCOUNT()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.CANCEL_UNREG_ACCOUNT;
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
