/*
 * Sends the GET_RECOMMEND_FAMILY_LIST request, setting _retryCount to 3 in Init; reqData becomes
 * requestData in Send, and Recv defers to the base before EraseMe.
 */
using UnityEngine;

public class WAS_GET_RECOMMEND_FAMILY_LIST : WASPacketBase 
{
	public REQ_GET_RECOMMEND_FAMILY_LIST reqData = new REQ_GET_RECOMMEND_FAMILY_LIST ();

	public WAS_GET_RECOMMEND_FAMILY_LIST()
		: base()
	{
	}

	override public void Init()
	{
		_retryCount = 3;

		reqData.api_id = WASPacket.WASAPI.GET_RECOMMEND_FAMILY_LIST;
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
