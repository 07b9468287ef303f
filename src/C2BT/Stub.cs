/*
 * Decodes incoming remote-call messages for a battle session and hands each one to a delegate that
 * application code supplies. ProcessReceivedMessage reads the leading RmiID and switches to one
 * private handler per call. Each handler builds an RmiContext from the received packet and reads
 * the arguments in wire order, using the Proud Marshaler for primitives and MafiaMarshaler for the
 * MafiaPacket types. It can then report the call as text and wrap the delegate call in
 * before/after profiling callbacks. A delegate left at its default returns false, which makes the
 * handler raise a not-implemented warning. Unknown IDs and unreadable headers rewind the message
 * to where reading started and return false.
 */
using Nettention.Proud;
using MafiaPacket;

namespace C2BT
{
    /// <summary>
    /// Receiving side of the call set whose IDs live in Common. It holds one delegate type and one
    /// replaceable delegate field per call, plus the dispatcher that the base RmiStub drives
    /// through ProcessReceivedMessage. Its only instance fields are the delegate fields; everything
    /// a handler needs travels in its parameters. Behaviour is changed by assigning those public
    /// fields, not by overriding methods.
    /// </summary>
    public class Stub : Nettention.Proud.RmiStub
    {
                // delegates for rmi
        public delegate bool CMD_OrderDelegate(HostID remote, RmiContext rmiContext, int order_num); // C++: rmi.CMD_Order
        /// <summary>
        /// The two structures arrive back to back, BattleStartInfo first. A handler assigned to
        /// this type receives them in that order.
        /// </summary>
        public delegate bool JoinDelegate(HostID remote, RmiContext rmiContext, BattleStartInfo battle_start_info, BattleOptionInfo battle_option_info); // C++: rmi.Join
        /// <summary>
        /// Carries only the BattleStartInfo part of the Join payload, with no option block after
        /// it.
        /// </summary>
        public delegate bool ReadyDelegate(HostID remote, RmiContext rmiContext, BattleStartInfo battle_start_info); // C++: rmi.Ready
        public delegate bool HideStartDelegate(HostID remote, RmiContext rmiContext, BattleInfo battle_info); // C++: rmi.HideStart
        public delegate bool HideEndDelegate(HostID remote, RmiContext rmiContext, BattleInfo battle_info); // C++: rmi.HideEnd
        public delegate bool StandDelegate(HostID remote, RmiContext rmiContext, BattleInfo battle_info); // C++: rmi.Stand
        /// <summary>
        /// Same shape as HideReloadDelegate: a BattleInfo followed by an int count. The two differ
        /// only in which call ID routes to them.
        /// </summary>
        public delegate bool ReloadEndDelegate(HostID remote, RmiContext rmiContext, BattleInfo battle_info, int reload_count); // C++: rmi.ReloadEnd
        public delegate bool GunSwapDelegate(HostID remote, RmiContext rmiContext, BattleInfo battle_info, int gun_index); // C++: rmi.GunSwap
        public delegate bool ShootDelegate(HostID remote, RmiContext rmiContext, BattleInfo battle_info, BulletInfo bullet_info); // C++: rmi.Shoot
        /// <summary>
        /// Both extra arguments are BattleInfo, so only position separates the sender's info from
        /// the opposing one.
        /// </summary>
        public delegate bool TauntDelegate(HostID remote, RmiContext rmiContext, BattleInfo battle_info, BattleInfo vs_battle_info); // C++: rmi.Taunt
        /// <summary>
        /// The only delegate whose first call argument is a string. The three ints that follow are
        /// passed exactly as read, with no range check.
        /// </summary>
        public delegate bool SpawnDelegate(HostID remote, RmiContext rmiContext, string room_id, int team_id, int spawn_type_enum, int spawn_id); // C++: rmi.Spawn
        public delegate bool StartStatusEffectDelegate(HostID remote, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int statueEffectId); // C++: rmi.StartStatusEffect
        public delegate bool OneShootOneKillDelegate(HostID remote, RmiContext rmiContext, BattleInfo battle_info); // C++: rmi.OneShootOneKill
        public delegate bool SkillStartDelegate(HostID remote, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId); // C++: rmi.SkillStart
        /// <summary>
        /// SpawnId sits between skillId and the target list. The delegate signature mirrors that
        /// wire order, so reordering parameters here without changing the reads would hand values
        /// to the wrong names.
        /// </summary>
        public delegate bool SkillFireDelegate(HostID remote, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId, int SpawnId, SkillTargetInfos target_infos); // C++: rmi.SkillFire
        public delegate bool EndSkillDelegate(HostID remote, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId, float Damage_percent); // C++: rmi.EndSkill
        /// <summary>
        /// Takes five ints followed by two lists of the same StatusEffectTargetInfos type. Only
        /// argument position distinguishes the target list from the delete list.
        /// </summary>
        public delegate bool StatusEffectFireDelegate(HostID remote, RmiContext rmiContext, int Fireplayer_id, int player_id, int unit_id, int gun_idx, int root_StEffect, StatusEffectTargetInfos target_infos, StatusEffectTargetInfos delete_target_infos); // C++: rmi.StatusEffectFire
        /// <summary>
        /// TimeUpFromClient, Exit and RTTCheck carry no payload. Their delegates see only the
        /// sender and the context.
        /// </summary>
        public delegate bool TimeUpFromClientDelegate(HostID remote, RmiContext rmiContext); // C++: rmi.TimeUpFromClient
        public delegate bool ExitDelegate(HostID remote, RmiContext rmiContext); // C++: rmi.Exit
        public delegate bool LoadingStateDelegate(HostID remote, RmiContext rmiContext, int player_id, int Percentage); // C++: rmi.LoadingState
        /// <summary>
        /// A single bool argument. It is read with the Proud Marshaler like the other primitives.
        /// </summary>
        public delegate bool IsAppBackGroundDelegate(HostID remote, RmiContext rmiContext, bool bBack); // C++: rmi.IsAppBackGround
        public delegate bool HideReloadDelegate(HostID remote, RmiContext rmiContext, BattleInfo battle_info, int reload_count); // C++: rmi.HideReload
        public delegate bool NewWaveResponseDelegate(HostID remote, RmiContext rmiContext, int wave_index); // C++: rmi.NewWaveResponse
        public delegate bool C2BT_RelayBattleDataDelegate(HostID remote, RmiContext rmiContext, BattleData battle_data); // C++: rmi.C2BT_RelayBattleData
        public delegate bool C2BT_RelayEmojiDelegate(HostID remote, RmiContext rmiContext, int player_id, int Emoji_Id); // C++: rmi.C2BT_RelayEmoji
        public delegate bool C2BT_RelayReloadDelegate(HostID remote, RmiContext rmiContext, BattleInfo battle_info); // C++: rmi.C2BT_RelayReload
        public delegate bool C2BT_RelaySkillStartDelegate(HostID remote, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId); // C++: rmi.C2BT_RelaySkillStart
        public delegate bool C2BT_RelaySkillRelayInfoDelegate(HostID remote, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId, SkillRelayDataInfos data); // C++: rmi.C2BT_RelaySkillRelayInfo
        public delegate bool C2BT_RelayZoomInfoDelegate(HostID remote, RmiContext rmiContext, BattleInfo battle_info, bool bZoom); // C++: rmi.C2BT_RelayZoomInfo
        public delegate bool RTTCheckDelegate(HostID remote, RmiContext rmiContext); // C++: rmi.RTTCheck

        /// <summary>
        /// Starts as a no-op so that the Invoke calls in every handler need no null check once
        /// enableStubProfiling is on. Assigning null here makes the after-profiling Invoke throw a
        /// NullReferenceException for every call while profiling is enabled.
        /// </summary>
        public Nettention.Proud.RmiStub.AfterRmiInvocationDelegate AfterRmiInvocation = delegate(AfterRmiSummary summary) {};
        /// <summary>
        /// Called before the handler takes its timestamp, so time spent inside this callback is not
        /// counted in the elapsedTime reported afterwards.
        /// </summary>
        public Nettention.Proud.RmiStub.BeforeRmiInvocationDelegate BeforeRmiInvocation = delegate(BeforeRmiSummary summary) {};
        public const string RmiName_CMD_Order = "";
        /// <summary>
        /// The default returns false, so until application code assigns its own delegate every
        /// received CMD_Order ends in ShowNotImplementedRmiWarning. Every call field below follows
        /// the same pattern. An assignment looks like stub.CMD_Order = (remote, ctx, n) =&gt; {
        /// ...; return true; };.
        /// </summary>
        public CMD_OrderDelegate CMD_Order = delegate(HostID remote, RmiContext rmiContext, int order_num) {
            return false;
        };
        public const string RmiName_Join = "";
        /// <summary>
        /// Defaults to the not-handled result like every other call field. Replacing it affects
        /// only messages whose ID matches Common.Join.
        /// </summary>
        public JoinDelegate Join = delegate(HostID remote, RmiContext rmiContext, BattleStartInfo battle_start_info, BattleOptionInfo battle_option_info) {
            return false;
        };
        public const string RmiName_Ready = "";
        public ReadyDelegate Ready = delegate(HostID remote, RmiContext rmiContext, BattleStartInfo battle_start_info) {
            return false;
        };
        public const string RmiName_HideStart = "";
        public HideStartDelegate HideStart = delegate(HostID remote, RmiContext rmiContext, BattleInfo battle_info) {
            return false;
        };
        public const string RmiName_HideEnd = "";
        public HideEndDelegate HideEnd = delegate(HostID remote, RmiContext rmiContext, BattleInfo battle_info) {
            return false;
        };
        public const string RmiName_Stand = "";
        public StandDelegate Stand = delegate(HostID remote, RmiContext rmiContext, BattleInfo battle_info) {
            return false;
        };
        public const string RmiName_ReloadEnd = "";
        public ReloadEndDelegate ReloadEnd = delegate(HostID remote, RmiContext rmiContext, BattleInfo battle_info, int reload_count) {
            return false;
        };
        public const string RmiName_GunSwap = "";
        public GunSwapDelegate GunSwap = delegate(HostID remote, RmiContext rmiContext, BattleInfo battle_info, int gun_index) {
            return false;
        };
        public const string RmiName_Shoot = "";
        public ShootDelegate Shoot = delegate(HostID remote, RmiContext rmiContext, BattleInfo battle_info, BulletInfo bullet_info) {
            return false;
        };
        public const string RmiName_Taunt = "";
        public TauntDelegate Taunt = delegate(HostID remote, RmiContext rmiContext, BattleInfo battle_info, BattleInfo vs_battle_info) {
            return false;
        };
        public const string RmiName_Spawn = "";
        /// <summary>
        /// Default handler for Spawn. A replacement receives room_id exactly as the Proud Marshaler
        /// produced it, followed by team, type and id.
        /// </summary>
        public SpawnDelegate Spawn = delegate(HostID remote, RmiContext rmiContext, string room_id, int team_id, int spawn_type_enum, int spawn_id) {
            return false;
        };
        public const string RmiName_StartStatusEffect = "";
        public StartStatusEffectDelegate StartStatusEffect = delegate(HostID remote, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int statueEffectId) {
            return false;
        };
        public const string RmiName_OneShootOneKill = "";
        public OneShootOneKillDelegate OneShootOneKill = delegate(HostID remote, RmiContext rmiContext, BattleInfo battle_info) {
            return false;
        };
        public const string RmiName_SkillStart = "";
        public SkillStartDelegate SkillStart = delegate(HostID remote, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId) {
            return false;
        };
        public const string RmiName_SkillFire = "";
        /// <summary>
        /// Default handler for SkillFire. A replacement receives target_infos as MafiaMarshaler
        /// produced it, after the five int fields.
        /// </summary>
        public SkillFireDelegate SkillFire = delegate(HostID remote, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId, int SpawnId, SkillTargetInfos target_infos) {
            return false;
        };
        public const string RmiName_EndSkill = "";
        public EndSkillDelegate EndSkill = delegate(HostID remote, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId, float Damage_percent) {
            return false;
        };
        public const string RmiName_StatusEffectFire = "";
        public StatusEffectFireDelegate StatusEffectFire = delegate(HostID remote, RmiContext rmiContext, int Fireplayer_id, int player_id, int unit_id, int gun_idx, int root_StEffect, StatusEffectTargetInfos target_infos, StatusEffectTargetInfos delete_target_infos) {
            return false;
        };
        public const string RmiName_TimeUpFromClient = "";
        public TimeUpFromClientDelegate TimeUpFromClient = delegate(HostID remote, RmiContext rmiContext) {
            return false;
        };
        public const string RmiName_Exit = "";
        /// <summary>
        /// Default handler for Exit, the payload-less call. Returning true from a replacement
        /// suppresses the not-implemented warning; nothing else about dispatch changes.
        /// </summary>
        public ExitDelegate Exit = delegate(HostID remote, RmiContext rmiContext) {
            return false;
        };
        public const string RmiName_LoadingState = "";
        public LoadingStateDelegate LoadingState = delegate(HostID remote, RmiContext rmiContext, int player_id, int Percentage) {
            return false;
        };
        public const string RmiName_IsAppBackGround = "";
        public IsAppBackGroundDelegate IsAppBackGround = delegate(HostID remote, RmiContext rmiContext, bool bBack) {
            return false;
        };
        public const string RmiName_HideReload = "";
        public HideReloadDelegate HideReload = delegate(HostID remote, RmiContext rmiContext, BattleInfo battle_info, int reload_count) {
            return false;
        };
        public const string RmiName_NewWaveResponse = "";
        public NewWaveResponseDelegate NewWaveResponse = delegate(HostID remote, RmiContext rmiContext, int wave_index) {
            return false;
        };
        public const string RmiName_C2BT_RelayBattleData = "";
        public C2BT_RelayBattleDataDelegate C2BT_RelayBattleData = delegate(HostID remote, RmiContext rmiContext, BattleData battle_data) {
            return false;
        };
        public const string RmiName_C2BT_RelayEmoji = "";
        public C2BT_RelayEmojiDelegate C2BT_RelayEmoji = delegate(HostID remote, RmiContext rmiContext, int player_id, int Emoji_Id) {
            return false;
        };
        public const string RmiName_C2BT_RelayReload = "";
        public C2BT_RelayReloadDelegate C2BT_RelayReload = delegate(HostID remote, RmiContext rmiContext, BattleInfo battle_info) {
            return false;
        };
        public const string RmiName_C2BT_RelaySkillStart = "";
        public C2BT_RelaySkillStartDelegate C2BT_RelaySkillStart = delegate(HostID remote, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId) {
            return false;
        };
        public const string RmiName_C2BT_RelaySkillRelayInfo = "";
        public C2BT_RelaySkillRelayInfoDelegate C2BT_RelaySkillRelayInfo = delegate(HostID remote, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId, SkillRelayDataInfos data) {
            return false;
        };
        public const string RmiName_C2BT_RelayZoomInfo = "";
        public C2BT_RelayZoomInfoDelegate C2BT_RelayZoomInfo = delegate(HostID remote, RmiContext rmiContext, BattleInfo battle_info, bool bZoom) {
            return false;
        };
        public const string RmiName_RTTCheck = "";
        /// <summary>
        /// Default handler for RTTCheck. A replacement runs inside the timed section like every
        /// other delegate, so its cost shows up in elapsedTime when profiling is on.
        /// </summary>
        public RTTCheckDelegate RTTCheck = delegate(HostID remote, RmiContext rmiContext) {
            return false;
        };

        public const string RmiName_First = "";

        // proxy/stub functions
        public Stub()
        {
        }

        /// <summary>
        /// Entry point from the base stub for each received message. It returns true only when the
        /// leading RmiID matched one of the cases below. The delegate's own bool result never
        /// reaches this return value, so a false from application code still counts as consumed.
        /// hostTag is passed through untouched to the context and to the profiling summaries.
        /// </summary>
        public override bool ProcessReceivedMessage(ReceivedMessage pa, object hostTag)
        {
            // HostID_None only triggers a warning. Processing continues with that value, so any
            // handler below can receive HostID_None as remote and as rmiContext.sentFrom.
            HostID remote = pa.RemoteHostID;
            if (remote==HostID.HostID_None) ShowUnknownHostIDWarning(remote);

            // Both the ID read and every argument read below advance this one message object's
            // read offset in turn.
            Nettention.Proud.Message __msg = pa.ReadOnlyMessage;
            // Saved so that both failure paths can rewind. The caller then gets the message back
            // positioned exactly as it arrived, with the RmiID still unread.
            int __msgReadOffset = __msg.ReadOffset;

            Nettention.Proud.RmiID rmiID=RmiID.RmiID_None;
            // A failed ID read, for example on a message too short to hold an RmiID, dispatches
            // nothing and leaves the payload untouched.
            if (!__msg.Read(out rmiID))
            {
                __msg.ReadOffset = __msgReadOffset;
                return false;
            }

            // Each case hands over the message positioned just after the ID, so the handler's
            // first read is the first call argument. Every case ends in break and falls through to
            // the true return.
            switch(rmiID)
            {
            case Common.CMD_Order://C++: rmi.CMD_Order
                ProcessReceivedMessage_CMD_Order(__msg, pa, hostTag, remote);
                break;
            case Common.Join://C++: rmi.Join
                ProcessReceivedMessage_Join(__msg, pa, hostTag, remote);
                break;
            case Common.Ready://C++: rmi.Ready
                ProcessReceivedMessage_Ready(__msg, pa, hostTag, remote);
                break;
            case Common.HideStart://C++: rmi.HideStart
                ProcessReceivedMessage_HideStart(__msg, pa, hostTag, remote);
                break;
            case Common.HideEnd://C++: rmi.HideEnd
                ProcessReceivedMessage_HideEnd(__msg, pa, hostTag, remote);
                break;
            case Common.Stand://C++: rmi.Stand
                ProcessReceivedMessage_Stand(__msg, pa, hostTag, remote);
                break;
            case Common.ReloadEnd://C++: rmi.ReloadEnd
                ProcessReceivedMessage_ReloadEnd(__msg, pa, hostTag, remote);
                break;
            case Common.GunSwap://C++: rmi.GunSwap
                ProcessReceivedMessage_GunSwap(__msg, pa, hostTag, remote);
                break;
            case Common.Shoot://C++: rmi.Shoot
                ProcessReceivedMessage_Shoot(__msg, pa, hostTag, remote);
                break;
            case Common.Taunt://C++: rmi.Taunt
                ProcessReceivedMessage_Taunt(__msg, pa, hostTag, remote);
                break;
            case Common.Spawn://C++: rmi.Spawn
                ProcessReceivedMessage_Spawn(__msg, pa, hostTag, remote);
                break;
            case Common.StartStatusEffect://C++: rmi.StartStatusEffect
                ProcessReceivedMessage_StartStatusEffect(__msg, pa, hostTag, remote);
                break;
            case Common.OneShootOneKill://C++: rmi.OneShootOneKill
                ProcessReceivedMessage_OneShootOneKill(__msg, pa, hostTag, remote);
                break;
            case Common.SkillStart://C++: rmi.SkillStart
                ProcessReceivedMessage_SkillStart(__msg, pa, hostTag, remote);
                break;
            case Common.SkillFire://C++: rmi.SkillFire
                ProcessReceivedMessage_SkillFire(__msg, pa, hostTag, remote);
                break;
            case Common.EndSkill://C++: rmi.EndSkill
                ProcessReceivedMessage_EndSkill(__msg, pa, hostTag, remote);
                break;
            case Common.StatusEffectFire://C++: rmi.StatusEffectFire
                ProcessReceivedMessage_StatusEffectFire(__msg, pa, hostTag, remote);
                break;
            case Common.TimeUpFromClient://C++: rmi.TimeUpFromClient
                ProcessReceivedMessage_TimeUpFromClient(__msg, pa, hostTag, remote);
                break;
            case Common.Exit://C++: rmi.Exit
                ProcessReceivedMessage_Exit(__msg, pa, hostTag, remote);
                break;
            case Common.LoadingState://C++: rmi.LoadingState
                ProcessReceivedMessage_LoadingState(__msg, pa, hostTag, remote);
                break;
            case Common.IsAppBackGround://C++: rmi.IsAppBackGround
                ProcessReceivedMessage_IsAppBackGround(__msg, pa, hostTag, remote);
                break;
            case Common.HideReload://C++: rmi.HideReload
                ProcessReceivedMessage_HideReload(__msg, pa, hostTag, remote);
                break;
            case Common.NewWaveResponse://C++: rmi.NewWaveResponse
                ProcessReceivedMessage_NewWaveResponse(__msg, pa, hostTag, remote);
                break;
            case Common.C2BT_RelayBattleData://C++: rmi.C2BT_RelayBattleData
                ProcessReceivedMessage_C2BT_RelayBattleData(__msg, pa, hostTag, remote);
                break;
            case Common.C2BT_RelayEmoji://C++: rmi.C2BT_RelayEmoji
                ProcessReceivedMessage_C2BT_RelayEmoji(__msg, pa, hostTag, remote);
                break;
            case Common.C2BT_RelayReload://C++: rmi.C2BT_RelayReload
                ProcessReceivedMessage_C2BT_RelayReload(__msg, pa, hostTag, remote);
                break;
            case Common.C2BT_RelaySkillStart://C++: rmi.C2BT_RelaySkillStart
                ProcessReceivedMessage_C2BT_RelaySkillStart(__msg, pa, hostTag, remote);
                break;
            case Common.C2BT_RelaySkillRelayInfo://C++: rmi.C2BT_RelaySkillRelayInfo
                ProcessReceivedMessage_C2BT_RelaySkillRelayInfo(__msg, pa, hostTag, remote);
                break;
            case Common.C2BT_RelayZoomInfo://C++: rmi.C2BT_RelayZoomInfo
                ProcessReceivedMessage_C2BT_RelayZoomInfo(__msg, pa, hostTag, remote);
                break;
            case Common.RTTCheck://C++: rmi.RTTCheck
                ProcessReceivedMessage_RTTCheck(__msg, pa, hostTag, remote);
                break;
            // IDs that match no call of this stub are rejected here without any argument being
            // read. The offset is rewound just as in the header-failure path.
            default:
                __msg.ReadOffset = __msgReadOffset;
                return false;
            }

            // Reached only after a handler has run to completion. An exception thrown while
            // reading arguments or inside a delegate propagates out of this method instead of
            // producing a return value.
            return true;
        }

        

        
        /// <summary>
        /// Handles CMD_Order, whose payload is a single int. Every handler below runs the same
        /// fixed sequence: build the context, read every argument, post-check the read, send an
        /// optional text notification, run the optional before-profiling hook, make the timed
        /// delegate call, warn on false, then run the optional after-profiling hook.
        /// </summary>
        private void ProcessReceivedMessage_CMD_Order(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            // A new context is made per message. It copies the sender, relay flag, encryption mode
            // and compression mode from the packet, so the delegate can see how this message
            // arrived, and it carries hostTag unchanged.
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            int order_num;
            // Arguments must be read in exactly the order the sender wrote them. With only ints, a
            // misordered read still succeeds and silently hands the wrong numbers to the delegate.
            Nettention.Proud.Marshaler.Read(__msg,out order_num);
            // Runs once all arguments are consumed and before any notification or delegate call.
            // Whatever it reports about the message therefore comes before application code acts
            // on the values.
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                // The text is each argument's ToString followed by a comma, so an order_num of 7
                // yields "7,". The string is only built when notification is enabled, which keeps
                // the concatenation cost off the normal path.
                string strText="";
                
                strText+=order_num.ToString();
                strText+=",";
                NotifyCallFromStub(Common.CMD_Order, "", strText);
            }

            // Profiling hooks run only when enableStubProfiling is set. The before summary carries
            // the call ID, sender and hostTag but none of the argument values.
            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.CMD_Order;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            // The timestamp is taken even when profiling is off. Because it follows
            // BeforeRmiInvocation, it excludes that hook from the measured time.
            long ms = PreciseCurrentTime.GetTimeMs();
            bool __ret = CMD_Order(remote,rmiContext,order_num);
            // A false result, including the default delegate's, only raises a warning.
            // ProcessReceivedMessage still returns true for this message.
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.CMD_Order;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                // The span runs from just before the delegate call until now, so it includes the
                // delegate and any warning it triggered. For example, ms = 1000 and a reading of
                // 1012 give an elapsedTime of 12.
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// Join carries two MafiaPacket structures read back to back. The second read starts
        /// wherever the first ended, so any change to BattleStartInfo's wire layout also shifts
        /// where BattleOptionInfo is read from.
        /// </summary>
        private void ProcessReceivedMessage_Join(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            BattleStartInfo battle_start_info;
            // Custom types go through MafiaMarshaler and primitives through the Proud Marshaler.
            // Both advance the same read offset on the same message.
            MafiaPacket.MafiaMarshaler.Read(__msg,out battle_start_info);
            BattleOptionInfo battle_option_info;
            MafiaPacket.MafiaMarshaler.Read(__msg,out battle_option_info);
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                
                // Custom types contribute whatever their ToString yields. The notified text for
                // Join is therefore the start info's text, a comma, the option info's text and a
                // trailing comma.
                strText+=battle_start_info.ToString();
                strText+=",";
                
                strText+=battle_option_info.ToString();
                strText+=",";
                NotifyCallFromStub(Common.Join, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.Join;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            // Both structures reach the delegate in read order, behind the remote and context
            // arguments.
            bool __ret = Join(remote,rmiContext,battle_start_info, battle_option_info);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.Join;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// Ready reads the same BattleStartInfo layout as the first half of Join and nothing after
        /// it.
        /// </summary>
        private void ProcessReceivedMessage_Ready(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            BattleStartInfo battle_start_info;
            // This is the only argument. The post-check that follows runs right after this single
            // structure has been consumed.
            MafiaPacket.MafiaMarshaler.Read(__msg,out battle_start_info);
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                
                strText+=battle_start_info.ToString();
                strText+=",";
                NotifyCallFromStub(Common.Ready, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.Ready;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            bool __ret = Ready(remote,rmiContext,battle_start_info);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.Ready;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// HideStart, HideEnd, Stand and OneShootOneKill all carry one BattleInfo. They differ only
        /// in the ID that routes here and in the delegate invoked.
        /// </summary>
        private void ProcessReceivedMessage_HideStart(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            BattleInfo battle_info;
            // The whole payload is this one structure. Nothing else is read before the post-check.
            MafiaPacket.MafiaMarshaler.Read(__msg,out battle_info);
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                
                strText+=battle_info.ToString();
                strText+=",";
                NotifyCallFromStub(Common.HideStart, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.HideStart;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            // The context and the decoded BattleInfo go straight to the HideStart delegate. Its
            // bool result decides nothing but the warning on the next line.
            bool __ret = HideStart(remote,rmiContext,battle_info);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.HideStart;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// Same single-BattleInfo payload as HideStart. A delegate written for one can be assigned
        /// to the other because the signatures match apart from the type name.
        /// </summary>
        private void ProcessReceivedMessage_HideEnd(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            BattleInfo battle_info;
            MafiaPacket.MafiaMarshaler.Read(__msg,out battle_info);
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                
                strText+=battle_info.ToString();
                strText+=",";
                NotifyCallFromStub(Common.HideEnd, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.HideEnd;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            // Only the HideEnd delegate runs here, even though the payload matches HideStart.
            // Routing is decided entirely by the RmiID read earlier.
            bool __ret = HideEnd(remote,rmiContext,battle_info);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.HideEnd;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// Stand shares the single-BattleInfo payload. Its handler differs from HideStart's only in
        /// the Common.Stand ID it reports and the delegate it calls.
        /// </summary>
        private void ProcessReceivedMessage_Stand(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            BattleInfo battle_info;
            MafiaPacket.MafiaMarshaler.Read(__msg,out battle_info);
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                
                strText+=battle_info.ToString();
                strText+=",";
                NotifyCallFromStub(Common.Stand, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.Stand;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            // As in the other handlers, a Stand delegate that throws skips the warning check and
            // the after-profiling summary, and the exception leaves ProcessReceivedMessage.
            bool __ret = Stand(remote,rmiContext,battle_info);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.Stand;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// ReloadEnd reads the BattleInfo first and the int reload count second. HideReload uses
        /// the same order and types.
        /// </summary>
        private void ProcessReceivedMessage_ReloadEnd(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            BattleInfo battle_info;
            MafiaPacket.MafiaMarshaler.Read(__msg,out battle_info);
            int reload_count;
            // The count is read with the Proud Marshaler directly after the structure and passed
            // on without any range check.
            Nettention.Proud.Marshaler.Read(__msg,out reload_count);
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                
                strText+=battle_info.ToString();
                strText+=",";
                
                // The count follows the structure's text, so a count of 3 makes the notified text
                // end in ",3,".
                strText+=reload_count.ToString();
                strText+=",";
                NotifyCallFromStub(Common.ReloadEnd, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.ReloadEnd;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            bool __ret = ReloadEnd(remote,rmiContext,battle_info, reload_count);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.ReloadEnd;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// GunSwap's payload is a BattleInfo followed by an int gun index. No range check happens
        /// here: any int arrives at the delegate exactly as sent.
        /// </summary>
        private void ProcessReceivedMessage_GunSwap(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            BattleInfo battle_info;
            MafiaPacket.MafiaMarshaler.Read(__msg,out battle_info);
            int gun_index;
            Nettention.Proud.Marshaler.Read(__msg,out gun_index);
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                
                strText+=battle_info.ToString();
                strText+=",";
                
                // With gun_index 1 the notified text is the BattleInfo text followed by ",1,".
                strText+=gun_index.ToString();
                strText+=",";
                NotifyCallFromStub(Common.GunSwap, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.GunSwap;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            bool __ret = GunSwap(remote,rmiContext,battle_info, gun_index);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.GunSwap;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// Shoot reads two custom structures, BattleInfo then BulletInfo, both through
        /// MafiaMarshaler.
        /// </summary>
        private void ProcessReceivedMessage_Shoot(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            BattleInfo battle_info;
            MafiaPacket.MafiaMarshaler.Read(__msg,out battle_info);
            BulletInfo bullet_info;
            // BulletInfo starts where BattleInfo ended, so both sides must agree on BattleInfo's
            // exact wire size for this read to line up.
            MafiaPacket.MafiaMarshaler.Read(__msg,out bullet_info);
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                
                strText+=battle_info.ToString();
                strText+=",";
                
                strText+=bullet_info.ToString();
                strText+=",";
                NotifyCallFromStub(Common.Shoot, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.Shoot;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            bool __ret = Shoot(remote,rmiContext,battle_info, bullet_info);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.Shoot;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// Both arguments are BattleInfo. Only position tells them apart: the first read becomes
        /// battle_info and the second becomes vs_battle_info.
        /// </summary>
        private void ProcessReceivedMessage_Taunt(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            BattleInfo battle_info;
            MafiaPacket.MafiaMarshaler.Read(__msg,out battle_info);
            BattleInfo vs_battle_info;
            MafiaPacket.MafiaMarshaler.Read(__msg,out vs_battle_info);
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                
                strText+=battle_info.ToString();
                strText+=",";
                
                strText+=vs_battle_info.ToString();
                strText+=",";
                NotifyCallFromStub(Common.Taunt, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.Taunt;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            // The two structures reach the delegate in read order, so swapping them here would
            // swap the roles the delegate sees.
            bool __ret = Taunt(remote,rmiContext,battle_info, vs_battle_info);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.Taunt;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// Spawn is the only handler whose first argument is a string. It is read with the Proud
        /// Marshaler ahead of three ints.
        /// </summary>
        private void ProcessReceivedMessage_Spawn(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            string room_id;
            Nettention.Proud.Marshaler.Read(__msg,out room_id);
            int team_id;
            Nettention.Proud.Marshaler.Read(__msg,out team_id);
            int spawn_type_enum;
            Nettention.Proud.Marshaler.Read(__msg,out spawn_type_enum);
            int spawn_id;
            Nettention.Proud.Marshaler.Read(__msg,out spawn_id);
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                
                // For a string, ToString returns the string itself. Room "A1" with team 2, type 0
                // and id 5 notifies "A1,2,0,5,".
                strText+=room_id.ToString();
                strText+=",";
                
                strText+=team_id.ToString();
                strText+=",";
                
                strText+=spawn_type_enum.ToString();
                strText+=",";
                
                strText+=spawn_id.ToString();
                strText+=",";
                NotifyCallFromStub(Common.Spawn, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.Spawn;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            // The ints reach the delegate in read order: team_id, spawn_type_enum, spawn_id. They
            // are passed exactly as received, with no range checks.
            bool __ret = Spawn(remote,rmiContext,room_id, team_id, spawn_type_enum, spawn_id);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.Spawn;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// StartStatusEffect reads four ints in the order player, unit, gun, effect id. The same
        /// first three ints lead every skill call below.
        /// </summary>
        private void ProcessReceivedMessage_StartStatusEffect(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            int player_id;
            Nettention.Proud.Marshaler.Read(__msg,out player_id);
            int unit_id;
            Nettention.Proud.Marshaler.Read(__msg,out unit_id);
            int gun_idx;
            Nettention.Proud.Marshaler.Read(__msg,out gun_idx);
            int statueEffectId;
            // The last int read fills the statueEffectId parameter, named as it stands. It goes to
            // the delegate as the fourth call argument.
            Nettention.Proud.Marshaler.Read(__msg,out statueEffectId);
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                
                strText+=player_id.ToString();
                strText+=",";
                
                strText+=unit_id.ToString();
                strText+=",";
                
                strText+=gun_idx.ToString();
                strText+=",";
                
                strText+=statueEffectId.ToString();
                strText+=",";
                NotifyCallFromStub(Common.StartStatusEffect, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.StartStatusEffect;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            bool __ret = StartStatusEffect(remote,rmiContext,player_id, unit_id, gun_idx, statueEffectId);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.StartStatusEffect;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// OneShootOneKill carries a single BattleInfo, the same payload shape as HideStart and
        /// Stand.
        /// </summary>
        private void ProcessReceivedMessage_OneShootOneKill(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            BattleInfo battle_info;
            MafiaPacket.MafiaMarshaler.Read(__msg,out battle_info);
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                
                strText+=battle_info.ToString();
                strText+=",";
                NotifyCallFromStub(Common.OneShootOneKill, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.OneShootOneKill;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            // Only the OneShootOneKill delegate runs for this ID, even though its payload matches
            // several other calls.
            bool __ret = OneShootOneKill(remote,rmiContext,battle_info);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.OneShootOneKill;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// SkillStart uses the same four-int layout as C2BT_RelaySkillStart. The two differ only in
        /// call ID and delegate.
        /// </summary>
        private void ProcessReceivedMessage_SkillStart(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            int player_id;
            Nettention.Proud.Marshaler.Read(__msg,out player_id);
            int unit_id;
            Nettention.Proud.Marshaler.Read(__msg,out unit_id);
            int gun_idx;
            Nettention.Proud.Marshaler.Read(__msg,out gun_idx);
            int skillId;
            Nettention.Proud.Marshaler.Read(__msg,out skillId);
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                
                strText+=player_id.ToString();
                strText+=",";
                
                strText+=unit_id.ToString();
                strText+=",";
                
                strText+=gun_idx.ToString();
                strText+=",";
                
                // Ids 4, 1, 0 and 12 produce the notified text "4,1,0,12,".
                strText+=skillId.ToString();
                strText+=",";
                NotifyCallFromStub(Common.SkillStart, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.SkillStart;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            bool __ret = SkillStart(remote,rmiContext,player_id, unit_id, gun_idx, skillId);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.SkillStart;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// SkillFire has the longest skill payload: four identifying ints, SpawnId, then a
        /// SkillTargetInfos list read through MafiaMarshaler.
        /// </summary>
        private void ProcessReceivedMessage_SkillFire(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            int player_id;
            Nettention.Proud.Marshaler.Read(__msg,out player_id);
            int unit_id;
            Nettention.Proud.Marshaler.Read(__msg,out unit_id);
            int gun_idx;
            Nettention.Proud.Marshaler.Read(__msg,out gun_idx);
            int skillId;
            Nettention.Proud.Marshaler.Read(__msg,out skillId);
            int SpawnId;
            // SpawnId sits between skillId and the target list on the wire. Inserting or moving
            // any field changes where every later read starts.
            Nettention.Proud.Marshaler.Read(__msg,out SpawnId);
            SkillTargetInfos target_infos;
            // The list is read last, so whatever length encoding MafiaMarshaler uses for it ends
            // the payload just before the post-check.
            MafiaPacket.MafiaMarshaler.Read(__msg,out target_infos);
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                
                strText+=player_id.ToString();
                strText+=",";
                
                strText+=unit_id.ToString();
                strText+=",";
                
                strText+=gun_idx.ToString();
                strText+=",";
                
                strText+=skillId.ToString();
                strText+=",";
                
                strText+=SpawnId.ToString();
                strText+=",";
                
                strText+=target_infos.ToString();
                strText+=",";
                NotifyCallFromStub(Common.SkillFire, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.SkillFire;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            bool __ret = SkillFire(remote,rmiContext,player_id, unit_id, gun_idx, skillId, SpawnId, target_infos);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.SkillFire;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// EndSkill matches SkillStart's four ints and then reads a float through the Proud
        /// Marshaler.
        /// </summary>
        private void ProcessReceivedMessage_EndSkill(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            int player_id;
            Nettention.Proud.Marshaler.Read(__msg,out player_id);
            int unit_id;
            Nettention.Proud.Marshaler.Read(__msg,out unit_id);
            int gun_idx;
            Nettention.Proud.Marshaler.Read(__msg,out gun_idx);
            int skillId;
            Nettention.Proud.Marshaler.Read(__msg,out skillId);
            float Damage_percent;
            Nettention.Proud.Marshaler.Read(__msg,out Damage_percent);
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                
                strText+=player_id.ToString();
                strText+=",";
                
                strText+=unit_id.ToString();
                strText+=",";
                
                strText+=gun_idx.ToString();
                strText+=",";
                
                strText+=skillId.ToString();
                strText+=",";
                
                // float.ToString formats with the thread's current culture, so the decimal
                // separator in the notified text follows that culture.
                strText+=Damage_percent.ToString();
                strText+=",";
                NotifyCallFromStub(Common.EndSkill, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.EndSkill;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            // The float is forwarded unchanged. A value such as 0.5 reaches the delegate as 0.5
            // with no scaling or clamping here.
            bool __ret = EndSkill(remote,rmiContext,player_id, unit_id, gun_idx, skillId, Damage_percent);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.EndSkill;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// StatusEffectFire reads five ints, with Fireplayer_id ahead of player_id, then two
        /// StatusEffectTargetInfos lists of the same type.
        /// </summary>
        private void ProcessReceivedMessage_StatusEffectFire(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            int Fireplayer_id;
            Nettention.Proud.Marshaler.Read(__msg,out Fireplayer_id);
            int player_id;
            Nettention.Proud.Marshaler.Read(__msg,out player_id);
            int unit_id;
            Nettention.Proud.Marshaler.Read(__msg,out unit_id);
            int gun_idx;
            Nettention.Proud.Marshaler.Read(__msg,out gun_idx);
            int root_StEffect;
            Nettention.Proud.Marshaler.Read(__msg,out root_StEffect);
            StatusEffectTargetInfos target_infos;
            MafiaPacket.MafiaMarshaler.Read(__msg,out target_infos);
            StatusEffectTargetInfos delete_target_infos;
            // The second list is read immediately after the first. Because both share a type, only
            // order distinguishes target_infos from delete_target_infos.
            MafiaPacket.MafiaMarshaler.Read(__msg,out delete_target_infos);
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                
                strText+=Fireplayer_id.ToString();
                strText+=",";
                
                strText+=player_id.ToString();
                strText+=",";
                
                strText+=unit_id.ToString();
                strText+=",";
                
                strText+=gun_idx.ToString();
                strText+=",";
                
                strText+=root_StEffect.ToString();
                strText+=",";
                
                strText+=target_infos.ToString();
                strText+=",";
                
                strText+=delete_target_infos.ToString();
                strText+=",";
                NotifyCallFromStub(Common.StatusEffectFire, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.StatusEffectFire;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            // All seven decoded values reach the delegate in read order. This is the widest
            // argument list this stub forwards.
            bool __ret = StatusEffectFire(remote,rmiContext,Fireplayer_id, player_id, unit_id, gun_idx, root_StEffect, target_infos, delete_target_infos);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.StatusEffectFire;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// TimeUpFromClient has no arguments, so nothing is read between the ID and
        /// PostCheckReadMessage.
        /// </summary>
        private void ProcessReceivedMessage_TimeUpFromClient(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                // Without arguments the notified text stays empty, and NotifyCallFromStub receives
                // an empty string.
                string strText="";
                NotifyCallFromStub(Common.TimeUpFromClient, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.TimeUpFromClient;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            bool __ret = TimeUpFromClient(remote,rmiContext);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.TimeUpFromClient;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// Exit has the same empty payload as TimeUpFromClient and RTTCheck. Only the call ID and
        /// delegate differ.
        /// </summary>
        private void ProcessReceivedMessage_Exit(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                NotifyCallFromStub(Common.Exit, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.Exit;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            // Exit is dispatched like every other call. A false return only warns and does not
            // prevent ProcessReceivedMessage from returning true.
            bool __ret = Exit(remote,rmiContext);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.Exit;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// LoadingState reads two ints: the player id, then Percentage. Neither is range-checked,
        /// so a Percentage above 100 or below 0 reaches the delegate unchanged.
        /// </summary>
        private void ProcessReceivedMessage_LoadingState(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            int player_id;
            Nettention.Proud.Marshaler.Read(__msg,out player_id);
            int Percentage;
            Nettention.Proud.Marshaler.Read(__msg,out Percentage);
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                
                strText+=player_id.ToString();
                strText+=",";
                
                // Player 3 at 50 percent notifies "3,50,".
                strText+=Percentage.ToString();
                strText+=",";
                NotifyCallFromStub(Common.LoadingState, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.LoadingState;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            bool __ret = LoadingState(remote,rmiContext,player_id, Percentage);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.LoadingState;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// IsAppBackGround carries a single bool read with the Proud Marshaler.
        /// </summary>
        private void ProcessReceivedMessage_IsAppBackGround(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            bool bBack;
            Nettention.Proud.Marshaler.Read(__msg,out bBack);
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                
                // bool.ToString yields "True" or "False", so a true value notifies "True,".
                strText+=bBack.ToString();
                strText+=",";
                NotifyCallFromStub(Common.IsAppBackGround, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.IsAppBackGround;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            bool __ret = IsAppBackGround(remote,rmiContext,bBack);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.IsAppBackGround;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// HideReload reads the same BattleInfo-then-int payload as ReloadEnd. Only the ID and
        /// delegate differ.
        /// </summary>
        private void ProcessReceivedMessage_HideReload(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            BattleInfo battle_info;
            MafiaPacket.MafiaMarshaler.Read(__msg,out battle_info);
            int reload_count;
            Nettention.Proud.Marshaler.Read(__msg,out reload_count);
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                
                strText+=battle_info.ToString();
                strText+=",";
                
                strText+=reload_count.ToString();
                strText+=",";
                NotifyCallFromStub(Common.HideReload, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.HideReload;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            // The reload count arrives in the second argument position, as it does for ReloadEnd.
            bool __ret = HideReload(remote,rmiContext,battle_info, reload_count);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.HideReload;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// NewWaveResponse carries one int wave index. It is passed to the delegate as read, with
        /// no range check.
        /// </summary>
        private void ProcessReceivedMessage_NewWaveResponse(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            int wave_index;
            Nettention.Proud.Marshaler.Read(__msg,out wave_index);
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                
                // Wave 2 notifies "2,".
                strText+=wave_index.ToString();
                strText+=",";
                NotifyCallFromStub(Common.NewWaveResponse, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.NewWaveResponse;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            bool __ret = NewWaveResponse(remote,rmiContext,wave_index);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.NewWaveResponse;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// C2BT_RelayBattleData carries one BattleData structure, the only call in this stub that
        /// uses that type.
        /// </summary>
        private void ProcessReceivedMessage_C2BT_RelayBattleData(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            BattleData battle_data;
            MafiaPacket.MafiaMarshaler.Read(__msg,out battle_data);
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                
                strText+=battle_data.ToString();
                strText+=",";
                NotifyCallFromStub(Common.C2BT_RelayBattleData, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.C2BT_RelayBattleData;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            // The decoded BattleData is handed over as the sole call argument after the context.
            bool __ret = C2BT_RelayBattleData(remote,rmiContext,battle_data);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.C2BT_RelayBattleData;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// C2BT_RelayEmoji reads two ints, the player id then the emoji id, both passed to the
        /// delegate unchecked.
        /// </summary>
        private void ProcessReceivedMessage_C2BT_RelayEmoji(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            int player_id;
            Nettention.Proud.Marshaler.Read(__msg,out player_id);
            int Emoji_Id;
            Nettention.Proud.Marshaler.Read(__msg,out Emoji_Id);
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                
                strText+=player_id.ToString();
                strText+=",";
                
                // Player 3 sending emoji 7 produces "3,7,".
                strText+=Emoji_Id.ToString();
                strText+=",";
                NotifyCallFromStub(Common.C2BT_RelayEmoji, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.C2BT_RelayEmoji;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            bool __ret = C2BT_RelayEmoji(remote,rmiContext,player_id, Emoji_Id);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.C2BT_RelayEmoji;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// C2BT_RelayReload carries only a BattleInfo, with no reload count, unlike ReloadEnd and
        /// HideReload.
        /// </summary>
        private void ProcessReceivedMessage_C2BT_RelayReload(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            BattleInfo battle_info;
            MafiaPacket.MafiaMarshaler.Read(__msg,out battle_info);
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                
                strText+=battle_info.ToString();
                strText+=",";
                NotifyCallFromStub(Common.C2BT_RelayReload, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.C2BT_RelayReload;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            bool __ret = C2BT_RelayReload(remote,rmiContext,battle_info);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.C2BT_RelayReload;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// C2BT_RelaySkillStart reads the same four ints in the same order as SkillStart: player,
        /// unit, gun, skill.
        /// </summary>
        private void ProcessReceivedMessage_C2BT_RelaySkillStart(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            int player_id;
            Nettention.Proud.Marshaler.Read(__msg,out player_id);
            int unit_id;
            Nettention.Proud.Marshaler.Read(__msg,out unit_id);
            int gun_idx;
            Nettention.Proud.Marshaler.Read(__msg,out gun_idx);
            int skillId;
            Nettention.Proud.Marshaler.Read(__msg,out skillId);
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                
                strText+=player_id.ToString();
                strText+=",";
                
                strText+=unit_id.ToString();
                strText+=",";
                
                strText+=gun_idx.ToString();
                strText+=",";
                
                strText+=skillId.ToString();
                strText+=",";
                NotifyCallFromStub(Common.C2BT_RelaySkillStart, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.C2BT_RelaySkillStart;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            // Although the payload matches SkillStart, only this delegate runs, because routing
            // depends solely on the RmiID.
            bool __ret = C2BT_RelaySkillStart(remote,rmiContext,player_id, unit_id, gun_idx, skillId);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.C2BT_RelaySkillStart;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// C2BT_RelaySkillRelayInfo reads four identifying ints and then a SkillRelayDataInfos
        /// structure through MafiaMarshaler.
        /// </summary>
        private void ProcessReceivedMessage_C2BT_RelaySkillRelayInfo(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            int player_id;
            Nettention.Proud.Marshaler.Read(__msg,out player_id);
            int unit_id;
            Nettention.Proud.Marshaler.Read(__msg,out unit_id);
            int gun_idx;
            Nettention.Proud.Marshaler.Read(__msg,out gun_idx);
            int skillId;
            Nettention.Proud.Marshaler.Read(__msg,out skillId);
            SkillRelayDataInfos data;
            // The structure is the last field. It starts immediately after skillId, so the four
            // int reads must stay in place for it to decode correctly.
            MafiaPacket.MafiaMarshaler.Read(__msg,out data);
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                
                strText+=player_id.ToString();
                strText+=",";
                
                strText+=unit_id.ToString();
                strText+=",";
                
                strText+=gun_idx.ToString();
                strText+=",";
                
                strText+=skillId.ToString();
                strText+=",";
                
                strText+=data.ToString();
                strText+=",";
                NotifyCallFromStub(Common.C2BT_RelaySkillRelayInfo, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.C2BT_RelaySkillRelayInfo;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            bool __ret = C2BT_RelaySkillRelayInfo(remote,rmiContext, player_id, unit_id, gun_idx, skillId, data);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.C2BT_RelaySkillRelayInfo;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// C2BT_RelayZoomInfo reads a BattleInfo and then a bool. The bool is read with the Proud
        /// Marshaler after the custom structure.
        /// </summary>
        private void ProcessReceivedMessage_C2BT_RelayZoomInfo(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            BattleInfo battle_info;
            MafiaPacket.MafiaMarshaler.Read(__msg,out battle_info);
            bool bZoom;
            Nettention.Proud.Marshaler.Read(__msg,out bZoom);
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                
                strText+=battle_info.ToString();
                strText+=",";
                
                // With the zoom flag set, the notified text ends in ",True,".
                strText+=bZoom.ToString();
                strText+=",";
                NotifyCallFromStub(Common.C2BT_RelayZoomInfo, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.C2BT_RelayZoomInfo;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            bool __ret = C2BT_RelayZoomInfo(remote,rmiContext,battle_info, bZoom);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.C2BT_RelayZoomInfo;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// RTTCheck carries no payload. Only the sender and context reach the delegate, and the
        /// delegate call is still timed when profiling is on.
        /// </summary>
        private void ProcessReceivedMessage_RTTCheck(Nettention.Proud.Message __msg, ReceivedMessage pa, object hostTag, HostID remote)
        {
            RmiContext rmiContext = new RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            base.core.PostCheckReadMessage(__msg,"");

            if (enableNotifyCallFromStub)
            {
                string strText="";
                NotifyCallFromStub(Common.RTTCheck, "", strText);
            }

            if(enableStubProfiling)
            {
                BeforeRmiSummary before = new BeforeRmiSummary();
                before.rmiID = Common.RTTCheck;
                before.rmiName = "";
                before.hostID = remote;
                before.hostTag = hostTag;
                BeforeRmiInvocation.Invoke(before);
            }
            long ms = PreciseCurrentTime.GetTimeMs();
            // Whatever the RTTCheck delegate does runs between the timestamp and the
            // after-summary, so its duration is what elapsedTime reports for this call.
            bool __ret = RTTCheck(remote,rmiContext);
            if (!__ret) base.core.ShowNotImplementedRmiWarning("");
            if(enableStubProfiling)
            {
                AfterRmiSummary after = new AfterRmiSummary();
                after.rmiID = Common.RTTCheck;
                after.rmiName = "";
                after.hostID = remote;
                after.hostTag = hostTag;
                after.elapsedTime = PreciseCurrentTime.GetTimeMs() - ms;
                AfterRmiInvocation.Invoke(after);
            }
        }
        
        /// <summary>
        /// Exposes the ID list kept in Common to the base stub. The switch in
        /// ProcessReceivedMessage has to cover the same IDs: an ID in that list without a matching
        /// case falls into the default branch and is rejected.
        /// </summary>
        public override Nettention.Proud.RmiID[] GetRmiIDList
        {
            get
            {
                return Common.RmiIDList;
            }
        }

    };
};
