/*
 * Buffers bullet results for one gun and sends them to the battle server as a single shoot packet.
 * Add queues bullets and records the latest shot time. The count methods either overwrite or
 * accumulate the bullet and spend totals. SendDamagePacket sends only when no battle manager
 * exists or the battle is in the Duel state.
 */
using System.Collections.Generic;
using MafiaPacket;

public class DamagePreprocessor
{
    private uint gunID;
    private int bulletCount;
    private int bulletSpendCount;

    private List<BulletUnit> sendShootInfos =
        new List<BulletUnit>(30);

    public float LastPreprocessShotTime { get; set; }

    /// <summary>
    /// Replaces rather than adds, so counts gathered since the last send are discarded.
    /// </summary>
    public void SetUsedBulletCount(int count, int spendCount, uint gunId)
    {
        gunID = gunId;
        bulletCount = count;
        bulletSpendCount = spendCount;
    }

    public void Add(BulletUnit data)
    {
        sendShootInfos.Add(data);
        LastPreprocessShotTime = data.shot_time;
    }

    /// <summary>
    /// Example: SetUsedBulletCount(3, 1, id) then AddUsedBulletCount(2, 1, id) makes the next
    /// packet report 5 units and 2 spent.
    /// </summary>
    public void AddUsedBulletCount(int count, int spendCount, uint gunId)
    {
        gunID = gunId;
        bulletCount += count;
        bulletSpendCount += spendCount;
    }

    /// <summary>
    /// Clears only the queued bullets; the counts and gun id stay for the next send.
    /// </summary>
    public void Reset()
    {
        sendShootInfos.Clear();
    }

    public void SendDamagePacket(Unit unit)
    {
        var serverClient =
                Singleton.Singleton<BattleServerClient>.Instance;

        var managerHolder =
            Singleton.Singleton<GameManager>.Instance.
            battleSceneManagerHolder;

        if (managerHolder.GetManager == null
            || managerHolder.GetManager.battleState == MAFIA.BattleState.Duel)
        {
            // With nothing queued, no packet is built and the accumulated counts carry over to a
            // later send.
            if (sendShootInfos.Count > 0)
            {
                var packet = new BulletInfo();
                packet.gun_id = (int)gunID;
                packet.unit_count = bulletCount;
                packet.spend_count = bulletSpendCount;

                for (int i = 0; i < sendShootInfos.Count; ++i)
                {
                    packet.unit_list.Add(sendShootInfos[i]);
                }

                sendShootInfos.Clear();
                bulletCount = 0;
                bulletSpendCount = 0;

                serverClient.sendPacketHandler.SendShoot(unit, packet);
                MafiaDebug.Debug.Log("[HPSync]", " send count : " + packet.unit_count);
            }
        }
    }
}
