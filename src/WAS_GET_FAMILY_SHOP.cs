/*
 * Sends the GET_FAMILY_SHOP request with _retryCount set to 3 in Init before reqData is stamped,
 * then calls EraseMe after base.Recv.
 */
using UnityEngine;

public class WAS_GET_FAMILY_SHOP : WASPacketBase 
{
	public REQ_GET_FAMILY_SHOP reqData = new REQ_GET_FAMILY_SHOP ();

	public WAS_GET_FAMILY_SHOP()
		: base()
	{
	}

	override public void Init()
	{
		_retryCount = 3;

		reqData.api_id = WASPacket.WASAPI.GET_FAMILY_SHOP;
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
