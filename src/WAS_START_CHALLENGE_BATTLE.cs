/*
 * A WAS_JOIN_CHALLENGE whose Init tags the inherited reqData with START_CHALLENGE_BATTLE instead.
 * Everything else is inherited.
 */
using UnityEngine;

public class WAS_START_CHALLENGE_BATTLE : WAS_JOIN_CHALLENGE 
{
    public WAS_START_CHALLENGE_BATTLE()
        : base()
    {
    }
    
    public override void Init() 
    {
        reqData.api_id = WASPacket.WASAPI.START_CHALLENGE_BATTLE;

        InitReqDataUserInfo(reqData);
    }
}
