/*
 * Sends the MIGRATION_PLATFORM request: reqData is stamped in Init and set as requestData in Send,
 * and Recv calls base.Recv before EraseMe.
 */
using UnityEngine;

public class WAS_MIGRATION_PLATFORM : WASPacketBase
{
	public REQ_MIGRATION_PLATFORM reqData = new REQ_MIGRATION_PLATFORM ();

	public WAS_MIGRATION_PLATFORM()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.MIGRATION_PLATFORM;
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
