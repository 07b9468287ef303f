/*
 * Sends the SHOW_PACKAGE_POP request; Init calls base.Init before writing the api id and user info
 * into reqData, and Recv ends with EraseMe.
 */
using UnityEngine;

public class WAS_SHOW_PACKAGE_POP : WASPacketBase 
{
	public REQ_SHOW_PACKAGE_POP reqData = new REQ_SHOW_PACKAGE_POP ();

	public WAS_SHOW_PACKAGE_POP()
		: base()
	{
	}

	override public void Init()
	{
		base.Init ();

		reqData.api_id = WASPacket.WASAPI.SHOW_PACKAGE_POP;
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
