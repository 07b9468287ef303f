/*
 * Counts head shots in a streak. Each HitHead restarts a countTime timer and reports the new
 * count. When the timer runs out, the count goes back to zero and endHeadShotCallback fires.
 * Update must be called every frame to advance the timer.
 */
using UnityEngine;

public class HeadShotCounter
{
    private int _headShotCount = 0;

    public System.Action<int> headShotCallback;
    public System.Action endHeadShotCallback;

    public float countTime = 3.0f;

    MAFIA.mfTimer timer = new MAFIA.mfTimer();

    bool _endTimer = true;

    public int GetHeadShotCount
    {
        get
        {
            return _headShotCount;
        }
    }

    public void Init()
    {
        _headShotCount = 0;
        _ResetTimer();
    }

    public void Update(float dt)
    {
        if (_endTimer == false)
        {
            timer.Update(dt);
        }
    }

    void _ResetTimer()
    {
        _endTimer = false;
        timer.SetCallBack(_EndTimer);
        timer.Init(countTime);
        timer.StartTimer();
    }

    void _EndTimer()
    {
        _headShotCount = 0;
        _endTimer = false;
        timer.StopTimer();
        if (endHeadShotCallback != null)
        {
            endHeadShotCallback();
        }
    }

    public void HitHead()
    {
        // The timer restarts on every hit, so each hit extends the streak; quick hits report 1, 2,
        // then 3.
        _ResetTimer();

        _headShotCount += 1;

        if (headShotCallback != null)
        {
            headShotCallback(_headShotCount);
        }
    }
}
