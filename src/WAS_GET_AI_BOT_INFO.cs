/*
 * Sends the GET_AI_BOT_INFO request with _retryCount at 3; reqData gets its api id and user info
 * in Init and becomes requestData in Send.
 */
using UnityEngine;
using MafiaDebug;

public class WAS_GET_AI_BOT_INFO : WASPacketBase
{
	public REQ_GET_AI_BOT_INFO reqData = new REQ_GET_AI_BOT_INFO ();

	public WAS_GET_AI_BOT_INFO()
		: base()
	{
	}

	override public void Init()
	{
		_retryCount = 3;

		reqData.api_id = WASPacket.WASAPI.GET_AI_BOT_INFO;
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
