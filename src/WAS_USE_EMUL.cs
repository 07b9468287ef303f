/*
 * Sends the USE_EMUL request; reqData is stamped in Init and set as requestData in Send, and Recv
 * finishes with EraseMe.
 */
using UnityEngine;

public class WAS_USE_EMUL : WASPacketBase
{
	public REQ_USE_EMUL reqData = new REQ_USE_EMUL ();
	public WAS_USE_EMUL()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.USE_EMUL;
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
