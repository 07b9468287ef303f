/*
 * Issues the CHECK_PLATFORM call; reqData is filled by Init and handed to the base by Send, and
 * Recv defers to the base before EraseMe.
 */
using UnityEngine;

public class WAS_CHECK_PLATFORM : WASPacketBase
{
	public REQ_CHECK_PLATFORM reqData = new REQ_CHECK_PLATFORM ();

	public WAS_CHECK_PLATFORM()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.CHECK_PLATFORM;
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
