/*
 * Delays fire calls until their time comes. Add stores the delay as an absolute time, now plus
 * playTime, and Update must be called repeatedly to pass every due entry to callback.
 * fireNetComponent only carries the arguments for one such call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class fireNetComponent
{
    public float playTime;
    public float bulletCheckerX;
    public float bulletCheckerY;
    public int shootCountInSameTime;
    public HitBox realHitBox;
    public float pinpointDamageRatio;

    public fireNetComponent(float _playTime, float _bulletCheckerX, float _bulletCheckerY, int _shootCountInSameTime, HitBox _realHitBox, float _pinpointDamageRatio)
    {
        playTime = _playTime;
        bulletCheckerX = _bulletCheckerX;
        bulletCheckerY = _bulletCheckerY;
        shootCountInSameTime = _shootCountInSameTime;
        realHitBox = _realHitBox;
        pinpointDamageRatio = _pinpointDamageRatio;
    }
}

public class fireNetInfo
{
    public delegate void FireCallBack(float bulletCheckerX, float bulletCheckerY, int shootCountInSameTime, HitBox realHitBox, float pinpointDamageRatio);
    public FireCallBack callback;
    public Queue<fireNetComponent> fireInfo = new Queue<fireNetComponent>();

    public void Update()
    {
        if (fireInfo.Count <= 0)
            return;

        fireNetComponent fireComponent = fireInfo.Peek();
        // Only the front entry is checked, so an entry due later that sits in front holds back
        // entries behind it that are already due.
        if (fireComponent.playTime <= Time.time)
        {
            fireInfo.Dequeue();
            // With no callback set, due entries are still removed and dropped.
            if (callback != null)
            {
                callback(fireComponent.bulletCheckerX, fireComponent.bulletCheckerY, fireComponent.shootCountInSameTime, fireComponent.realHitBox, fireComponent.pinpointDamageRatio);
            }
            // Recursion handles every due entry in one call, one stack frame per entry. For
            // example, after Add(0.5) at time 10, a call at 10.4 does nothing and a call at 10.6
            // fires.
            Update();
        }
    }

    public void Add(float playTime, float bulletCheckerX, float bulletCheckerY, int shootCountInSameTime, HitBox realHitBox, float pinpointDamageRatio)
    {
        // Time.time makes playTime absolute, so Update compares it straight with the current time.
        fireNetComponent fireComponent = new fireNetComponent(playTime + Time.time, bulletCheckerX, bulletCheckerY, shootCountInSameTime, realHitBox, pinpointDamageRatio);
        fireInfo.Enqueue(fireComponent);
    }

    public bool IsEmpty()
    {
        return fireInfo.Count <= 0;
    }

    public void Clear()
    {
        fireInfo.Clear();
    }

    public void ClearAllButFirst()
    {
        if (fireInfo.Count > 0)
        {
            // For example, entries [a,b,c] become [a], keeping the pending shot at the front.
            fireNetComponent firstShellHitInfo = fireInfo.Dequeue();
            fireInfo.Clear();
            fireInfo.Enqueue(firstShellHitInfo);
        }
    }
}
