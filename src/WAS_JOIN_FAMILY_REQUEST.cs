/*
 * Sends the JOIN_FAMILY_REQUEST request and, in PostSuccess, calls RadioStation.MyATKChanged
 * rather than a currency update; reqData is stamped in Init and handed over in Send.
 */
using UnityEngine;

public class WAS_JOIN_FAMILY_REQUEST : WASPacketBase 
{
	public REQ_JOIN_FAMILY_REQUEST reqData = new REQ_JOIN_FAMILY_REQUEST ();

	public WAS_JOIN_FAMILY_REQUEST()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.JOIN_FAMILY_REQUEST;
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

	override public void PostSuccess()
	{
		RadioStation.MyATKChanged ();
	}
}
