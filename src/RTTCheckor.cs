/*
 * Measures round-trip time to the battle server at most once per checkHourPeriod hours and reports
 * it to the WAS. CheckRTT splits the address and compares the saved PreRTTCheckTime with server
 * time. _SendRTT connects, sends the check from the join callback, and schedules a disconnect
 * after rttTimeOutSecond. RecvRTT cancels that timer, measures the time elapsed since
 * _sendRttCheckTime and posts it. The new timestamp is saved only once the WAS answers.
 */
using UnityEngine;
using System;
using System.Globalization;
using MafiaDebug;
using Debug = MafiaDebug.Debug;

using static WASPacketBase;
using WASPacket;
using Singleton;

public class RTTCheckor : MonoBehaviour
{
    static ReadWasDataSuccess cfg;

    public bool enableRTT = true;
    public int checkHourPeriod = 12;
    public float rttTimeOutSecond = 5f;

    /// <summary>
    /// Set by the join callback just before the check is sent. RecvRTT subtracts it from the
    /// current server time.
    /// </summary>
    private DateTime _sendRttCheckTime = DateTime.MaxValue;

    public void OnDestroy()
    {
        StopAllCoroutines();
    }

    public void CheckRTT(string serverAddress)
    {
        if (!enableRTT)
            return;

        if (string.IsNullOrEmpty(serverAddress))
        {
            Debug.LogError("Empty battle server address for RTT Check");
            return;
        }

        // The address must hold a colon followed by a port that parses as UInt16. For example,
        // host:7000 gives ip host and port 7000.
        string[] splitedAddress = serverAddress.Split(':');
        string ip = splitedAddress[0];
        UInt16 port = UInt16.Parse(splitedAddress[1]);

        if (false == MafiaPlayerPrefs.HasKey("PreRTTCheckTime"))
        {
            _SendRTT(ip, port);
        }
        else
        {
            DateTime preRttCheckTime = DateTime.Parse(MafiaPlayerPrefs.GetString("PreRTTCheckTime"), CultureInfo.InvariantCulture);
            DateTime nowTime = Util.GetServerTime();
            TimeSpan timeSpan = nowTime - preRttCheckTime;

            // With the default of 12, a check saved 13 hours earlier is repeated, while one saved
            // 11 hours earlier is skipped.
            if (checkHourPeriod <= timeSpan.TotalHours)
            {
                _SendRTT(ip, port);
            }
        }
    }

    void DisconnectBattleServer()
    {
        BattleServerClient.Instance.Disconnect();
    }

    void _SendRTT(string ip, UInt16 port)
    {
        BattleServerClient.Instance.m_server_ip = ip;
        BattleServerClient.Instance.m_server_port = port;
        BattleServerClient.Instance.RcvJoinServerComplete =
            () =>
            {
                Debug.Log("[RTT]", "Send RTT check");
                // Cleared first so that a later join on the shared client does not resend the
                // check.
                BattleServerClient.Instance.RcvJoinServerComplete = null;
                BattleServerClient.Instance.sendPacketHandler.SendRTTCheck();
                _sendRttCheckTime = Util.GetServerTime();
            };

        Debug.Log("[RTT]", "Try to Connect battle server");
        BattleServerClient.Instance.Connect();

        // RTTRecv가 호출되지 않았을 시 Disconnect 되도록 함.
        Invoke("DisconnectBattleServer", rttTimeOutSecond);
    }

    public void RecvRTT()
    {
        CancelInvoke("DisconnectBattleServer");

        TimeSpan ts = Util.GetServerTime() - _sendRttCheckTime;

        Debug.Log("[RTT]", "Send RTT info to WAS");

        WAS_SEND_PING sendPing = new WAS_SEND_PING();
        // Elapsed milliseconds are truncated to an integer, so 123.9 ms is reported as 123.
        sendPing.reqData.rtt = (UInt32)ts.TotalMilliseconds;
        sendPing.reqData.ping = (UInt32)BattleServerClient.Instance.Latency;
        sendPing.reqData.network_type = (UInt32)Application.internetReachability;
        sendPing.resWasDataSuccessFn +=
            (packet) =>
            {
                Debug.Log("[RTT]", "Success RTT check");
                DateTime currentTime = Util.GetServerTime();
                // Stored with the invariant culture so that the Parse in CheckRTT reads it back on
                // any device locale.
                MafiaPlayerPrefs.SetString("PreRTTCheckTime", currentTime.ToString(CultureInfo.InvariantCulture));
            };
        sendPing.Send(true);

        BattleServerClient.Instance.Disconnect();
    }
}
