/*
 * Sends the BUY_BOX request from reqData and calls EraseMe after the base receive step;
 * PostSuccess then broadcasts a currency update.
 */
using UnityEngine;

public class WAS_BUY_BOX : WASPacketBase
{
	public REQ_BUY_BOX reqData = new REQ_BUY_BOX ();

	public WAS_BUY_BOX()
		: base()
	{
	}

	override public void Init()
	{
		// Base setup runs before the api id and user info are written into reqData.
		base.Init ();

		reqData.api_id = WASPacket.WASAPI.BUY_BOX;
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
		RadioStation.CurrencyUpdated ();
	}
}
