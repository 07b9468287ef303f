/*
 * Sends the LEAVE_FAMILY request; after success, PostSuccess calls RadioStation.MyATKChanged, the
 * same hook WAS_JOIN_FAMILY_REQUEST uses, while Recv calls EraseMe.
 */
using UnityEngine;

public class WAS_LEAVE_FAMILY : WASPacketBase
{
	public REQ_LEAVE_FAMILY reqData = new REQ_LEAVE_FAMILY ();

	public WAS_LEAVE_FAMILY()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.LEAVE_FAMILY;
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

	override public void PostSuccess()
	{
		RadioStation.MyATKChanged ();
	}
}
