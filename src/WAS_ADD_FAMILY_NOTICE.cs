/*
 * Wraps the ADD_FAMILY_NOTICE call: Init stamps the api id and user info into reqData, Send passes
 * reqData to the base as requestData, and Recv ends with EraseMe.
 */
using UnityEngine;

public class WAS_ADD_FAMILY_NOTICE : WASPacketBase 
{
	public REQ_ADD_FAMILY_NOTICE reqData = new REQ_ADD_FAMILY_NOTICE ();

	public WAS_ADD_FAMILY_NOTICE()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.ADD_FAMILY_NOTICE;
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
