/*
 * Sends the START_PVP request; Init stamps reqData, Send makes it requestData, and Recv calls
 * EraseMe after the base handling.
 */
using UnityEngine;

public class WAS_START_PVP : WASPacketBase 
{
	public REQ_START_PVP reqData = new REQ_START_PVP ();

	public WAS_START_PVP()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.START_PVP;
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
