/*
 * Sends the FAMILY_BATTLE_REQUEST_REMOVE request; Init must precede Send so reqData carries its
 * api id and user info, and Recv calls EraseMe after base.Recv.
 */
using UnityEngine;

public class WAS_FAMILY_BATTLE_REQUEST_REMOVE : WASPacketBase 
{
	public REQ_FAMILY_BATTLE_REQUEST_REMOVE reqData = new REQ_FAMILY_BATTLE_REQUEST_REMOVE ();

	public WAS_FAMILY_BATTLE_REQUEST_REMOVE()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.FAMILY_BATTLE_REQUEST_REMOVE;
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
