/*
 * Sends the START_STORY_BATTLE request; Init sets _retryCount to 3 and stamps reqData, Send passes
 * it to the base, and Recv calls EraseMe.
 */
using UnityEngine;

public class WAS_START_STORY_BATTLE : WASPacketBase 
{
	public REQ_START_STORY_BATTLE reqData = new REQ_START_STORY_BATTLE ();

	public WAS_START_STORY_BATTLE()
		: base()
	{
	}

	override public void Init()
	{
		_retryCount = 3;

		reqData.api_id = WASPacket.WASAPI.START_STORY_BATTLE;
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
