/*
 * Queues spawn waves and fires them through waveCallback. IMMEDIATE waves are all fired at once by
 * SpawnImmediateType. After StartWave, Update counts down only the wave at the head of the queue
 * and fires it when its timer runs out or when no spawned waves are live. _Wave removes each fired
 * wave and counts the non-immediate ones in spawnedCount, and Despawn lowers that count, never
 * below zero.
 */
using System.Collections.Generic;
using UnityEngine;
using MAFIA;

public class WaveObject
{
    public SPAWN_WAVE_TYPE spawnType;
    public float appearTime;
    /// <summary>
    /// Countdown that starts at appearTime; only the head wave's countdown is reduced.
    /// </summary>
    public float remainTime;

    public SpawnInfoId spawnInfoId;
    public bool spawned;
}

public class WaveGenerator
{
    List<WaveObject> waveObjects = new List<WaveObject>();

    bool emptySpawnd = false;
    
    bool started;

    float time;

    int spawnedCount;   // spawned된 갯수를 가지고 있음.

    public System.Action<WaveObject> waveCallback;

    public void AddWave(SPAWN_WAVE_TYPE spawnType, float appearTime, SpawnInfoId spawnInfoId)
    {
        WaveObject obj = new WaveObject();

        obj.spawnType = spawnType;
        obj.appearTime = appearTime;
        obj.remainTime = appearTime;
        obj.spawnInfoId = spawnInfoId;
        obj.spawned = false;

        if (spawnType == SPAWN_WAVE_TYPE.IMMEDIATE) // 즉시 타입 중복 이슈 발생으로 즉시 타입도 단일로 수정해주었습니다. 
        {
            obj.spawnType = spawnType;
            // Immediate waves get zero delay; SpawnImmediateType fires them without looking at
            // timers.
            obj.appearTime = 0;
            obj.remainTime = 0;
            obj.spawnInfoId = spawnInfoId;
            obj.spawned = false;
            waveObjects.Add(obj);
        }
        else
        {
            waveObjects.Add(obj);
        }
    }

    public void StartWave()
    {
        started = true;
        time = 0;
    }

    /// <summary>
    /// Not gated by StartWave; any number of IMMEDIATE entries fire here, and none of them raise
    /// spawnedCount.
    /// </summary>
    public void SpawnImmediateType()
    {
        //즉시 타입은 바로 스폰 하면됨.
        for (int i = 0; i < waveObjects.Count; i++)
        {
            WaveObject waveobj = waveObjects[i];
            if (waveobj.spawnType == SPAWN_WAVE_TYPE.IMMEDIATE)
            {
                waveobj.remainTime = 0;
                waveobj.spawned = true;
                _Wave(waveobj);
                // _Wave removed the entry, so the index steps back to check the item that moved
                // into this slot; for example, [IMMEDIATE, DELAY, IMMEDIATE] fires both IMMEDIATE
                // entries and keeps DELAY.
                i--;
            }
        }
    }


    public void Update(float dt)
    {
        if (started == false)
            return;

        time += dt;
        _CheckWave(dt);
    }

    void _CheckWave(float dt)
    {
        if (waveObjects.Count > 0)
        {
            // Only the head counts down, so a wave's delay only starts once every wave ahead of it
            // has fired.
            WaveObject waveobj = waveObjects[0];
            waveobj.remainTime -= dt;
            
            // For example, a DELAY wave with appearTime 3 and dt 0.5 fires on the sixth update
            // while spawnedCount is above zero, but on the first update if spawnedCount is 0. An
            // IMMEDIATE entry left at the head fires here only when spawnedCount is 0.
            if (waveobj.spawned == false
                && (
                (waveobj.spawnType == SPAWN_WAVE_TYPE.DELAY && waveobj.remainTime <= 0) ||
                (waveobj.spawnType == SPAWN_WAVE_TYPE.CHAIN && waveobj.remainTime <= 0) ||
                (spawnedCount == 0)
                )
                )
            {
                waveobj.remainTime = 0;
                waveobj.spawned = true;

                _Wave(waveobj);
                _UpdateUI(waveobj);
            }
        }
    }

    void _UpdateUI(WaveObject waveOnject)
    {
    }

    void _Wave(WaveObject waveObj)
    {
        if (waveCallback != null)
        {
            waveCallback(waveObj);
        }
        // Immediate waves are not counted, so they never hold back the spawnedCount == 0 trigger.
        if(waveObj.spawnType != SPAWN_WAVE_TYPE.IMMEDIATE)
        {
            spawnedCount ++;
        }

        waveObjects.Remove(waveObj);
    }

    /// <summary>
    /// Floored at zero, so an extra Despawn cannot push the count below zero and delay the next
    /// wave's spawnedCount == 0 trigger.
    /// </summary>
    public void Despawn()
    {
        spawnedCount--;
        if(spawnedCount < 0)
        {
            spawnedCount = 0;
        }
    }
}
