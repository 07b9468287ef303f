/*
 * Sends the BUY_FAMILY_SHOP_ITEM request: Init fills reqData with its api id and user info, which
 * must happen before Send hands reqData to the base.
 */
using UnityEngine;

public class WAS_BUY_FAMILY_SHOP_ITEM : WASPacketBase 
{
	public REQ_BUY_FAMILY_SHOP_ITEM reqData = new REQ_BUY_FAMILY_SHOP_ITEM ();

	public WAS_BUY_FAMILY_SHOP_ITEM()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.BUY_FAMILY_SHOP_ITEM;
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
