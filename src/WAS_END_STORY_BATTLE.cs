/*
 * Sends the END_STORY_BATTLE request from reqData; Init sets _retryCount to 3 before stamping it,
 * and Recv calls EraseMe after the base handling.
 */
using UnityEngine;

public class WAS_END_STORY_BATTLE : WASPacketBase 
{
	public REQ_END_STORY_BATTLE reqData = new REQ_END_STORY_BATTLE ();

	public WAS_END_STORY_BATTLE()
		: base()
	{
	}

	override public void Init()
	{
		_retryCount = 3;

		reqData.api_id = WASPacket.WASAPI.END_STORY_BATTLE;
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
