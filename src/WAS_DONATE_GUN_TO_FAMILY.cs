/*
 * Sends the DONATE_GUN_TO_FAMILY request and, through PostSuccess, triggers
 * RadioStation.CurrencyUpdated; Init must run before Send so reqData carries its api id and user
 * info.
 */
using UnityEngine;

public class WAS_DONATE_GUN_TO_FAMILY : WASPacketBase
{
	public REQ_DONATE_GUN_TO_FAMILY reqData = new REQ_DONATE_GUN_TO_FAMILY ();

	public WAS_DONATE_GUN_TO_FAMILY()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.DONATE_GUN_TO_FAMILY;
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
