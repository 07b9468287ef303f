/*
 * Makes the stray-bullet explosion trigger status effects. Explosion resets the attached
 * StatusEffectFireCaller and hands it nextSEIDs. When this client must send for the actor's
 * player, it fills the caller's targets with units caught around the projectile and enables
 * sending; otherwise it sets SendNet false, so the following Send returns without sending.
 */
using System.Collections.Generic;
using UnityEngine;
using MAFIA;
using Singleton;

public class FireStrayBulletSE : FireStrayBullet
{
    public StatusEffectFireCaller explosionScript;
    public List<NEXT_SE_SLOT> nextSEIDs = new List<NEXT_SE_SLOT>();

    public override void Explosion(SkillProjectile projectile)
    {
        // With no caller assigned, the explosion does nothing.
        if(explosionScript != null)
        {
            explosionScript.ClearData();
            // The list itself is assigned, so the caller and this component share one list object.
            explosionScript.nextSEIDs = nextSEIDs;
            if (Singleton<BattlePlayerManager>.Instance.NeedSendNet(_actorCar.player))
            {
                explosionScript.SendNet = true;
                Unit[] explosionedTargets = _GetExplosionTargets(projectile);
                for(int i = 0; i < explosionedTargets.Length; ++i)
                {
                    explosionScript.targets.Add(explosionedTargets[i]);
                }
            }
            else
            {
                explosionScript.SendNet = false;
            }
            explosionScript.Send();
        }
    }


    protected Unit[] _GetExplosionTargets(SkillProjectile projectile)
    {
        if (projectile == null || _targetUnit == null)
            return null;

        Vector3 explosionPosition = projectile.transform.position;
        float explosionSize = projectile.explosionSize;
        Player targetPlayer = _targetUnit.player;
        int playerId = targetPlayer.playerInfo.playerData.player_id;
        // The radius is half of explosionSize; for example, a size of 4 gives a sphere of radius 2
        // around the projectile.
        Collider[] hits = Physics.OverlapSphere(explosionPosition,explosionSize * 0.5f);
        List<Unit> results = new List<Unit>();

        if (hits != null)
        {
            for (int i = 0; i < hits.Length; ++i)
            {
                HitBox hitbox = hits[i].GetComponent<HitBox>();
                if (hitbox != null)
                {
                    // Only hitboxes owned by the same player as the original target count, so only
                    // that player's units are collected.
                    if (hitbox.Owner.player.playerInfo.playerData.player_id == playerId)
                    {
                        // A unit with several hitboxes inside the sphere is added once, matched by
                        // unit id; the Count test just skips the search on an empty list.
                        if ((results.Count <= 0) || (false == results.Exists(p => p.unitBaseInfo.nUnitId == hitbox.Owner.unitBaseInfo.nUnitId)))
                        {
                            results.Add(hitbox.Owner);
                        }
                    }
                }
            }
        }

        return results.ToArray();
    }
}
