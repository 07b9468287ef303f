/*
 * A WAS_JOIN_CHALLENGE that only swaps the API id to GET_CHALLENGE_BOX_REWARD, inheriting its
 * payload, Send and Recv.
 */
using UnityEngine;

public class WAS_GET_CHALLENGE_BOX_REWARD : WAS_JOIN_CHALLENGE 
{
    public WAS_GET_CHALLENGE_BOX_REWARD()
        : base()
    {
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.GET_CHALLENGE_BOX_REWARD;

        InitReqDataUserInfo(reqData);
    }
}
