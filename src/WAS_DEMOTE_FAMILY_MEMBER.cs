/*
 * Sends the DEMOTE_FAMILY_MEMBER request; reqData is public, so other fields can be set on it
 * after Init stamps the api id and user info and before Send.
 */
using UnityEngine;

public class WAS_DEMOTE_FAMILY_MEMBER : WASPacketBase
{
	public REQ_DEMOTE_FAMILY_MEMBER reqData = new REQ_DEMOTE_FAMILY_MEMBER ();

	public WAS_DEMOTE_FAMILY_MEMBER()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.DEMOTE_FAMILY_MEMBER;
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
