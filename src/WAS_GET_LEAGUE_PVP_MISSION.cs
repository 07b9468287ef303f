/*
 * Sends the GET_LEAGUE_PVP_MISSION request; Init first runs base.Init and then writes the api id
 * and user info into reqData, and Recv ends with EraseMe.
 */
using UnityEngine;

public class WAS_GET_LEAGUE_PVP_MISSION : WASPacketBase 
{
	public REQ_GET_LEAGUE_PVP_MISSION reqData = new REQ_GET_LEAGUE_PVP_MISSION ();

	public WAS_GET_LEAGUE_PVP_MISSION()
		: base()
	{
	}

	override public void Init()
	{
		base.Init ();
		
		reqData.api_id = WASPacket.WASAPI.GET_LEAGUE_PVP_MISSION;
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
