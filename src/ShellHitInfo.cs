/*
 * Queues the per-shot hit records of one shell in the order they were added, together with the
 * shell's index, shot time and a done flag. Peek and DeQueue return null on an empty queue instead
 * of throwing. ClearAllButFirst keeps only the oldest record.
 */
using MAFIA;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShellHitInfo
{
    public bool isDone = false;
    public float shotTime;
    public int index;
    public Queue<ShotHitInfo> shotHitInfos = new Queue<ShotHitInfo>();

    public void AddShotHitInfo(ShotHitInfo shotinfo)
    {
        // No null check here, so a null record is queued and later returned by Peek or DeQueue.
        this.shotHitInfos.Enqueue(shotinfo);
    }

    public void AddShotHitInfo(HitBox hb, RaycastHit rc, Ray r, MafiaPacket.DefenseTypeEnum d)
    {
        ShotHitInfo newHitInfo = new ShotHitInfo(hb, rc, r, d);
        shotHitInfos.Enqueue(newHitInfo);
    }

    public void AddShotHitInfo(HitBox hb, RaycastHit rc, Ray r, MafiaPacket.DefenseTypeEnum d, Player player, BulletGun gun, Vector2 bulletBoardHitPosition)
    {
        ShotHitInfo newHitInfo = new ShotHitInfo(hb, rc, r, d, player, gun, bulletBoardHitPosition);
        shotHitInfos.Enqueue(newHitInfo);
    }

    public ShotHitInfo DeQueueHitInfo()
    {
        if (shotHitInfos.Count <= 0)
            return null;

        return shotHitInfos.Dequeue();
    }

    public ShotHitInfo PeekHitInfo()
    {
        if (shotHitInfos.Count <= 0)
            return null;

        return shotHitInfos.Peek();
    }


    public void Clear()
    {
        shotHitInfos.Clear();
    }

    public void ClearAllButFirst()
    {
        if(shotHitInfos.Count > 0)
        {
            // For example, a queue of [a,b,c] becomes [a].
            var firstShot = shotHitInfos.Dequeue();
            shotHitInfos.Clear();
            shotHitInfos.Enqueue(firstShot);
        }
    }

}
