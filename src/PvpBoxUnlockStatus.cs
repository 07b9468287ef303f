/*
 * Shows an opening PvP box. While its openable time is still ahead, Update counts down and shows
 * the gem price to finish now. When time runs out, it raises PvPBoxUpdate so the slots redraw.
 */
using System;
using UnityEngine;

public class PvpBoxUnlockStatus : PvpBoxStatus
{
    public UILabel labelTime;
    public UILabel labelGemPrice;
    public ObjectSelector getRewardSelector;

    private DateTime _openTime;
    private bool _needUpdate;

    private enum BoxUnLockStatus
    {
        Opening,
        GetReward,
    }

    public override void UpdatePvpBox(MasterData.WasObject_LeaguePvPBox pvpBox)
    {
        boxIconObject.transform.localScale = boxScale;
        _openTime = pvpBox.league_pvp_box_openable_datetime;
        // A box that can already be opened goes straight to the reward view, with no ticking.
        if (Util.GetTimeDiffFromServer(_openTime).TotalSeconds > 0)
        {
            getRewardSelector.Select((int)BoxUnLockStatus.Opening);
            _needUpdate = true;
        }
        else _UpdateGetReward();
    }

    void OnDisable()
    {
        // Ticking stops while hidden, and the next UpdatePvpBox starts it again.
        _needUpdate = false;
    }

    void Update()
    {
        if (_needUpdate) _UpdateTime();
    }

    void _UpdateTime()
    {
        var time = Util.GetTimeDiffFromServer(_openTime);
        if (time.TotalSeconds > 0)
        {
            labelTime.text = PluginUtil.TimeToString(time, 2);
            uint gem = GlobalValue.Instance.GetPvPBoxCoolTimeGem(time);
            labelGemPrice.text = gem.ToString("N0");
        }
        else
        {
            // The flag is cleared before the event so the event is raised only once.
            _needUpdate = false;
            RadioStation.PvPBoxUpdate();
        }
    }

    void _UpdateGetReward()
    {
        getRewardSelector.Select((int)BoxUnLockStatus.GetReward);
        _needUpdate = false;
    }
}
