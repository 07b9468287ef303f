/*
 * Sends the SEARCH_FAMILY request; any further fields go on the public reqData between Init and
 * Send, and Recv calls EraseMe.
 */
using UnityEngine;

public class WAS_SEARCH_FAMILY : WASPacketBase 
{
	public REQ_SEARCH_FAMILY reqData = new REQ_SEARCH_FAMILY ();

	public WAS_SEARCH_FAMILY()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.SEARCH_FAMILY;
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
