/*
 * Defines the battle-server packet types and a singleton MonoBehaviour that owns the Nettention
 * NetClient connection for a battle. Each packet writes the shared header through the base class
 * first, then its own fields through PluginUtil, and reads them back in the same order.
 * BattleServerClient creates the NetClient in Start unless clientMode is set, and hands that same
 * instance to the proxy and stub. It then registers the RMI and connection callbacks, and Update
 * pumps the client every frame with FrameMove. Connect picks the server address and reports join
 * success or failure through delegates, and Disconnect defers the real disconnect by one frame.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using Nettention.Proud;
using System;
using MafiaDebug;
using MCDebug = MafiaDebug;
using MAFIA;
using Singleton;
using System.Collections.Generic;
using BeaconTool;
#region Packet
/// <summary>
/// Join request that carries the local account index in the header and the opponent's index after
/// it.
/// </summary>
public class PacketJoin : BattleServerPacketHeader
{
    public ulong m_vs_user_idx; // 상대 UserIdx

    /// <summary>
    /// Takes both indexes from the LocalUserData and EnemyUserData singletons, so those must be
    /// filled before the packet is built.
    /// </summary>
    public PacketJoin()
        : this(Singleton<LocalUserData>.Instance, Singleton<EnemyUserData>.Instance)
    {
    }

    public PacketJoin(UserData user, UserData enemy)
    {
        m_type = (byte)PacketType.JoinServer;
        m_user_idx = user.account_idx;
        m_vs_user_idx = enemy.account_idx;
    }

    /// <summary>
    /// The header goes first and m_vs_user_idx follows, and ReadFromStream must read them in this
    /// order; reordering either side changes the wire layout.
    /// </summary>
    public override Stream WriteToStream(Stream ms)
    {
        base.WriteToStream(ms);
        PluginUtil.WriteValue(m_vs_user_idx, ms);
        return ms;
    }

    public override void ReadFromStream(Stream ms)
    {
        base.ReadFromStream(ms);
        PluginUtil.GetValue(ref m_vs_user_idx, ms);
    }

    public override string ToString()
    {
        return string.Format("[PacketJoin: m_vs_user_idx={0}]", m_vs_user_idx);
    }
}

public class PacketStartLoading : BattleServerPacketHeader
{
    public short m_start_point; // 시작 지점
    public PacketStartLoading()
    {
        m_type = (byte)PacketType.StartLoading;
        // With int arguments Random.Range excludes the upper bound, so the start point is 0 to
        // 1000 inclusive.
        m_start_point = (short)UnityEngine.Random.Range(0, 1001);
    }

    public override Stream WriteToStream(Stream ms)
    {
        base.WriteToStream(ms);
        PluginUtil.WriteValue(m_start_point, ms);
        return ms;
    }

    public override void ReadFromStream(Stream ms)
    {
        base.ReadFromStream(ms);
        PluginUtil.GetValue(ref m_start_point, ms);
    }

    public override string ToString()
    {
        return string.Format("[PacketStartLoading: m_start_point={0}]", m_start_point);
    }
}

/// <summary>
/// Wire layout is the header, then one byte of count, then each VSHitBoxInfo in list order.
/// </summary>
public class PacketBattleReady : BattleServerPacketHeader
{
    public byte m_hit_box_count;
    public List<VSHitBoxInfo> hitboxes;
    public PacketBattleReady()
        : this(Singleton<LocalUserData>.Instance)
    {
    }

    public PacketBattleReady(UserData user)
    {

        m_type = (byte)PacketType.BattleReady;
        m_user_idx = user.account_idx;

        hitboxes = new List<VSHitBoxInfo>();

        // The ulong account index is narrowed to int for the player lookup, and a missing player
        // leaves the list as it was.
        Player player = Singleton<BattlePlayerManager>.Instance.GetPlayer((int)m_user_idx);
        if (player != null)
        {
            ShooterBase shooter = player.GetMainShooter();
            MafiaCar car = player.GetCar();
            ShooterBase driver = player.GetMainDriver();
        }
        // The count is derived from the list so it matches what WriteToStream emits; as a single
        // byte it can describe at most 255 entries.
        m_hit_box_count = (byte)hitboxes.Count;
    }

    public override Stream WriteToStream(Stream ms)
    {
        base.WriteToStream(ms);
        PluginUtil.WriteValue(m_hit_box_count, ms);
        for (int i = 0; i < hitboxes.Count; i++)
        {
            hitboxes[i].WriteToStream(ms);
        }
        return ms;
    }

    public override void ReadFromStream(Stream ms)
    {
        base.ReadFromStream(ms);
        // Each read replaces the list, and the byte count must be read before the entries so the
        // loop knows how many follow.
        hitboxes = new List<VSHitBoxInfo>();
        PluginUtil.GetValue(ref m_hit_box_count, ms);
        for (int i = 0; i < m_hit_box_count; i++)
        {
            VSHitBoxInfo hitbox = new VSHitBoxInfo();
            hitbox.ReadFromStream(ms);
            hitboxes.Add(hitbox);
        }
    }
}

/// <summary>
/// Reports which CharType died, narrowed to one byte after the header.
/// </summary>
public class PacketBattleEnd : BattleServerPacketHeader
{
    public byte m_dead_target_type;
    public PacketBattleEnd(CharType deadTargetType)
    {
        this.m_type = (byte)PacketType.BattleEnd;
        this.m_dead_target_type = (byte)deadTargetType;
    }

    public override Stream WriteToStream(Stream ms)
    {
        base.WriteToStream(ms);
        PluginUtil.WriteValue(m_dead_target_type, ms);
        return ms;
    }

    public override void ReadFromStream(Stream ms)
    {
        base.ReadFromStream(ms);
        PluginUtil.GetValue(ref m_dead_target_type, ms);
    }

    public override string ToString()
    {
        return string.Format("[PacketBattleEnd: m_dead_target_type={0}]", m_dead_target_type);
    }

}

/// <summary>
/// A fixed record of eight values whose data fields are read according to m_eventType; it has no
/// header of its own and is always serialized inside a PacketBattleEvent.
/// </summary>
public class BattleEventUnit
{
    public int m_eventType;
    public int m_characterID;
    public int m_eventData1;
    public float m_eventData2;
    public float m_eventData3;
    public float m_eventData4;
    public int m_targetUserID;
    public int m_targetCharacterID;


    /// <summary>
    /// All parameters default to zero or BE_NONE, so the parameterless form is used as an empty
    /// shell before ReadFromStream fills it.
    /// </summary>
    public BattleEventUnit(PacketBattleEvent.EventType eventType = PacketBattleEvent.EventType.BE_NONE, int eventData1 = 0, float eventData2 = 0f, float eventData3 = 0f, float eventData4 = 0f, int characterID = 0,
        int targetUserID = 0, int targetCharacterID = 0)
    {
        m_eventType = (int)eventType;
        m_characterID = characterID;
        m_eventData1 = eventData1;
        m_eventData2 = eventData2;
        m_eventData3 = eventData3;
        m_eventData4 = eventData4;
        m_targetUserID = targetUserID;
        m_targetCharacterID = targetCharacterID;
    }

    /// <summary>
    /// Writes the three ints, then the three floats, then the two ints; ReadFromStream mirrors this
    /// order exactly.
    /// </summary>
    public Stream WriteToStream(Stream ms)
    {
        PluginUtil.WriteValue(m_eventType, ms);
        PluginUtil.WriteValue(m_characterID, ms);
        PluginUtil.WriteValue(m_eventData1, ms);
        PluginUtil.WriteValue(m_eventData2, ms);
        PluginUtil.WriteValue(m_eventData3, ms);
        PluginUtil.WriteValue(m_eventData4, ms);
        PluginUtil.WriteValue(m_targetUserID, ms);
        PluginUtil.WriteValue(m_targetCharacterID, ms);

        return ms;
    }

    public void ReadFromStream(Stream ms)
    {
        PluginUtil.GetValue(ref m_eventType, ms);
        PluginUtil.GetValue(ref m_characterID, ms);
        PluginUtil.GetValue(ref m_eventData1, ms);
        PluginUtil.GetValue(ref m_eventData2, ms);
        PluginUtil.GetValue(ref m_eventData3, ms);
        PluginUtil.GetValue(ref m_eventData4, ms);
        PluginUtil.GetValue(ref m_targetUserID, ms);
        PluginUtil.GetValue(ref m_targetCharacterID, ms);
    }

    public override string ToString()
    {
        return string.Format("[BattleEventUnit: m_eventType={0}, m_characterID={1}, m_eventData1={2}, m_eventData2={3}, m_eventData3={4}, m_eventData4={5}, m_targetUserID={6}, m_targetCharacterID={7}]", m_eventType, m_characterID, m_eventData1, m_eventData2, m_eventData3, m_eventData4, m_targetUserID, m_targetCharacterID);
    }
}

/// <summary>
/// Batches one or more BattleEventUnit entries into a single packet.
/// </summary>
public class PacketBattleEvent : BattleServerPacketHeader
{
    /// <summary>
    /// The values go onto the wire as int through m_eventType, so renumbering an entry changes its
    /// meaning for the other side.
    /// </summary>
    public enum EventType
    {
        BE_NONE = 0,
        BE_HIDE_START = 1,
        BE_HIDE_END = 2,
        BE_STAND = 3,
        BE_SHOOT = 4,
        BE_RELOAD = 5,
        BE_AIM_DIRECTION = 6,
        BE_BOMB_READY = 7,
        BE_BOMB_THROW = 8,
        BE_BOMB_HIT_GRENADE = 9,
        BE_BOMB_HIT_MOTOLOV = 10,
        BE_BOMB_HIT_FLASH = 11,
        BE_BOMB_HIT_ACID = 12,
        BE_ITEM_POTION = 13,
        BE_ITEM_REPAIRKIT = 14,
        BE_ITEM_STIMPACK = 15,
        BE_GUN_CHANGE = 16,

        BE_HP_SYNC = 50,
        BE_DOT_DAMAGE_CAUSE = 51,
        BE_DOT_DAMAGE_START = 52,
        BE_HEART_BEAT = 255
    }

    /// <summary>
    /// Kept equal to m_events.Count by AddEvent and narrowed to a byte.
    /// </summary>
    public byte m_event_data_count;
    public List<BattleEventUnit> m_events;

    // 패킷 데이터가 왔을때.
    public PacketBattleEvent(ByteArray byteArray, int eventCount)
    {
        // Receive-side constructor: the caller passes eventCount separately, and the byte array
        // holds only back-to-back units with no header or count prefix.
        m_type = (byte)PacketType.BattleEvent;
        m_event_data_count = (byte)eventCount;
        m_events = new List<BattleEventUnit>();
        Stream stream = new MemoryStream(byteArray.data);
        for (int i = 0; i < m_event_data_count; i++)
        {
            BattleEventUnit eventData = new BattleEventUnit();
            eventData.ReadFromStream(stream);
            m_events.Add(eventData);
        }
    }

    // 패킷 데이터를 보낼때.
    public PacketBattleEvent(EventType eventType, int eventData1 = 0, float eventData2 = 0f, float eventData3 = 0f, float eventData4 = 0f, int characterID = 0)
    {
        // Send-side constructor: it starts with one event through AddEvent, so passing BE_NONE
        // yields an empty batch whose count is 0.
        m_type = (byte)PacketType.BattleEvent;
        m_events = new List<BattleEventUnit>();
        AddEvent(eventType, eventData1, eventData2, eventData3, eventData4, characterID);
    }

    public void AddEvent(EventType eventType, int eventData1 = 0, float eventData2 = 0f, float eventData3 = 0f, float eventData4 = 0f, int characterID = 0, int targetUserID = 0, int targetCharacterID = 0)
    {
        // BE_NONE entries are dropped, but the count below is still recomputed so it always
        // matches the list.
        if (eventType != EventType.BE_NONE)
        {
            m_events.Add(new BattleEventUnit(eventType, eventData1, eventData2, eventData3, eventData4, characterID, targetUserID, targetCharacterID));
        }
        m_event_data_count = (byte)m_events.Count;
    }

    /// <summary>
    /// Emits only the units, without header or count, which is the layout the ByteArray constructor
    /// parses when given the count by its caller.
    /// </summary>
    public override Stream WriteToStream(Stream ms)
    {
        for (int i = 0; i < m_event_data_count; i++)
        {
            m_events[i].WriteToStream(ms);
        }
        return ms;
    }

    public override void ReadFromStream(Stream ms)
    {
        base.ReadFromStream(ms);
        m_events = new List<BattleEventUnit>();
        // This path expects the header, then a byte count, then that many units.
        PluginUtil.GetValue(ref m_event_data_count, ms);
        for (int i = 0; i < m_event_data_count; i++)
        {
            m_events.Add(new BattleEventUnit());
            m_events[i].ReadFromStream(ms);
        }
    }

    public override string ToString()
    {
        string str = String.Format("[PacketBattleEvent: m_event_data_count={0}]", m_event_data_count);
        for (int i = 0; i < m_events.Count; i++)
        {
            str += '\n';
            str += m_events[i].ToString();
        }
        return str;
    }

    /// <summary>
    /// Grenade types not listed map to BE_NONE, which AddEvent then discards; for example, Acid
    /// maps to BE_BOMB_HIT_ACID (12).
    /// </summary>
    public static EventType ConvertToEventType(GrenadeType grenade)
    {
        EventType eventType = EventType.BE_NONE;
        switch (grenade)
        {
            case GrenadeType.Grenade:
                eventType = EventType.BE_BOMB_HIT_GRENADE;
                break;
            case GrenadeType.Molotov:
                eventType = EventType.BE_BOMB_HIT_MOTOLOV;
                break;
            case GrenadeType.Acid:
                eventType = EventType.BE_BOMB_HIT_ACID;
                break;
            case GrenadeType.FlashBang:
                eventType = EventType.BE_BOMB_HIT_FLASH;
                break;
        }
        return eventType;
    }

    /// <summary>
    /// Consumable types not listed map to BE_NONE, so AddEvent records nothing for them.
    /// </summary>
    public static EventType ConvertToEventType(ConsumableItemType consumableItem)
    {
        EventType eventType = EventType.BE_NONE;
        switch (consumableItem)
        {
            case ConsumableItemType.POTION:
                eventType = EventType.BE_ITEM_POTION;
                break;
            case ConsumableItemType.REPAIRKIT:
                eventType = EventType.BE_ITEM_REPAIRKIT;
                break;
            case ConsumableItemType.STIMPACK:
                eventType = EventType.BE_ITEM_STIMPACK;
                break;
        }
        return eventType;
    }
}

/// <summary>
/// Sends the shooter, car and driver HP values, tagged with the SendType value stored in
/// m_send_type.
/// </summary>
public class PacketHPSync : BattleServerPacketHeader
{
    public enum SendType
    {
        NotSend = -1,
        Default = 0,
        ByShooter = 1,
        ByDriver = 2,
        ByGrenade = 3
    }

    public byte m_send_type;
    public float m_shooter_hp;
    public float m_shooter_recovery_max_hp;
    public float m_car_hp;
    public float m_driver_hp;


    /// <summary>
    /// The send type is passed as a byte, and all HP values default to 0.
    /// </summary>
    public PacketHPSync(byte send_tpe = (byte)SendType.Default, float charHP = 0, float recoveryHP = 0, float carHP = 0, float driverHP = 0)
    {
        m_type = (byte)PacketType.HPSync;
        m_send_type = send_tpe;
        m_shooter_hp = charHP;
        m_shooter_recovery_max_hp = recoveryHP;
        m_car_hp = carHP;
        m_driver_hp = driverHP;
    }

    /// <summary>
    /// The order after the header is send type, shooter HP, recovery max HP, car HP, then driver
    /// HP; ReadFromStream must follow it.
    /// </summary>
    public override Stream WriteToStream(Stream ms)
    {
        base.WriteToStream(ms);
        PluginUtil.WriteValue(m_send_type, ms);
        PluginUtil.WriteValue(m_shooter_hp, ms);
        PluginUtil.WriteValue(m_shooter_recovery_max_hp, ms);
        PluginUtil.WriteValue(m_car_hp, ms);
        PluginUtil.WriteValue(m_driver_hp, ms);
        return ms;
    }

    public override void ReadFromStream(Stream ms)
    {
        base.ReadFromStream(ms);
        PluginUtil.GetValue(ref m_send_type, ms);
        PluginUtil.GetValue(ref m_shooter_hp, ms);
        PluginUtil.GetValue(ref m_shooter_recovery_max_hp, ms);
        PluginUtil.GetValue(ref m_car_hp, ms);
        PluginUtil.GetValue(ref m_driver_hp, ms);
    }

    public override string ToString()
    {
        return string.Format("[PacketHPSync: m_send_type={0}, m_shooter_hp={1}, m_shooter_recovery_max_hp={2}, m_car_hp={3}, m_driver_hp={4}]", m_send_type, m_shooter_hp, m_shooter_recovery_max_hp, m_car_hp, m_driver_hp);
    }
}

#endregion Packet


public class BattleServerClient : Singleton<BattleServerClient>
{
    public const float NETWORK_LATENCY = 0.2f;
    public string m_server_ip;
    public ushort m_server_port;
    /// <summary>
    /// Null in clientMode; the members below then report connected, zero latency and local time
    /// instead of calling it.
    /// </summary>
    private NetClient m_nettentionClient;
    /// <summary>
    /// Created at field initialization, but they are only bound to the NetClient in Start.
    /// </summary>
    private mfProxyServer m_mfProxy = new mfProxyServer();
    private mfStubServer m_mfStub = new mfStubServer();

    [HideInInspector]
    public BattlePlayerRcvPacketHandler rcvPacketHandler;
    [HideInInspector]
    public BattlePlayerSendPacketHandler sendPacketHandler;

    public MafiaPacket.BattleType m_BattleType;
    public MafiaPacket.BattleStartInfo battleStartInfo = new MafiaPacket.BattleStartInfo();

    public long battleStartTime;
    /// <summary>
    /// Reset to false in Start and after each connection attempt.
    /// </summary>
    public bool revieveEnemyUserData = false;

    public MAFIA.RcvJoinServerCompleteDelegate RcvJoinServerComplete;
    public NetClient.SynchronizeServerTimeDelegate RcvSynchronizeServerTimeDelegate;

    public bool clientMode = false;

    public BuildManager.TestTargetType testTargetType;
    
    /// <summary>
    /// Set when a P2P member joins and reset to HostID_None when one leaves, so it keeps only the
    /// most recent group.
    /// </summary>
    public HostID P2PGroupHostId;

    public ConnectionState connectionState;

    public mfProxyServer Proxy
    {
        get { return m_mfProxy; }
    }

    public mfStub S2CStub
    {
        get { return m_mfStub.m_BT2CStub; }
    }

    public C2C.Stub C2CStub
    {
        get { return m_mfStub.m_C2CStub; }
    }

    /// <summary>
    /// Whole seconds: server milliseconds are integer-divided by 1000, so 123456 ms becomes 123.
    /// Without a client, RealTime.time is cast to long before the division, so its fraction is
    /// dropped first.
    /// </summary>
    public long Time
    {
        get
        {
            if (m_nettentionClient == null)
            {
                return (long)RealTime.time / 1000;
            }
            return m_nettentionClient.GetServerTimeMs() / 1000;
        }
    }

    /// <summary>
    /// Last reliable ping to the server in milliseconds, or 0 when there is no client.
    /// </summary>
    public int Latency
    {
        get
        {
            if (m_nettentionClient == null)
            {
                return 0;
            }
            int latency = m_nettentionClient.GetLastReliablePingMs(HostID.HostID_Server);
            return latency;
        }
    }

    /// <summary>
    /// Until _StartLoading stamps battleStartTime, it is 0 and this returns the absolute Time.
    /// </summary>
    public long BattleTime
    {
        get { return Time - battleStartTime; }
    }

    /// <summary>
    /// In local test mode, returns a stored packet of the given type in place of origin; otherwise
    /// origin passes through unchanged.
    /// </summary>
    public static object LoadPaket(Type type, object origin)
    {
        if (Singleton<WASClient>.Instance.localTestMode)
        {
            return Singleton<WASClientPacketManager>.Instance.LoadBSPacket(type);
        }
        return origin;
    }

    /// <summary>
    /// Records the packet only in local test mode and does nothing otherwise.
    /// </summary>
    public static void SavePaket(Type type, object data)
    {
        if (Singleton<WASClient>.Instance.localTestMode)
        {
            Singleton<WASClientPacketManager>.Instance.SaveBSPacket(type, data);
        }
    }

    /// <summary>
    /// Awake runs before Start, so rcvPacketHandler exists by the time RegisterHandler calls
    /// RegisterPacketFunctions. Both handlers live on child objects of this one.
    /// </summary>
    void Awake()
    {
        GameObject go = new GameObject(typeof(BattlePlayerRcvPacketHandler).Name);
        rcvPacketHandler = go.AddComponent<BattlePlayerRcvPacketHandler>();
        rcvPacketHandler.transform.parent = transform;

        GameObject goSend = new GameObject(typeof(BattlePlayerSendPacketHandler).Name);
        sendPacketHandler = goSend.AddComponent<BattlePlayerSendPacketHandler>();
        sendPacketHandler.transform.parent = transform;
    }

    /// <summary>
    /// Stored by Connect and called with the error type as an int when the join fails.
    /// </summary>
    protected System.Action<int> _onConnectFailureCallback;
    public void JoinServerComplete()
    {
        MCDebug.Debug.Log("[MatchingServer]", "Join Battle Server Complete");
        if (RcvJoinServerComplete != null)
        {
            RcvJoinServerComplete();
        }
    }

    public void SyncServerTime()
    {
        if (RcvSynchronizeServerTimeDelegate != null)
        {
            RcvSynchronizeServerTimeDelegate();
        }
    }

    /// <summary>
    /// Each stub subscription is guarded on m_BT2CStub, and the time-sync hook is set only when a
    /// NetClient exists. Calling this twice would subscribe the stub events twice.
    /// </summary>
    private void RegisterHandler()
    {
        if (m_mfStub.m_BT2CStub != null)
        {
            m_mfStub.m_BT2CStub.enableNotifyCallFromStub = true;
        }
        if (m_mfStub.m_BT2CStub != null)
        {
            m_mfStub.m_BT2CStub.StartLoading += _StartLoading;
        }
        if (m_mfStub.m_BT2CStub != null)
        {
            m_mfStub.m_BT2CStub.ReRTTCheck += _RecvRTTCheck;
        }
        if (m_mfStub.m_BT2CStub != null)
        {
            m_mfStub.m_BT2CStub.CancelBattle += CancleBattleByServer;
        }
        if (m_nettentionClient != null)
        {
            m_nettentionClient.SynchronizeServerTimeHandler = SyncServerTime;
        }
        rcvPacketHandler.RegisterPacketFunctions();
    }

    /// <summary>
    /// Removes the three stub subscriptions that RegisterHandler adds.
    /// </summary>
    private void UnRegisterHandler()
    {
        if (m_mfStub.m_BT2CStub != null)
        {
            m_mfStub.m_BT2CStub.StartLoading -= _StartLoading;
        }
        if (m_mfStub.m_BT2CStub != null)
        {
            m_mfStub.m_BT2CStub.ReRTTCheck -= _RecvRTTCheck;
        }
        if (m_mfStub.m_BT2CStub != null)
        {
            m_mfStub.m_BT2CStub.CancelBattle -= CancleBattleByServer;
        }
    }

    void Start()
    {
        revieveEnemyUserData = false;

        // The client must exist before the stub and proxy start, so both receive the same
        // instance, or null in clientMode.
        if (clientMode == false)
        {
            m_nettentionClient = new NetClient();
        }

        m_mfStub.Start(clientMode, m_nettentionClient);
        m_mfProxy.Start(clientMode, m_nettentionClient);

        RegisterHandler();

        if (m_nettentionClient != null)
        {
            m_nettentionClient.P2PMemberJoinHandler =
             (HostID memberHostID, HostID groupHostID, int memberCount, ByteArray customField) =>
             {
                 P2PGroupHostId = groupHostID;
                 MCDebug.Debug.Log("[Nettention]", "P2PMemberJoinHandler");
             };

            m_nettentionClient.P2PMemberLeaveHandler =
            (HostID memberHostID, HostID groupHostID, int memberCount) =>
            {
                P2PGroupHostId = HostID.HostID_None;
                MCDebug.Debug.Log("[Nettention]", "P2PMemberLeaveHandler");
            };

            // Completion arrives asynchronously during FrameMove. Success goes through
            // JoinServerComplete to RcvJoinServerComplete, and failure goes to the callback stored
            // by Connect.
            m_nettentionClient.JoinServerCompleteHandler =
            (ErrorInfo info, ByteArray replyFromServer) =>
            {
                if (info.errorType == ErrorType.ErrorType_Ok)
                {
                    JoinServerComplete();
                }
                else
                {
                    if(_onConnectFailureCallback != null)
                    {
                        _onConnectFailureCallback((int)info.errorType);
                    }
                }
            };

            m_nettentionClient.LeaveServerHandler =
            (ErrorInfo info) =>
            {
                _CallErrorFn(info);
                // The error callback always runs. Only when the comment text differs from that
                // exact message does the client also disconnect and show the low-network signal.
                if(info.comment != "User called Disconnect().")
                {
                    Disconnect();
                    Singleton<CEO>.Instance.ShowLowNetworkSignal();
                }
            };


            m_nettentionClient.ServerOfflineHandler =
            (RemoteOfflineEventArgs arg) =>
            {
                MCDebug.Debug.Log("[Nettention]", "ServerOfflineHandler");
            };

            m_nettentionClient.ServerOnlineHandler =
            (RemoteOnlineEventArgs arg) =>
            {
                MCDebug.Debug.Log("[Nettention]", "ServerOnlineHandler");
            };

            // Passes server errors to the error callback and also shows them in an OK popup with
            // the library's comment text.
            m_nettentionClient.ErrorHandler =
            (ErrorInfo info) =>
            {
                _CallErrorFn(info);
                MCDebug.Debug.Log("[Nettention]", "ErrorHandler");
                PopupManager.InfoOK("sever Error.\n" + info.comment, null);
            };
        }
    }

    /// <summary>
    /// A single slot: SetErrorHandler replaces any earlier callback, and null disables it.
    /// </summary>
    System.Action<string> _serverErrorFn;
    public void SetErrorHandler(System.Action<string> errorFn)
    {
        _serverErrorFn = errorFn;
    }

    void _CallErrorFn(ErrorInfo arg)
    {
        if (_serverErrorFn != null)
        {
            _serverErrorFn(arg.comment);
        }
    }

    public void Connect(System.Action<int> connectionFailureCallback = null)
    {
        MCDebug.Debug.Log("[MatchingServer]", "Connect Battle Server");
        // A later Connect overwrites the failure callback stored by an earlier one.
        _onConnectFailureCallback = connectionFailureCallback;
        _Connect();
    }

    public void CancelConnect()
    {
        Disconnect();
    }

    private void _Connect()
    {
        RadioStation.BattleStepChange(BattleStep.BattleServer_Connecting);
        // With no NetClient, GetConnectionState reports connected, so clientMode goes straight to
        // JoinServerComplete; a client that is already connected does the same without
        // reconnecting.
        if (IsConnected() == true)
        {
            JoinServerComplete();
            return;
        }

        if (m_nettentionClient != null)
        {
            NetConnectionParam param = new NetConnectionParam();
            // Development and QA builds use fixed endpoints, and every other build uses
            // m_server_ip and m_server_port, which must be set before connecting.
            if (Singleton<BuildManager>.Instance.MafiaBuildType == BuildManager.BuildType.DEV_TESTBUILD)
            {
                param.serverIP = "192.168.0.103"; // VMWare Battle Server
                param.serverPort = 19006;
            }
            else if (Singleton<BuildManager>.Instance.MafiaBuildType == BuildManager.BuildType.QA_TESTBUILD)
            {
                param.serverIP = "203.0.113.16"; // QA Server
                param.serverPort = 60035;
            }
            else
            {
                param.serverIP = m_server_ip;
                param.serverPort = m_server_port;
            }
            // The protocol version must match the server's, or the connection is refused.
            param.protocolVersion = new Nettention.Proud.Guid("{0x3ae33249,0xecc6,0x4980,{0xbc,0x5d,0x7b,0xa,0x99,0x9c,0x7,0x39}}");
            param.enableAutoConnectionRecovery = true;


            // Connect returns before the join completes; the outcome arrives later through
            // JoinServerCompleteHandler.
            m_nettentionClient.Connect(param);
            revieveEnemyUserData = false;
        }
    }

    public void Disconnect()
    {
        MCDebug.Debug.Log("[MatchingServer]", "Disconnect Battle Server");
        StartCoroutine(_Disconnect());
    }

    private IEnumerator _Disconnect()
    {
        // Yields one frame, so the disconnect runs only after the caller returns, including when
        // the caller is a NetClient callback or a cancel handler.
        yield return null;

        // The state is checked again at that later frame, so a connection that already dropped is
        // left alone.
        if (m_nettentionClient != null && IsConnected() == true)
        {
            m_nettentionClient.Disconnect();
        }
    }

    public override void OnDestroy()
    {
        MCDebug.Debug.Log("[MatchingServer]", "OnDestroy Battle Server");
        if (m_nettentionClient != null)
        {
            // Disposed before the handlers are removed, and the stub subscriptions are cleared
            // afterwards either way.
            m_nettentionClient.Dispose();
        }
        UnRegisterHandler();
        base.OnDestroy();
    }

    public bool IsConnected()
    {
        return CheckSocketState(ConnectionState.ConnectionState_Connected);
    }

    public bool IsDisconnecting()
    {
        return CheckSocketState(ConnectionState.ConnectionState_Disconnecting);
    }

    public bool IsDisconnected()
    {
        return CheckSocketState(ConnectionState.ConnectionState_Disconnected);
    }

    public bool CheckSocketState(ConnectionState state)
    {
        return GetConnectionState() == state;
    }

    /// <summary>
    /// A null client counts as connected, which makes IsConnected true in clientMode. tempCon is
    /// passed to the query, and its contents are not used here.
    /// </summary>
    public ConnectionState GetConnectionState()
    {
        if (m_nettentionClient == null)
        {
            return ConnectionState.ConnectionState_Connected;
        }
        ServerConnectionState tempCon = new ServerConnectionState();
        var connectionState = m_nettentionClient.GetServerConnectionState(tempCon);
        return connectionState;
    }

    void Update()
    {
        if (m_nettentionClient != null)
        {
            // Stub events and the client handlers assigned in Start are delivered from this call
            // on the main thread, so skipping it stops all network callbacks.
            m_nettentionClient.FrameMove();
        }
    }

    /// <summary>
    /// Only stamps battleStartTime for BattleTime; the spawn and wave arguments are ignored here,
    /// and returning true marks the call as handled.
    /// </summary>
    bool _StartLoading(HostID remote, RmiContext rmiContext, int userPlayerID, ulong RoomHost_UserID, MafiaPacket.LoadingInfo loading_info, MafiaPacket.PlayerSpawnInfos spawninfo, MafiaPacket.WaveInfo waveinfo)
    {
        MCDebug.Debug.Log("[MatchingServer]", "_StartLoading Battle Server");
        battleStartTime = Time;
        return true;
    }

    bool _RecvRTTCheck(HostID remote, RmiContext rmiContext)
    {
        // Forwards the server's RTT check to AppStatusChecker.
        Singleton<AppStatusChecker>.Instance.RecvRTTCheck();
        return true;
    }
    /// <summary>
    /// Disconnects first, which is deferred one frame, then announces the cancel and shows the
    /// localized cancel popup.
    /// </summary>
    bool CancleBattleByServer(HostID remote, RmiContext rmiContext, string room_id, int code)
    {
        MCDebug.Debug.Log("[MatchingServer]", "CancleBattleByServer Battle Server");
        Disconnect();
        RadioStation.BattleCanceled();
        PopupManager.Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.OK, Localization.Get("Net_Error_CANCEL_BATTLE"), (System.Action)null, null));
        return true;
    }
}
