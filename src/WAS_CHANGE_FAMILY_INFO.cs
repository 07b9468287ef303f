/*
 * Sends the CHANGE_FAMILY_INFO request: Init writes the api id and user info into reqData, Send
 * installs reqData as the base requestData, and Recv ends in EraseMe.
 */
using UnityEngine;

public class WAS_CHANGE_FAMILY_INFO : WASPacketBase
{
	public REQ_CHANGE_FAMILY_INFO reqData = new REQ_CHANGE_FAMILY_INFO ();

	public WAS_CHANGE_FAMILY_INFO()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.CHANGE_FAMILY_INFO;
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
