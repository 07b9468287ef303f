/*
 * Produces an endless random wander inside a rectangle 2 wide and 0.8 high. Each target goes to a
 * SquidMoventAgent, and the agent's wait-done callback calls GenNext again, so a new target is
 * made only after the previous one is reached and waited out. Positions scale with the runner's
 * stat Distance, which is 0 for the local player or when stats are missing, and that pins the
 * point at the origin.
 */
using UnityEngine;

public class SquidZoneMovementPositiontGenerator
{
    public TrackSquidBehaviour Owner;

    float right = 1f;
    float left = -1f;

    float top = 0.4f;
    float bottom = -0.4f;

    SquidMoventAgent agent = new SquidMoventAgent();

    Vector2 oldGenPos = Vector2.zero;

    public void Init(TrackSquidBehaviour owner)
    {
        Owner = owner;
        agent.Init(owner);

        GenNext();
    }

    void GenNext()
    {
        var x = Random.Range(0.7f, 1f);
        var y = Random.Range(-1f, 1f);
        // Only the sign of this draw is used, to flip x to either side.
        var sign = Random.Range(-1f, 1f);

        var newGenPos = new Vector2(x, y);

        float distance = agent.Owner.getRunner.stat == null ? 0 : (float)agent.Owner.getRunner.stat.NowCarStat.Distance;
        if (agent.Owner.getRunner.isLocalPlayer)
        {
            distance = 0f;
        }
            

        newGenPos = newGenPos * distance;
        newGenPos.x *= (sign > 0 ? 1f : -1f);

        _FixRectPoint(ref newGenPos);
        agent.AddWayPoint(newGenPos);

        agent.callbackNeedNextPos = GenNext;

        agent.Start();

        oldGenPos = newGenPos;
    }

    /// <summary>
    /// Treats the new point as an offset from the previous one. oldGenPos is unscaled back to the
    /// -1..1 range and added, a coordinate past ±1 wraps by 2 × distance, and the result is
    /// rescaled to half width and half height. With distance 1, an old y of 0.2 (0.5 normalized)
    /// plus a new y of 0.8 gives 1.3, which wraps to -0.7 and is stored as -0.28.
    /// </summary>
    void _FixRectPoint(ref Vector2 pos)
    {
        var width = right - left;
        var height = top - bottom;

        float distance = agent.Owner.getRunner.stat == null ? 0 : (float)agent.Owner.getRunner.stat.NowCarStat.Distance;
        if (agent.Owner.getRunner.isLocalPlayer)
        {
            distance = 0f;
        }
            

        pos.x += oldGenPos.x * 2f / width;
        pos.y += oldGenPos.y * 2f / height;

        if (pos.y > 1f)
            pos.y -= distance * 2;
        else if (pos.y < -1f)
            pos.y += distance * 2;

        if (pos.x > 1f)
            pos.x -= distance * 2;
        else if (pos.x < -1f)
            pos.x += distance * 2;

        pos.x *= (right - left) / 2;
        pos.y *= (top - bottom) / 2;
    }

    public void Update(float dt)
    {
        agent.Update(dt);
    }
    public float GetPosX() { return agent.GetPosX(); }
    public float GetPosY() { return agent.GetPosY(); }
}
