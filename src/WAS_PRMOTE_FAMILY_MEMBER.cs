/*
 * Sends the PRMOTE_FAMILY_MEMBER request; Init copies that enum value into reqData along with user
 * info, Send hands reqData to the base, and Recv calls EraseMe.
 */
using UnityEngine;

public class WAS_PRMOTE_FAMILY_MEMBER : WASPacketBase 
{
	public REQ_PRMOTE_FAMILY_MEMBER reqData = new REQ_PRMOTE_FAMILY_MEMBER ();

	public WAS_PRMOTE_FAMILY_MEMBER()
		: base()
	{
	}

	override public void Init()
	{
		reqData.api_id = WASPacket.WASAPI.PRMOTE_FAMILY_MEMBER;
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
