/*
 * Sends the GET_FAMILY_NOTICE request; since reqData is public, further fields can be set on it
 * between Init and Send, and Recv ends in EraseMe.
 */
using UnityEngine;

public class WAS_GET_FAMILY_NOTICE : WASPacketBase 
{
	public REQ_GET_FAMILY_NOTICE reqData = new REQ_GET_FAMILY_NOTICE ();

	public WAS_GET_FAMILY_NOTICE()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.GET_FAMILY_NOTICE;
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
