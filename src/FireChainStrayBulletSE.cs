/*
 * Extends the chain projectile so that each flight end also fills a StatusEffectFireCaller with
 * the hit target, the nextSEIDs list and the NeedSendNet result, then sends it.
 */
using UnityEngine;
using System.Collections.Generic;
using Singleton;

public class FireChainStrayBulletSE : FireChainStrayBullet
{
    public StatusEffectFireCaller explosionScript;
    public List<MAFIA.NEXT_SE_SLOT> nextSEIDs = new List<MAFIA.NEXT_SE_SLOT>();

    public override void Explosion(SkillProjectile projectile)
    {
        base.Explosion(projectile);

        bool needSendNet = Singleton<BattlePlayerManager>.Instance.NeedSendNet(_actorCar.player);

        if (null != explosionScript)
        {
            // Cleared first so that targets from an earlier hop are not sent again.
            explosionScript.ClearData();
            explosionScript.nextSEIDs = nextSEIDs;
            explosionScript.SendNet = needSendNet;
            
            if (data.hitted)
            {
                if(_targetUnit != null)
                {
                    explosionScript.targets.Add(_targetUnit);
                }
            }

            explosionScript.Send();
        }
    }
}
