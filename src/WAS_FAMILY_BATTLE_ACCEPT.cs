/*
 * Sends the FAMILY_BATTLE_ACCEPT request; unlike some sibling packets it leaves _retryCount at
 * whatever the base set, and Recv ends in EraseMe.
 */
using UnityEngine;

public class WAS_FAMILY_BATTLE_ACCEPT : WASPacketBase 
{
	public REQ_FAMILY_BATTLE_ACCEPT reqData = new REQ_FAMILY_BATTLE_ACCEPT ();

	public WAS_FAMILY_BATTLE_ACCEPT()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.FAMILY_BATTLE_ACCEPT;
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
