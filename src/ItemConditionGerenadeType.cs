/*
 * Item condition that becomes usable after a random delay. Init or ReSet draws a goal time between
 * the min and max and starts a timer. The timer's callback turns IsCanUse true until the next
 * ReSet. The timer advances only when this class's Update is called with the frame delta.
 */
using System;
using UnityEngine;
using MAFIA;

public class ItemConditionGerenadeType :ItemConditionBase
{
    private mfTimer timer = new mfTimer();
    private float maxTime = 0f;
    private float minTime = 0f;
    private float goalTime = 0f;
    private bool ret = false;

    public ItemConditionGerenadeType()
    {
        
    }

    public void Update(float dt)
    {
        timer.Update(dt);
    }

    /// <summary>
    /// The arguments arrive as max first, then min.
    /// </summary>
    public void Init(float conditionMaxTime, float conditionMinTime)
    {
        minTime = conditionMinTime;
        maxTime = conditionMaxTime;
        goalTime = UnityEngine.Random.Range( minTime, maxTime );
        timer.Init( goalTime );
        timer.StartTimer();
        timer.SetCallBack( _OnTime );  
        ret = false;
    }

    public void ReSet()
    {
        goalTime = UnityEngine.Random.Range(minTime, maxTime);
        timer.Init(goalTime);
        timer.StartTimer();
        timer.SetCallBack(_OnTime);
        ret = false;
    }

    public override bool IsCanUse()
    {
        return ret;
    }

    private void _OnTime() {
        ret = true;
    }
}
