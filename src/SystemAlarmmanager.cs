/*
 * Keeps a queue of pending system alarms and shows them one at a time in a SystemAlarmPopup.
 * Alarms are built from master-table alarm data or raw messages, appended to _alarmList and
 * re-sorted by priority then due time; while the popup is closed, each addition restarts a
 * once-per-second _CheckAlarm poll. When the head alarm falls due and alarms are enabled,
 * _CheckAlarm hands it to the popup, removes it and stops polling; ResetAlarmSchedule closes the
 * popup and restarts polling for whatever remains. Nothing is shown until SetDisableAlarm(false)
 * or StartAlarmSchedule runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AlarmSchedule
{
    /// <summary>
    /// 우선 순위 
    /// 우선순위가 높을 수 록 바로 팝업을 띄움. 
    /// 0 : Now!
    /// </summary>
    public uint priority;
    /// <summary>
    /// 알람 아이콘
    /// </summary>
    public string iconName;
    /// <summary>
    /// Text shown in the popup, already localized or formatted.
    /// </summary>
    public string content;
    /// <summary>
    /// Seconds the popup is asked to stay up.
    /// </summary>
    public float duration;
    /// <summary>
    /// Non-zero only for alarms added with an explicit id; RefreshPVPBoxRewardAlarm removes every
    /// schedule with a non-zero id.
    /// </summary>
    public UInt32 id = 0;

    /// <summary>
    /// Moment the alarm falls due; compared with server time in _CheckAlarm and used as the
    /// tie-breaker between equal priorities.
    /// </summary>
    public System.DateTime time;


    /// <summary>
    /// Handed to the popup together with the popup data when the alarm is shown.
    /// </summary>
    public System.Action<PopupBase> endCallBack;

    public AlarmSchedule()
    {
    }

    /// <summary>
    /// Only icon, content and duration reach the popup; priority, id and time stay here.
    /// </summary>
    public SystemAlarmPopupData ToPopupData()
    {
        return new SystemAlarmPopupData(this.iconName, this.content, this.duration);
    }
}

public class SystemAlarmManager : Singleton.Singleton<SystemAlarmManager>
{
    /// <summary>
    /// Values serve as the first lookup key into the master alarm table.
    /// </summary>
    public enum SystemAlarmType : int
    {
        System = 10000,
        Donation = 10001,
        KickedFromFamily = 10002,
    }

    private TimeSpan remainTime;
    /// <summary>
    /// Kept sorted by _CompPriority, so index 0 is the next alarm to show.
    /// </summary>
    public List<AlarmSchedule> _alarmList = new List<AlarmSchedule>();

    /// <summary>
    /// Highest priority value that may be shown outside battle; AddSimpleAlarm gives its alarms
    /// this value.
    /// </summary>
    private const uint _ingameAlarmable = 1;

    /// <summary>
    /// While true, _CheckAlarm shows nothing even if polling runs.
    /// </summary>
    bool _disable = true;



    public void Start()
    {
        _disable = true;
    }

    public void SetDisableAlarm(bool disable)
    {
        // Enabling also re-sorts the queue and restarts polling if anything is queued.
        _disable = disable;

        if (!_disable)
        {
            _ResetAlarmSchedule();
        }
    }

    /// <summary>
    /// 시스템 알람 쓰레드 시작.
    /// </summary>
    public void StartAlarmSchedule()
    {
        SetDisableAlarm(false);
        // Alarms are enabled first, then the story box and family checks may queue alarms.
        RefreshStoryBoxRewardAlarm();

        CheckUserUserFamilyInfo();
    }

    public void CheckUserUserFamilyInfo()
    {
        // The kicked alarm fires only when the user has no family now but prefs record one; saving
        // index 0 afterwards keeps it from repeating.
        if (Singleton.Singleton<LocalUserData>.Instance.family == null
            && MafiaPlayerPrefs.WasInFamily(Singleton.Singleton<LocalUserData>.Instance.account_idx))
        {
            //패밀리에서 강퇴
            SystemAlarmManager.Instance.AddAlarm(SystemAlarmManager.SystemAlarmType.KickedFromFamily);
            MafiaPlayerPrefs.SaveUserFamilyIndex(Singleton.Singleton<LocalUserData>.Instance.account_idx, 0);
        }
    }

    /// <summary>
    /// 스토리 박스 보상 알람 갱신
    /// </summary>
    public void RefreshStoryBoxRewardAlarm()
    {
        // Next opening is the last opening plus the cooldown, e.g. 10:00 plus 3600 s gives 11:00;
        // if server time is still before that, alarm type 27 is scheduled for 11:00.
        System.DateTime nextopendatatime = (Singleton.Singleton<ScenarioManager>.Instance.LastOpenDateTime)
            .AddSeconds(Singleton.Singleton<GlobalValue>.Instance.story_box_cooltime_sec);

        bool hasBox = System.DateTime.Compare(Util.GetServerTime(), nextopendatatime) < 0;

        if (hasBox)
        {
            SystemAlarmManager.Instance.AddAlarm(27, 0, 0
                , nextopendatatime);
        }
    }

    public void RefreshPVPBoxRewardAlarm()
    {
        //리스트에서 펌프비 랭킹보상 알림 제거
        _alarmList.RemoveAll(x => x.id != 0);

        MasterData.WasObject_LeaguePvPBox box = Singleton.Singleton<LocalUserData>.Instance.GetOpeningPvPBox();

        if (box != null)
        {
            SystemAlarmManager.Instance.AddAlarm(
                (uint)21, box.league_pvp_box_grade, box.league_pvp_box_idx,
                box.league_pvp_box_openable_datetime);
        }
    }

    //알림.
    public void AddAlarm(SystemAlarmManager.SystemAlarmType type1, uint type2 = 0)
    {
        // Casts the enum to the alarm type, e.g. KickedFromFamily becomes 10002, with id 0 and due
        // now.
        AddAlarm((uint)type1, type2, 0, Util.GetServerTime());
    }

    public void AddAlarm(uint type1, uint type2, uint id, System.DateTime time)
    {
        MasterData.MasterSystemAlarm data = MasterTable.Instance.GetMasterSystemAlarm(type1, type2);

        // Unknown type pairs are dropped without queuing anything.
        if (null != data)
        {
            AlarmSchedule schedule = new AlarmSchedule();
            schedule.iconName = data.IconName;
            schedule.priority = data.Priority;
            schedule.duration = data.Duration;
            schedule.id = id;
            schedule.time = time;

            schedule.content = Localization.Get(data.Local_txt01);
            _alarmList.Add(schedule);
            _ResetAlarmSchedule();
        }
    }

    #region simpleAlarm

    /// <summary>
    /// 바탕 없이 단일 메세지만을 출력 :: "유틸리티 - 시스템 알림 메크로" 참고.
    /// </summary>
    public void AddSimpleAlarm(string msg, System.Action<PopupBase> endCallBack)
    {
        // Null or empty messages are ignored.
        if (false == string.IsNullOrEmpty(msg))
        {
            AlarmSchedule schedule = new AlarmSchedule();
            schedule.iconName = "UI_SystemAlarm_System";
            // Priority 1 passes the outside-battle check in _CheckAlarm.
            schedule.priority = _ingameAlarmable;
            schedule.duration = 2f;
            schedule.time = Util.GetServerTime();
            schedule.endCallBack = endCallBack;

            schedule.content = msg;
            _alarmList.Add(schedule);
            _ResetAlarmSchedule();
        }
    }

    public void AddSystemServerAlarm(uint type2, string message)
    {
        MasterData.MasterSystemAlarm data = MasterTable.Instance.GetMasterSystemAlarm(10000, type2);

        if (null != data)
        {
            AlarmSchedule schedule = new AlarmSchedule();
            schedule.iconName = data.IconName;
            schedule.priority = data.Priority;
            schedule.duration = data.Duration;
            schedule.time = Util.GetServerTime();

            // A non-zero type2 with a message formats the template with the parsed message parts,
            // type2 0 with a message shows the message as is, and no message shows the plain
            // template.
            if (type2 != 0 && !string.IsNullOrEmpty(message))
            {
                schedule.content = Localization.Format(data.Local_txt01, SystemAlarmParse(message));
            }
            else if (!string.IsNullOrEmpty(message))
            {
                schedule.content = message;
            }
            else
            {
                schedule.content = Localization.Get(data.Local_txt01);
            }

            _alarmList.Add(schedule);
            _ResetAlarmSchedule();
        }
    }

    public string[] SystemAlarmParse(string msg)
    {
        // Splits on '/', and each part containing '^' becomes the localized text of the piece
        // after its first '^', e.g. "A/^KEY/B" yields A, the text for KEY, and B; anything before
        // the '^' is dropped.
        string[] parseMsg = msg.Split('/');


        for (int i = 0; i < parseMsg.Length; i++)
        {
            if (parseMsg[i].Contains("^"))
            {
                string[] trimMsg = parseMsg[i].Split('^');
                parseMsg[i] = Localization.Get(trimMsg[1]);
            }
        }

        return parseMsg;
    }

    #endregion
    public void AddDonationAlarm(uint gunID, uint count, string from)
    {
        MasterData.MasterSystemAlarm data = MasterTable.Instance.GetMasterSystemAlarm(10001, 0);

        if (null != data)
        {
            MasterData.MasterGunInfo info = MasterTable.Instance.GetMasterGunInfo(gunID);
            // Both the donation alarm entry and the gun info must exist; the template gets the
            // gun's localized name, the count and the sender.
            if (null != info)
            {
                AlarmSchedule schedule = new AlarmSchedule();
                schedule.iconName = data.IconName;
                schedule.priority = data.Priority;
                schedule.duration = data.Duration;
                schedule.time = Util.GetServerTime();


                schedule.content = Localization.Format(data.Local_txt01, info.GetLocalName(), count.ToString(), from);
                _alarmList.Add(schedule);
                _ResetAlarmSchedule();
            }
        }
    }

    /// <summary>
    /// 스케쥴 초기화
    /// </summary>
    private void _ResetAlarmSchedule()
    {
        // An empty queue leaves polling as it is.
        if (0 < _alarmList.Count)
        {
            _alarmList.Sort(_CompPriority);

            // While the alarm popup is open, polling is not restarted; CancelInvoke first keeps
            // repeated calls from stacking several polls.
            if (!PopupManager.IsOpendPopup("SystemAlarmPopup"))
            {
                CancelInvoke("_CheckAlarm");
                InvokeRepeating("_CheckAlarm", 0, 1f);
            }
        }
    }

    private int _CompPriority(AlarmSchedule a1, AlarmSchedule a2)
    {
        // Lower priority values sort first, e.g. 1 before 3; equal priorities fall back to the
        // earlier due time.
        if (a1.priority == a2.priority)
        {
            return a1.time.CompareTo(a2.time);
        }

        return a1.priority.CompareTo(a2.priority);
    }

    private void _CheckAlarm()
    {
        if (!_disable
            && 0 < _alarmList.Count)
        {
            remainTime = Util.GetTimeDiffFromServer(_alarmList[0].time);

            // The head alarm is due once the returned difference is no longer positive.
            if (false == remainTime.TotalSeconds > 0)
            {
                MafiaDebug.Debug.Log("[SysAlarm]", string.Format("real time : {0}  message : {1} ", remainTime.TotalSeconds, _alarmList[0].iconName));

                // Outside battle, only alarms with priority up to 1 are shown, and a higher-valued
                // head closes an open alarm popup and stops polling; in battle, every due alarm is
                // shown.
                if (CEO.State.eBattle != Singleton.Singleton<CEO>.Instance.state)
                {
                    if (_alarmList[0].priority <= _ingameAlarmable)
                    {
                        _OpenAlarmPopup();
                    }
                    else if (PopupManager.IsOpendPopup("SystemAlarmPopup"))
                    {
                        _CloseAlarmPopup(true);
                    }
                }
                else
                {
                    _OpenAlarmPopup();
                }
            }
        }
    }

    private void _OpenAlarmPopup()
    {
        // Shows the head alarm, drops it from the queue and stops polling; polling restarts on the
        // next add while the popup is closed, or on ResetAlarmSchedule.
        PopupManager.UpdateData<SystemAlarmPopup>(_alarmList[0].ToPopupData(), _alarmList[0].endCallBack);
        _alarmList.RemoveAt(0);

        CancelInvoke("_CheckAlarm");
    }

    private void _CloseAlarmPopup(bool stopSchdule = false)
    {
        // Polling keeps running unless stopSchdule is true.
        PopupManager.Close<SystemAlarmPopup>();
        if (stopSchdule)
        {
            CancelInvoke("_CheckAlarm");
        }
    }

    public void ResetAlarmSchedule()
    {
        // The popup is closed in both cases; polling restarts at once, every second, only when
        // alarms remain.
        if (0 < _alarmList.Count)
        {
            _CloseAlarmPopup();
            CancelInvoke("_CheckAlarm");
            InvokeRepeating("_CheckAlarm", 0, 1f);
        }
        else
        {
            _CloseAlarmPopup();
        }
    }
}
