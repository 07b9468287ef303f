/*
 * Sends the GET_TUTORIAL_BOT_INFO request; unlike the AI bot packet it leaves _retryCount
 * untouched, and Recv calls EraseMe after base.Recv.
 */
using UnityEngine;

public class WAS_GET_TUTORIAL_BOT_INFO : WASPacketBase 
{
	public REQ_GET_TUTORIAL_BOT_INFO reqData = new REQ_GET_TUTORIAL_BOT_INFO ();

	public WAS_GET_TUTORIAL_BOT_INFO()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.GET_TUTORIAL_BOT_INFO;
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
