/*
 * Sends the GET_FAMILY_LIST request following the shared flow: stamp reqData in Init, hand it over
 * in Send, and call EraseMe after base.Recv.
 */
using UnityEngine;

public class WAS_GET_FAMILY_LIST : WASPacketBase
{
	public REQ_GET_FAMILY_LIST reqData = new REQ_GET_FAMILY_LIST ();

	public WAS_GET_FAMILY_LIST()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.GET_FAMILY_LIST;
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
