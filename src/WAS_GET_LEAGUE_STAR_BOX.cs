/*
 * Requests GET_LEAGUE_STAR_BOX. Recv does nothing of its own beyond calling EraseMe after
 * base.Recv, so it adds no response handling.
 */
using UnityEngine;

public class WAS_GET_LEAGUE_STAR_BOX : WASPacketBase 
{
    public REQ_GET_LEAGUE_STAR_BOX reqData = new REQ_GET_LEAGUE_STAR_BOX();
    
    public WAS_GET_LEAGUE_STAR_BOX()
        : base()
    { 
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.GET_LEAGUE_STAR_BOX;

        InitReqDataUserInfo(reqData);
    }

    public override void Send(bool loadingIndicator = true) 
    {
        requestData = reqData;
        base.Send(loadingIndicator);
    }
    
    public override void Recv() 
    {
        base.Recv();
        EraseMe();
    }
}
