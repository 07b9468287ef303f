/*
 * Sends the FAMILY_BATTLE_REQUEST call: Init fills the api id and user info in reqData without
 * calling base.Init, Send passes reqData on, and Recv calls EraseMe.
 */
using UnityEngine;

public class WAS_FAMILY_BATTLE_REQUEST : WASPacketBase 
{
	public REQ_FAMILY_BATTLE_REQUEST reqData = new REQ_FAMILY_BATTLE_REQUEST ();

	public WAS_FAMILY_BATTLE_REQUEST()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.FAMILY_BATTLE_REQUEST;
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
