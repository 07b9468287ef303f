/*
 * Sends the KICK_FAMILY_MEMBER request: Init stamps reqData with its api id and user info, Send
 * makes it requestData, and Recv calls EraseMe after the base handling.
 */
using UnityEngine;

public class WAS_KICK_FAMILY_MEMBER : WASPacketBase 
{
	public REQ_KICK_FAMILY_MEMBER reqData = new REQ_KICK_FAMILY_MEMBER ();

	public WAS_KICK_FAMILY_MEMBER()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.KICK_FAMILY_MEMBER;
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
