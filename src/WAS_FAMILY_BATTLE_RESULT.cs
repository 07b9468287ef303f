/*
 * Sends the FAMILY_BATTLE_RESULT request, setting _retryCount to 3 in Init and then stamping
 * reqData; on receipt it calls EraseMe after the base step.
 */
using UnityEngine;

public class WAS_FAMILY_BATTLE_RESULT : WASPacketBase 
{
	public REQ_FAMILY_BATTLE_RESULT reqData = new REQ_FAMILY_BATTLE_RESULT ();

	public WAS_FAMILY_BATTLE_RESULT()
		: base()
	{
	}

	override public void Init()
	{
		_retryCount = 3;

		reqData.api_id = WASPacket.WASAPI.FAMILY_BATTLE_RESULT;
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
