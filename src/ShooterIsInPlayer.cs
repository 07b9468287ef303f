/*
 * Condition node that succeeds when at least one in-game player matches a player table id and is
 * on this unit's team. Both parameters are evaluated from the AI's working memory on every tick.
 * The matching players are gathered by the battle player manager through a filter lambda, and the
 * node only checks whether that list is non-empty.
 */
using RAIN.Representation;
using UnityEngine;
using MAFIA;
using System;
using MafiaPacket;

[RAIN.Action.RAINAction("Shooter/IsInPlayer")]
public class ShooterIsInPlayer : RAIN.Action.RAINAction
{
    public Expression bMyTeam = new Expression();
    public Expression sActionVariable = new Expression();

    bool _myTeam;
    int playerTableId;
    Shooter myUnit;

    public ShooterIsInPlayer()
    {
    }

    public override void Start(RAIN.Core.AI ai)
    {
    }

    public override ActionResult Execute(RAIN.Core.AI ai)
    {
        _Init(ai);

        return _IsIn(playerTableId) ? ActionResult.SUCCESS : ActionResult.FAILURE;
    }

    void _Init(RAIN.Core.AI ai)
    {
        if ( myUnit == null )
        {
            myUnit = ai.Body.GetComponent<Shooter>();
        }

        if (sActionVariable.IsValid)
        {
            // Re-evaluated on every tick, so the id follows changes in working memory.
            playerTableId = sActionVariable.Evaluate<int>(ai.DeltaTime, ai.WorkingMemory);
        }

        if (bMyTeam.IsValid)
        {
            _myTeam = bMyTeam.Evaluate<bool>(ai.DeltaTime, ai.WorkingMemory);
        }
    }

    bool _IsIn(int PlayerTableId)
    {
        int cnt = 0;

        // When bMyTeam evaluates to false, no search is made and cnt stays 0, so the node fails.
        if(_myTeam)
        {
            cnt = Singleton.Singleton<BattlePlayerManager>.Instance.GetIngamePlayer(
                new BattlePlayerManager.compareFn<MAFIA.Player>((MAFIA.Player p) =>
                {
                    // Players spawned as User or User_ai are skipped, so only other spawn types
                    // can match.
                    if( p.playerInfo.playerData.spawnType != SpawnTypeEnum.User
                        && p.playerInfo.playerData.spawnType != SpawnTypeEnum.User_ai )
                    {
                        if( p.playerInfo.playerData.playerTableId == PlayerTableId)
                        {
                            // Inside this branch _myTeam is true, so a player on the same team as
                            // this unit is counted.
                            if( p.playerInfo.playerData.teamNum == myUnit.player.playerInfo.playerData.teamNum)
                            {
                                return _myTeam;
                            }
                        }
                    }

                    return false;
                }
            )).Count;// 켓수
        }
        
        return cnt > 0 ? true : false;
    }
}
