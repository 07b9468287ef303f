/*
 * Sends a request whose api id is GET_DAILY_FP_INFO, not an id matching the class name; otherwise
 * it stamps reqData, sends it and calls EraseMe.
 */
using UnityEngine;

public class WAS_GET_FAMILY_POINT_INFO : WASPacketBase 
{
	public REQ_GET_FAMILY_POINT_INFO reqData = new REQ_GET_FAMILY_POINT_INFO ();

	public WAS_GET_FAMILY_POINT_INFO()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.GET_DAILY_FP_INFO;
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
