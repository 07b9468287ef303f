/*
 * Decodes incoming client-to-server remote calls for a ProudNet host and hands each one to a
 * replaceable handler. ProcessReceivedMessage reads the RMI ID at the front of the received
 * message and its switch routes it to one private ProcessReceivedMessage_ method per call. That
 * method builds an RmiContext from the packet, reads the arguments in a fixed order and calls the
 * matching public delegate field. Around each handler call, the notify text and the before and
 * after profiling summaries depend on the base-class flags enableNotifyCallFromStub and
 * enableStubProfiling. A handler returns true when it dealt with the call; the default handlers
 * return false, which leads to a not-implemented warning, while an unreadable or unknown ID
 * rewinds the message and reports false to the caller.
 */
namespace C2S
{
    /// <summary>
    /// Holds one public delegate field per client-to-server call; application code takes over a
    /// call by assigning that field. The base RmiStub supplies core, the enableNotifyCallFromStub
    /// and enableStubProfiling flags and the warning and notify helpers that the handler methods
    /// use.
    /// </summary>
    public class Stub : Nettention.Proud.RmiStub
    {
        /// <summary>
        /// Each RmiName_ constant travels with its RMI through its handler method: it opens the
        /// notify text, fills rmiName in both profiling summaries and is passed to
        /// core.PostCheckReadMessage and core.ShowNotImplementedRmiWarning. Renaming one of these
        /// constants changes only what is reported, not which handler runs; dispatch goes by the
        /// numeric IDs in Common.
        /// </summary>
        public const string RmiName_C2SDupli_Login = "";
        public const string RmiName_C2SEnterCh = "";
        public const string RmiName_C2SSend_Msg = "";
        public const string RmiName_C2SSend_WhisperMsg = "";
        public const string RmiName_C2SMakeGuild = "";
        public const string RmiName_C2SEnterGuild_Channel = "";
        public const string RmiName_C2SUpdate_GuildInfo = "";
        public const string RmiName_C2SOut_of_Guild_Channel = "";
        public const string RmiName_C2SWasUpdateDone = "";
        public const string RmiName_C2SMakeFriendMatch = "";
        public const string RmiName_C2SSuccInsertFriendMatch = "";
        public const string RmiName_C2SSuccDeleteFriendMatch = "";
        public const string RmiName_C2SKickUser = "";
        public const string RmiName_C2SDonatedWASUpdateDone = "";
        public const string RmiName_C2SRequest_FriendlyBattle = "";
        public const string RmiName_C2SResponse_FriendlyBattle = "";
        public const string RmiName_C2SCancel_FriendlyBattle = "";
        public const string RmiName_C2SCuckoo = "";
        public const string RmiName_ToolC2S_SystemMsg = "";
        public const string RmiName_First = "";

        /// <summary>
        /// Called by each handler method after its handler returns, and only when
        /// enableStubProfiling is true, with elapsedTime already filled in. The empty default keeps
        /// the field non-null, so the call sites invoke it without a check; assigning null would
        /// make every profiled call throw at that point.
        /// </summary>
        public Nettention.Proud.RmiStub.AfterRmiInvocationDelegate AfterRmiInvocation = delegate(Nettention.Proud.AfterRmiSummary summary)
        {
        };
        /// <summary>
        /// Called before the handler and before the start time is taken, and only when
        /// enableStubProfiling is true. Work done in a replacement is therefore not counted in the
        /// elapsedTime that AfterRmiInvocation later receives.
        /// </summary>
        public Nettention.Proud.RmiStub.BeforeRmiInvocationDelegate BeforeRmiInvocation = delegate(Nettention.Proud.BeforeRmiSummary summary)
        {
        };
        /// <summary>
        /// Handler for C2SDupli_Login, given the sender, the per-call context and the decoded
        /// user_id. The default returns false, so until a handler that returns true is assigned,
        /// each such call also runs core.ShowNotImplementedRmiWarning with this call's name.
        /// </summary>
        public Stub.C2SDupli_LoginDelegate C2SDupli_Login = delegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong user_id)
        {
            return false;
        };
        /// <summary>
        /// Takes the arguments in the order they are read off the message: sPlatform, sCountry, ch,
        /// user_id, user_name. A replacement must keep this signature and return true to avoid the
        /// not-implemented warning.
        /// </summary>
        public Stub.C2SEnterChDelegate C2SEnterCh = delegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string sPlatform, string sCountry, int ch, ulong user_id, string user_name)
        {
            return false;
        };
        /// <summary>
        /// Takes user_id, user_Name, ch and msg in read order; the default handler, like every
        /// default here, reports the call as not handled.
        /// </summary>
        public Stub.C2SSend_MsgDelegate C2SSend_Msg = delegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong user_id, string user_Name, int ch, string msg)
        {
            return false;
        };
        /// <summary>
        /// The sender's user_id and the recipient's to_user_id share the ulong type, so only their
        /// position in the parameter list tells them apart.
        /// </summary>
        public Stub.C2SSend_WhisperMsgDelegate C2SSend_WhisperMsg = delegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong user_id, string user_Name, ulong to_user_id, string msg)
        {
            return false;
        };
        /// <summary>
        /// Guild_idx arrives as the first argument, ahead of the guild's name and the user fields.
        /// </summary>
        public Stub.C2SMakeGuildDelegate C2SMakeGuild = delegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong Guild_idx, string Guild_Name, ulong user_id, string user_name)
        {
            return false;
        };
        /// <summary>
        /// The final bool bNewUser is the only bool argument among these handlers; its default
        /// behaviour matches the other defaults and returns false.
        /// </summary>
        public Stub.C2SEnterGuild_ChannelDelegate C2SEnterGuild_Channel = delegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong Guild_idx, ulong user_id, string user_name, bool bNewUser)
        {
            return false;
        };
        /// <summary>
        /// Takes a single Guild_idx after the sender and context.
        /// </summary>
        public Stub.C2SUpdate_GuildInfoDelegate C2SUpdate_GuildInfo = delegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong Guild_idx)
        {
            return false;
        };
        /// <summary>
        /// Receives the same guild and user fields as C2SEnterGuild_Channel without the trailing
        /// bool.
        /// </summary>
        public Stub.C2SOut_of_Guild_ChannelDelegate C2SOut_of_Guild_Channel = delegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong Guild_idx, ulong user_id, string user_name)
        {
            return false;
        };
        /// <summary>
        /// Both Guild_idx and info_idx are ulong, so their order in the parameter list is the only
        /// thing that separates them.
        /// </summary>
        public Stub.C2SWasUpdateDoneDelegate C2SWasUpdateDone = delegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong Guild_idx, ulong info_idx)
        {
            return false;
        };
        /// <summary>
        /// Shares its match_idx-only signature with the next two handlers; the RMI ID in the switch
        /// decides which of the three runs.
        /// </summary>
        public Stub.C2SMakeFriendMatchDelegate C2SMakeFriendMatch = delegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong match_idx)
        {
            return false;
        };
        /// <summary>
        /// Same parameter shape as C2SMakeFriendMatch; reached only through the
        /// C2SSuccInsertFriendMatch case.
        /// </summary>
        public Stub.C2SSuccInsertFriendMatchDelegate C2SSuccInsertFriendMatch = delegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong match_idx)
        {
            return false;
        };
        /// <summary>
        /// Same parameter shape as C2SMakeFriendMatch; reached only through the
        /// C2SSuccDeleteFriendMatch case.
        /// </summary>
        public Stub.C2SSuccDeleteFriendMatchDelegate C2SSuccDeleteFriendMatch = delegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong match_idx)
        {
            return false;
        };
        /// <summary>
        /// Takes Guild_idx then user_id, both ulong, in that order.
        /// </summary>
        public Stub.C2SKickUserDelegate C2SKickUser = delegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong Guild_idx, ulong user_id)
        {
            return false;
        };
        /// <summary>
        /// Receives six decoded arguments: three ulongs, two ints and a string, in the order they
        /// were read.
        /// </summary>
        public Stub.C2SDonatedWASUpdateDoneDelegate C2SDonatedWASUpdateDone = delegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong Guild_idx, ulong info_idx, ulong receive_user_idx, int ngunMasterID, int ncount, string Send_user_name)
        {
            return false;
        };
        /// <summary>
        /// The widest handler here, taking nine decoded arguments after the sender and context; its
        /// order must stay in step with the reads in
        /// ProcessReceivedMessage_C2SRequest_FriendlyBattle.
        /// </summary>
        public Stub.C2SRequest_FriendlyBattleDelegate C2SRequest_FriendlyBattle = delegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong from_user_id, string from_name, int from_Lv, int from_fame, ulong to_user_id, int mapid, int game_type, string from_sfamilyName, int from_nfamilyidx)
        {
            return false;
        };
        /// <summary>
        /// The int reason sits between two ulongs, so it is read and passed in the middle of the
        /// list.
        /// </summary>
        public Stub.C2SResponse_FriendlyBattleDelegate C2SResponse_FriendlyBattle = delegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong from_user_id, int reason, ulong match_idx)
        {
            return false;
        };
        /// <summary>
        /// Takes from_user_id then to_user_id, both ulong.
        /// </summary>
        public Stub.C2SCancel_FriendlyBattleDelegate C2SCancel_FriendlyBattle = delegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong from_user_id, ulong to_user_id)
        {
            return false;
        };
        /// <summary>
        /// Takes an int nSystemIdx followed by the msg string.
        /// </summary>
        public Stub.C2SCuckooDelegate C2SCuckoo = delegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nSystemIdx, string msg)
        {
            return false;
        };
        /// <summary>
        /// Opens with the same sPlatform and sCountry pair as C2SEnterCh, followed by nSystemIdx
        /// and msg.
        /// </summary>
        public Stub.ToolC2S_SystemMsgDelegate ToolC2S_SystemMsg = delegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string sPlatform, string sCountry, int nSystemIdx, string msg)
        {
            return false;
        };
        /// <summary>
        /// Sets nothing itself; the field initializers above have already given each delegate its
        /// default, so a new Stub answers every known call with false until handlers are assigned.
        /// </summary>
        public Stub()
        {
        }
        /// <summary>
        /// Entry point for each received message. It returns true once a known RMI ID has been read
        /// and dispatched, whatever the handler returned. It returns false when the ID cannot be
        /// read or matches no case, and in both cases it first puts the message's read position
        /// back. hostTag is passed unchanged into the RmiContext and the profiling summaries.
        /// </summary>
        public override bool ProcessReceivedMessage(Nettention.Proud.ReceivedMessage pa, object hostTag)
        {
            // remote is taken once here and handed to the handler method, which uses it for the
            // handler's first parameter and the summaries' hostID, while rmiContext.sentFrom is
            // read from pa again.
            Nettention.Proud.HostID remote = pa.RemoteHostID;
            // A message with no sender host only raises a warning; dispatch continues with
            // HostID_None as remote.
            if (remote == Nettention.Proud.HostID.HostID_None)
            {
                base.ShowUnknownHostIDWarning(remote);
            }
            Nettention.Proud.Message __msg = pa.ReadOnlyMessage;
            // Saved before anything is read so that both failure paths below can rewind the
            // message to where this stub started, leaving it unconsumed after a false return.
            int __msgOldReadOffset = __msg.ReadOffset;
            Nettention.Proud.RmiID __msgID = default(Nettention.Proud.RmiID);
            // The RMI ID is the first value read. If it cannot be read, the offset is rewound and
            // false returned without touching any handler.
            if (!__msg.Read(out __msgID))
            {
                __msg.ReadOffset = __msgOldReadOffset;
                return false;
            }
            // Each case compares against an ID constant in Common and calls the method that reads
            // that RMI's arguments. Adding a call means keeping an ID constant, a case here, a
            // handler method, a name constant, a delegate type and a delegate field consistent
            // with one another.
            switch (__msgID)
            {
                case Common.C2SDupli_Login:
                    this.ProcessReceivedMessage_C2SDupli_Login(__msg, pa, hostTag, remote);
                    break;
                case Common.C2SEnterCh:
                    this.ProcessReceivedMessage_C2SEnterCh(__msg, pa, hostTag, remote);
                    break;
                case Common.C2SSend_Msg:
                    this.ProcessReceivedMessage_C2SSend_Msg(__msg, pa, hostTag, remote);
                    break;
                case Common.C2SSend_WhisperMsg:
                    this.ProcessReceivedMessage_C2SSend_WhisperMsg(__msg, pa, hostTag, remote);
                    break;
                case Common.C2SMakeGuild:
                    this.ProcessReceivedMessage_C2SMakeGuild(__msg, pa, hostTag, remote);
                    break;
                case Common.C2SEnterGuild_Channel:
                    this.ProcessReceivedMessage_C2SEnterGuild_Channel(__msg, pa, hostTag, remote);
                    break;
                case Common.C2SUpdate_GuildInfo:
                    this.ProcessReceivedMessage_C2SUpdate_GuildInfo(__msg, pa, hostTag, remote);
                    break;
                case Common.C2SOut_of_Guild_Channel:
                    this.ProcessReceivedMessage_C2SOut_of_Guild_Channel(__msg, pa, hostTag, remote);
                    break;
                case Common.C2SWasUpdateDone:
                    this.ProcessReceivedMessage_C2SWasUpdateDone(__msg, pa, hostTag, remote);
                    break;
                case Common.C2SMakeFriendMatch:
                    this.ProcessReceivedMessage_C2SMakeFriendMatch(__msg, pa, hostTag, remote);
                    break;
                case Common.C2SSuccInsertFriendMatch:
                    this.ProcessReceivedMessage_C2SSuccInsertFriendMatch(__msg, pa, hostTag, remote);
                    break;
                case Common.C2SSuccDeleteFriendMatch:
                    this.ProcessReceivedMessage_C2SSuccDeleteFriendMatch(__msg, pa, hostTag, remote);
                    break;
                case Common.C2SKickUser:
                    this.ProcessReceivedMessage_C2SKickUser(__msg, pa, hostTag, remote);
                    break;
                case Common.C2SDonatedWASUpdateDone:
                    this.ProcessReceivedMessage_C2SDonatedWASUpdateDone(__msg, pa, hostTag, remote);
                    break;
                case Common.C2SRequest_FriendlyBattle:
                    this.ProcessReceivedMessage_C2SRequest_FriendlyBattle(__msg, pa, hostTag, remote);
                    break;
                case Common.C2SResponse_FriendlyBattle:
                    this.ProcessReceivedMessage_C2SResponse_FriendlyBattle(__msg, pa, hostTag, remote);
                    break;
                case Common.C2SCancel_FriendlyBattle:
                    this.ProcessReceivedMessage_C2SCancel_FriendlyBattle(__msg, pa, hostTag, remote);
                    break;
                case Common.C2SCuckoo:
                    this.ProcessReceivedMessage_C2SCuckoo(__msg, pa, hostTag, remote);
                    break;
                case Common.ToolC2S_SystemMsg:
                    this.ProcessReceivedMessage_ToolC2S_SystemMsg(__msg, pa, hostTag, remote);
                    break;
                // An ID this stub does not know is not treated as an error: the offset goes back
                // to where the ID began and false is returned.
                default:
                    __msg.ReadOffset = __msgOldReadOffset;
                    return false;
            }
            // True here only means the ID was recognised; a handler that returned false has
            // already been reported inside its handler method and does not change this result.
            return true;
        }
        /// <summary>
        /// Decodes C2SDupli_Login, whose only argument is a ulong user_id. It then runs the steps
        /// that every handler method below repeats in the same order: build the context, read the
        /// arguments, post-check, optional notify text, optional before-summary, timed handler
        /// call, warning on false, optional after-summary.
        /// </summary>
        private void ProcessReceivedMessage_C2SDupli_Login(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
        {
            // A fresh context per call carries the packet's sender, relay flag, host tag and
            // encryption and compression modes to the handler; no context is shared between
            // messages.
            Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            ulong user_id;
            // Reading starts at the offset just past the RMI ID, so the order of the reads must
            // match the order in which the sender wrote the arguments.
            Nettention.Proud.Marshaler.Read(__msg, out user_id);
            // Called once all arguments have been read, with this call's name, so core sees the
            // message in its state after the whole argument list.
            base.core.PostCheckReadMessage(__msg, Stub.RmiName_C2SDupli_Login);
            if (this.enableNotifyCallFromStub)
            {
                // Builds the name, then " :", then each argument followed by a comma; for user_id
                // 42 the text is the name followed by " :42,".
                string __text = Stub.RmiName_C2SDupli_Login + " :";
                __text = __text + user_id.ToString() + ",";
                base.NotifyCallFromStub(Common.C2SDupli_Login, Stub.RmiName_C2SDupli_Login, __text);
            }
            if (this.enableStubProfiling)
            {
                // The before-summary carries the ID, name, sender and host tag, but no timing,
                // since the handler has not run yet.
                Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
                __summary.rmiID = Common.C2SDupli_Login;
                __summary.rmiName = Stub.RmiName_C2SDupli_Login;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                this.BeforeRmiInvocation(__summary);
            }
            // The start time is taken even when profiling is off; it is used only for elapsedTime
            // below.
            long __fpStart = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
            // remote and rmiContext come first, followed by the decoded arguments in read order.
            bool __ret = this.C2SDupli_Login(remote, rmiContext, user_id);
            if (!__ret)
            {
                // Reached whenever the handler returns false, which includes the default handler
                // assigned to C2SDupli_Login.
                base.core.ShowNotImplementedRmiWarning(Stub.RmiName_C2SDupli_Login);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
                __summary.rmiID = Common.C2SDupli_Login;
                __summary.rmiName = Stub.RmiName_C2SDupli_Login;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                // Milliseconds spent in the handler call and any warning call; for a start of 1000
                // and a later reading of 1007, elapsedTime is 7.
                __summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __fpStart;
                this.AfterRmiInvocation(__summary);
            }
        }
        /// <summary>
        /// Decodes C2SEnterCh, whose five arguments mix two strings, an int, a ulong and another
        /// string.
        /// </summary>
        private void ProcessReceivedMessage_C2SEnterCh(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
        {
            // Filled from the same five packet properties as in every other handler method, so
            // handlers can compare sentFrom with remote or inspect relayed and the modes.
            Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            string sPlatform;
            // sPlatform and sCountry are the first two strings on the wire; swapping two reads of
            // the same type would quietly exchange the values instead of failing.
            Nettention.Proud.Marshaler.Read(__msg, out sPlatform);
            string sCountry;
            Nettention.Proud.Marshaler.Read(__msg, out sCountry);
            int ch;
            Nettention.Proud.Marshaler.Read(__msg, out ch);
            ulong user_id;
            Nettention.Proud.Marshaler.Read(__msg, out user_id);
            string user_name;
            Nettention.Proud.Marshaler.Read(__msg, out user_name);
            // Runs only after user_name, the last field, so every argument of C2SEnterCh has been
            // consumed first.
            base.core.PostCheckReadMessage(__msg, Stub.RmiName_C2SEnterCh);
            if (this.enableNotifyCallFromStub)
            {
                // With sPlatform "A", sCountry "B", ch 3, user_id 10 and user_name "N", the text
                // is the name followed by " :A,B,3,10,N," with a trailing comma.
                string __text = Stub.RmiName_C2SEnterCh + " :";
                __text = __text + sPlatform.ToString() + ",";
                __text = __text + sCountry.ToString() + ",";
                __text = __text + ch.ToString() + ",";
                __text = __text + user_id.ToString() + ",";
                __text = __text + user_name.ToString() + ",";
                base.NotifyCallFromStub(Common.C2SEnterCh, Stub.RmiName_C2SEnterCh, __text);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
                __summary.rmiID = Common.C2SEnterCh;
                __summary.rmiName = Stub.RmiName_C2SEnterCh;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                this.BeforeRmiInvocation(__summary);
            }
            long __fpStart = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
            // The argument order here repeats the read order above, which is also the parameter
            // order of C2SEnterChDelegate.
            bool __ret = this.C2SEnterCh(remote, rmiContext, sPlatform, sCountry, ch, user_id, user_name);
            if (!__ret)
            {
                base.core.ShowNotImplementedRmiWarning(Stub.RmiName_C2SEnterCh);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
                __summary.rmiID = Common.C2SEnterCh;
                __summary.rmiName = Stub.RmiName_C2SEnterCh;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                __summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __fpStart;
                this.AfterRmiInvocation(__summary);
            }
        }
        /// <summary>
        /// Decodes C2SSend_Msg: a ulong user_id, a string user_Name, an int ch and the string msg.
        /// </summary>
        private void ProcessReceivedMessage_C2SSend_Msg(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
        {
            Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            ulong user_id;
            Nettention.Proud.Marshaler.Read(__msg, out user_id);
            string user_Name;
            Nettention.Proud.Marshaler.Read(__msg, out user_Name);
            int ch;
            Nettention.Proud.Marshaler.Read(__msg, out ch);
            string msg;
            // msg is the last value read, so PostCheckReadMessage runs only after the whole text
            // has been consumed.
            Nettention.Proud.Marshaler.Read(__msg, out msg);
            base.core.PostCheckReadMessage(__msg, Stub.RmiName_C2SSend_Msg);
            if (this.enableNotifyCallFromStub)
            {
                // Values are joined as they are, so a comma inside user_Name or msg sits among the
                // separators; the text is for display and is not parsed back here.
                string __text = Stub.RmiName_C2SSend_Msg + " :";
                __text = __text + user_id.ToString() + ",";
                __text = __text + user_Name.ToString() + ",";
                __text = __text + ch.ToString() + ",";
                __text = __text + msg.ToString() + ",";
                base.NotifyCallFromStub(Common.C2SSend_Msg, Stub.RmiName_C2SSend_Msg, __text);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
                __summary.rmiID = Common.C2SSend_Msg;
                __summary.rmiName = Stub.RmiName_C2SSend_Msg;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                this.BeforeRmiInvocation(__summary);
            }
            long __fpStart = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
            // The handler receives ch third, after the two user fields, matching the read order.
            bool __ret = this.C2SSend_Msg(remote, rmiContext, user_id, user_Name, ch, msg);
            if (!__ret)
            {
                base.core.ShowNotImplementedRmiWarning(Stub.RmiName_C2SSend_Msg);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
                __summary.rmiID = Common.C2SSend_Msg;
                __summary.rmiName = Stub.RmiName_C2SSend_Msg;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                __summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __fpStart;
                this.AfterRmiInvocation(__summary);
            }
        }
        /// <summary>
        /// Decodes C2SSend_WhisperMsg, which carries both a sender user_id and a recipient
        /// to_user_id.
        /// </summary>
        private void ProcessReceivedMessage_C2SSend_WhisperMsg(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
        {
            Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            ulong user_id;
            Nettention.Proud.Marshaler.Read(__msg, out user_id);
            string user_Name;
            Nettention.Proud.Marshaler.Read(__msg, out user_Name);
            ulong to_user_id;
            // to_user_id is read third, after the sender's name; since user_id and to_user_id
            // share a type, only this order keeps sender and recipient apart.
            Nettention.Proud.Marshaler.Read(__msg, out to_user_id);
            string msg;
            Nettention.Proud.Marshaler.Read(__msg, out msg);
            base.core.PostCheckReadMessage(__msg, Stub.RmiName_C2SSend_WhisperMsg);
            if (this.enableNotifyCallFromStub)
            {
                // With user_id 1, user_Name "S", to_user_id 2 and msg "hi", the text is the name
                // followed by " :1,S,2,hi,".
                string __text = Stub.RmiName_C2SSend_WhisperMsg + " :";
                __text = __text + user_id.ToString() + ",";
                __text = __text + user_Name.ToString() + ",";
                __text = __text + to_user_id.ToString() + ",";
                __text = __text + msg.ToString() + ",";
                base.NotifyCallFromStub(Common.C2SSend_WhisperMsg, Stub.RmiName_C2SSend_WhisperMsg, __text);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
                __summary.rmiID = Common.C2SSend_WhisperMsg;
                __summary.rmiName = Stub.RmiName_C2SSend_WhisperMsg;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                this.BeforeRmiInvocation(__summary);
            }
            long __fpStart = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
            // If the handler returns false, the warning below is still raised after the handler
            // has run; nothing is undone.
            bool __ret = this.C2SSend_WhisperMsg(remote, rmiContext, user_id, user_Name, to_user_id, msg);
            if (!__ret)
            {
                base.core.ShowNotImplementedRmiWarning(Stub.RmiName_C2SSend_WhisperMsg);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
                __summary.rmiID = Common.C2SSend_WhisperMsg;
                __summary.rmiName = Stub.RmiName_C2SSend_WhisperMsg;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                __summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __fpStart;
                this.AfterRmiInvocation(__summary);
            }
        }
        /// <summary>
        /// Decodes C2SMakeGuild: Guild_idx, Guild_Name, user_id and user_name, in that order.
        /// </summary>
        private void ProcessReceivedMessage_C2SMakeGuild(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
        {
            Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            ulong Guild_idx;
            // The guild index comes first here, unlike the chat calls, which start with the user's
            // id.
            Nettention.Proud.Marshaler.Read(__msg, out Guild_idx);
            string Guild_Name;
            Nettention.Proud.Marshaler.Read(__msg, out Guild_Name);
            ulong user_id;
            Nettention.Proud.Marshaler.Read(__msg, out user_id);
            string user_name;
            Nettention.Proud.Marshaler.Read(__msg, out user_name);
            base.core.PostCheckReadMessage(__msg, Stub.RmiName_C2SMakeGuild);
            if (this.enableNotifyCallFromStub)
            {
                // For Guild_idx 7, Guild_Name "G", user_id 3 and user_name "U" the text is the
                // name followed by " :7,G,3,U,".
                string __text = Stub.RmiName_C2SMakeGuild + " :";
                __text = __text + Guild_idx.ToString() + ",";
                __text = __text + Guild_Name.ToString() + ",";
                __text = __text + user_id.ToString() + ",";
                __text = __text + user_name.ToString() + ",";
                base.NotifyCallFromStub(Common.C2SMakeGuild, Stub.RmiName_C2SMakeGuild, __text);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
                __summary.rmiID = Common.C2SMakeGuild;
                __summary.rmiName = Stub.RmiName_C2SMakeGuild;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                this.BeforeRmiInvocation(__summary);
            }
            long __fpStart = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
            // The handler sees Guild_Name before user_id, the same as on the wire.
            bool __ret = this.C2SMakeGuild(remote, rmiContext, Guild_idx, Guild_Name, user_id, user_name);
            if (!__ret)
            {
                base.core.ShowNotImplementedRmiWarning(Stub.RmiName_C2SMakeGuild);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
                __summary.rmiID = Common.C2SMakeGuild;
                __summary.rmiName = Stub.RmiName_C2SMakeGuild;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                __summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __fpStart;
                this.AfterRmiInvocation(__summary);
            }
        }
        /// <summary>
        /// Decodes C2SEnterGuild_Channel, the only call here that ends with a bool.
        /// </summary>
        private void ProcessReceivedMessage_C2SEnterGuild_Channel(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
        {
            Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            ulong Guild_idx;
            Nettention.Proud.Marshaler.Read(__msg, out Guild_idx);
            ulong user_id;
            Nettention.Proud.Marshaler.Read(__msg, out user_id);
            string user_name;
            Nettention.Proud.Marshaler.Read(__msg, out user_name);
            bool bNewUser;
            // bNewUser is read last, after the three guild and user fields.
            Nettention.Proud.Marshaler.Read(__msg, out bNewUser);
            base.core.PostCheckReadMessage(__msg, Stub.RmiName_C2SEnterGuild_Channel);
            if (this.enableNotifyCallFromStub)
            {
                string __text = Stub.RmiName_C2SEnterGuild_Channel + " :";
                __text = __text + Guild_idx.ToString() + ",";
                __text = __text + user_id.ToString() + ",";
                __text = __text + user_name.ToString() + ",";
                // bool.ToString() yields "True" or "False", so Guild_idx 5, user_id 9, user_name
                // "N" and bNewUser true give the name followed by " :5,9,N,True,".
                __text = __text + bNewUser.ToString() + ",";
                base.NotifyCallFromStub(Common.C2SEnterGuild_Channel, Stub.RmiName_C2SEnterGuild_Channel, __text);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
                __summary.rmiID = Common.C2SEnterGuild_Channel;
                __summary.rmiName = Stub.RmiName_C2SEnterGuild_Channel;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                this.BeforeRmiInvocation(__summary);
            }
            long __fpStart = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
            // bNewUser is passed last, matching both the read order and
            // C2SEnterGuild_ChannelDelegate.
            bool __ret = this.C2SEnterGuild_Channel(remote, rmiContext, Guild_idx, user_id, user_name, bNewUser);
            if (!__ret)
            {
                base.core.ShowNotImplementedRmiWarning(Stub.RmiName_C2SEnterGuild_Channel);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
                __summary.rmiID = Common.C2SEnterGuild_Channel;
                __summary.rmiName = Stub.RmiName_C2SEnterGuild_Channel;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                __summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __fpStart;
                this.AfterRmiInvocation(__summary);
            }
        }
        /// <summary>
        /// Decodes C2SUpdate_GuildInfo, whose single argument is Guild_idx.
        /// </summary>
        private void ProcessReceivedMessage_C2SUpdate_GuildInfo(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
        {
            Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            ulong Guild_idx;
            Nettention.Proud.Marshaler.Read(__msg, out Guild_idx);
            // With only one value read, this post-check follows the read of Guild_idx directly.
            base.core.PostCheckReadMessage(__msg, Stub.RmiName_C2SUpdate_GuildInfo);
            if (this.enableNotifyCallFromStub)
            {
                string __text = Stub.RmiName_C2SUpdate_GuildInfo + " :";
                // For Guild_idx 12 the text is the name followed by " :12,".
                __text = __text + Guild_idx.ToString() + ",";
                base.NotifyCallFromStub(Common.C2SUpdate_GuildInfo, Stub.RmiName_C2SUpdate_GuildInfo, __text);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
                __summary.rmiID = Common.C2SUpdate_GuildInfo;
                __summary.rmiName = Stub.RmiName_C2SUpdate_GuildInfo;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                this.BeforeRmiInvocation(__summary);
            }
            long __fpStart = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
            // Only remote, the context and Guild_idx reach the handler.
            bool __ret = this.C2SUpdate_GuildInfo(remote, rmiContext, Guild_idx);
            if (!__ret)
            {
                base.core.ShowNotImplementedRmiWarning(Stub.RmiName_C2SUpdate_GuildInfo);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
                __summary.rmiID = Common.C2SUpdate_GuildInfo;
                __summary.rmiName = Stub.RmiName_C2SUpdate_GuildInfo;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                __summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __fpStart;
                this.AfterRmiInvocation(__summary);
            }
        }
        /// <summary>
        /// Decodes C2SOut_of_Guild_Channel: Guild_idx, user_id and user_name, the same leading
        /// fields as C2SEnterGuild_Channel.
        /// </summary>
        private void ProcessReceivedMessage_C2SOut_of_Guild_Channel(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
        {
            Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            ulong Guild_idx;
            // Read in the same order as in C2SEnterGuild_Channel, but nothing follows user_name
            // here.
            Nettention.Proud.Marshaler.Read(__msg, out Guild_idx);
            ulong user_id;
            Nettention.Proud.Marshaler.Read(__msg, out user_id);
            string user_name;
            Nettention.Proud.Marshaler.Read(__msg, out user_name);
            base.core.PostCheckReadMessage(__msg, Stub.RmiName_C2SOut_of_Guild_Channel);
            if (this.enableNotifyCallFromStub)
            {
                string __text = Stub.RmiName_C2SOut_of_Guild_Channel + " :";
                __text = __text + Guild_idx.ToString() + ",";
                __text = __text + user_id.ToString() + ",";
                // With Guild_idx 4, user_id 8 and user_name "L", the text is the name followed by
                // " :4,8,L,".
                __text = __text + user_name.ToString() + ",";
                base.NotifyCallFromStub(Common.C2SOut_of_Guild_Channel, Stub.RmiName_C2SOut_of_Guild_Channel, __text);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
                __summary.rmiID = Common.C2SOut_of_Guild_Channel;
                __summary.rmiName = Stub.RmiName_C2SOut_of_Guild_Channel;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                this.BeforeRmiInvocation(__summary);
            }
            long __fpStart = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
            // A false return from this handler is reported under RmiName_C2SOut_of_Guild_Channel.
            bool __ret = this.C2SOut_of_Guild_Channel(remote, rmiContext, Guild_idx, user_id, user_name);
            if (!__ret)
            {
                base.core.ShowNotImplementedRmiWarning(Stub.RmiName_C2SOut_of_Guild_Channel);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
                __summary.rmiID = Common.C2SOut_of_Guild_Channel;
                __summary.rmiName = Stub.RmiName_C2SOut_of_Guild_Channel;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                __summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __fpStart;
                this.AfterRmiInvocation(__summary);
            }
        }
        /// <summary>
        /// Decodes C2SWasUpdateDone, two ulongs read as Guild_idx and then info_idx.
        /// </summary>
        private void ProcessReceivedMessage_C2SWasUpdateDone(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
        {
            Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            ulong Guild_idx;
            Nettention.Proud.Marshaler.Read(__msg, out Guild_idx);
            ulong info_idx;
            // info_idx is read second; exchanging these two reads would swap the values without
            // any error, as both are ulong.
            Nettention.Proud.Marshaler.Read(__msg, out info_idx);
            base.core.PostCheckReadMessage(__msg, Stub.RmiName_C2SWasUpdateDone);
            if (this.enableNotifyCallFromStub)
            {
                string __text = Stub.RmiName_C2SWasUpdateDone + " :";
                __text = __text + Guild_idx.ToString() + ",";
                // For Guild_idx 2 and info_idx 30 the text is the name followed by " :2,30,".
                __text = __text + info_idx.ToString() + ",";
                base.NotifyCallFromStub(Common.C2SWasUpdateDone, Stub.RmiName_C2SWasUpdateDone, __text);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
                __summary.rmiID = Common.C2SWasUpdateDone;
                __summary.rmiName = Stub.RmiName_C2SWasUpdateDone;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                this.BeforeRmiInvocation(__summary);
            }
            long __fpStart = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
            // Guild_idx and info_idx go to the handler in read order.
            bool __ret = this.C2SWasUpdateDone(remote, rmiContext, Guild_idx, info_idx);
            if (!__ret)
            {
                base.core.ShowNotImplementedRmiWarning(Stub.RmiName_C2SWasUpdateDone);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
                __summary.rmiID = Common.C2SWasUpdateDone;
                __summary.rmiName = Stub.RmiName_C2SWasUpdateDone;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                __summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __fpStart;
                this.AfterRmiInvocation(__summary);
            }
        }
        /// <summary>
        /// Decodes C2SMakeFriendMatch. It shares the match_idx-only argument list with the next two
        /// methods; only the RMI ID, the name constant and the delegate differ, so the switch case
        /// decides which handler sees a given match_idx.
        /// </summary>
        private void ProcessReceivedMessage_C2SMakeFriendMatch(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
        {
            Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            ulong match_idx;
            // The single ulong argument follows the RMI ID directly.
            Nettention.Proud.Marshaler.Read(__msg, out match_idx);
            base.core.PostCheckReadMessage(__msg, Stub.RmiName_C2SMakeFriendMatch);
            if (this.enableNotifyCallFromStub)
            {
                string __text = Stub.RmiName_C2SMakeFriendMatch + " :";
                // For match_idx 77 the text is the name followed by " :77,".
                __text = __text + match_idx.ToString() + ",";
                base.NotifyCallFromStub(Common.C2SMakeFriendMatch, Stub.RmiName_C2SMakeFriendMatch, __text);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
                __summary.rmiID = Common.C2SMakeFriendMatch;
                __summary.rmiName = Stub.RmiName_C2SMakeFriendMatch;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                this.BeforeRmiInvocation(__summary);
            }
            long __fpStart = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
            // Profiling before-summary and timing both wrap this one call.
            bool __ret = this.C2SMakeFriendMatch(remote, rmiContext, match_idx);
            if (!__ret)
            {
                base.core.ShowNotImplementedRmiWarning(Stub.RmiName_C2SMakeFriendMatch);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
                __summary.rmiID = Common.C2SMakeFriendMatch;
                __summary.rmiName = Stub.RmiName_C2SMakeFriendMatch;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                __summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __fpStart;
                this.AfterRmiInvocation(__summary);
            }
        }
        /// <summary>
        /// Decodes C2SSuccInsertFriendMatch; same wire layout as C2SMakeFriendMatch, one ulong
        /// match_idx.
        /// </summary>
        private void ProcessReceivedMessage_C2SSuccInsertFriendMatch(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
        {
            Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            ulong match_idx;
            Nettention.Proud.Marshaler.Read(__msg, out match_idx);
            // Reported under RmiName_C2SSuccInsertFriendMatch, which is what keeps it apart from
            // the two calls with the same layout.
            base.core.PostCheckReadMessage(__msg, Stub.RmiName_C2SSuccInsertFriendMatch);
            if (this.enableNotifyCallFromStub)
            {
                string __text = Stub.RmiName_C2SSuccInsertFriendMatch + " :";
                __text = __text + match_idx.ToString() + ",";
                base.NotifyCallFromStub(Common.C2SSuccInsertFriendMatch, Stub.RmiName_C2SSuccInsertFriendMatch, __text);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
                __summary.rmiID = Common.C2SSuccInsertFriendMatch;
                __summary.rmiName = Stub.RmiName_C2SSuccInsertFriendMatch;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                this.BeforeRmiInvocation(__summary);
            }
            long __fpStart = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
            // Routed to the C2SSuccInsertFriendMatch field, not to C2SMakeFriendMatch, even though
            // the argument is the same.
            bool __ret = this.C2SSuccInsertFriendMatch(remote, rmiContext, match_idx);
            if (!__ret)
            {
                base.core.ShowNotImplementedRmiWarning(Stub.RmiName_C2SSuccInsertFriendMatch);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
                __summary.rmiID = Common.C2SSuccInsertFriendMatch;
                __summary.rmiName = Stub.RmiName_C2SSuccInsertFriendMatch;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                __summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __fpStart;
                this.AfterRmiInvocation(__summary);
            }
        }
        /// <summary>
        /// Decodes C2SSuccDeleteFriendMatch; same wire layout as the two match methods above.
        /// </summary>
        private void ProcessReceivedMessage_C2SSuccDeleteFriendMatch(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
        {
            Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            ulong match_idx;
            Nettention.Proud.Marshaler.Read(__msg, out match_idx);
            base.core.PostCheckReadMessage(__msg, Stub.RmiName_C2SSuccDeleteFriendMatch);
            if (this.enableNotifyCallFromStub)
            {
                string __text = Stub.RmiName_C2SSuccDeleteFriendMatch + " :";
                __text = __text + match_idx.ToString() + ",";
                // The notify text has the same shape as in the other two match methods, and only
                // the leading name tells them apart.
                base.NotifyCallFromStub(Common.C2SSuccDeleteFriendMatch, Stub.RmiName_C2SSuccDeleteFriendMatch, __text);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
                __summary.rmiID = Common.C2SSuccDeleteFriendMatch;
                __summary.rmiName = Stub.RmiName_C2SSuccDeleteFriendMatch;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                this.BeforeRmiInvocation(__summary);
            }
            long __fpStart = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
            // Routed to the C2SSuccDeleteFriendMatch field.
            bool __ret = this.C2SSuccDeleteFriendMatch(remote, rmiContext, match_idx);
            if (!__ret)
            {
                base.core.ShowNotImplementedRmiWarning(Stub.RmiName_C2SSuccDeleteFriendMatch);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
                __summary.rmiID = Common.C2SSuccDeleteFriendMatch;
                __summary.rmiName = Stub.RmiName_C2SSuccDeleteFriendMatch;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                __summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __fpStart;
                this.AfterRmiInvocation(__summary);
            }
        }
        /// <summary>
        /// Decodes C2SKickUser: Guild_idx first, then user_id, both ulong.
        /// </summary>
        private void ProcessReceivedMessage_C2SKickUser(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
        {
            Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            ulong Guild_idx;
            Nettention.Proud.Marshaler.Read(__msg, out Guild_idx);
            ulong user_id;
            // user_id is read second; as with the other ulong pairs, the read order alone
            // separates the two values.
            Nettention.Proud.Marshaler.Read(__msg, out user_id);
            base.core.PostCheckReadMessage(__msg, Stub.RmiName_C2SKickUser);
            if (this.enableNotifyCallFromStub)
            {
                string __text = Stub.RmiName_C2SKickUser + " :";
                __text = __text + Guild_idx.ToString() + ",";
                // For Guild_idx 6 and user_id 11 the text is the name followed by " :6,11,".
                __text = __text + user_id.ToString() + ",";
                base.NotifyCallFromStub(Common.C2SKickUser, Stub.RmiName_C2SKickUser, __text);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
                __summary.rmiID = Common.C2SKickUser;
                __summary.rmiName = Stub.RmiName_C2SKickUser;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                this.BeforeRmiInvocation(__summary);
            }
            long __fpStart = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
            // The handler receives the guild before the user, as read.
            bool __ret = this.C2SKickUser(remote, rmiContext, Guild_idx, user_id);
            if (!__ret)
            {
                base.core.ShowNotImplementedRmiWarning(Stub.RmiName_C2SKickUser);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
                __summary.rmiID = Common.C2SKickUser;
                __summary.rmiName = Stub.RmiName_C2SKickUser;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                __summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __fpStart;
                this.AfterRmiInvocation(__summary);
            }
        }
        /// <summary>
        /// Decodes C2SDonatedWASUpdateDone, six arguments: three ulongs, then two ints, then a
        /// string.
        /// </summary>
        private void ProcessReceivedMessage_C2SDonatedWASUpdateDone(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
        {
            Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            ulong Guild_idx;
            Nettention.Proud.Marshaler.Read(__msg, out Guild_idx);
            ulong info_idx;
            Nettention.Proud.Marshaler.Read(__msg, out info_idx);
            ulong receive_user_idx;
            // receive_user_idx is the third ulong in a row; the positions of Guild_idx, info_idx
            // and receive_user_idx are fixed only by this read order.
            Nettention.Proud.Marshaler.Read(__msg, out receive_user_idx);
            int ngunMasterID;
            Nettention.Proud.Marshaler.Read(__msg, out ngunMasterID);
            int ncount;
            // ncount is read after ngunMasterID; both are int, so they too rely on order alone.
            Nettention.Proud.Marshaler.Read(__msg, out ncount);
            string Send_user_name;
            Nettention.Proud.Marshaler.Read(__msg, out Send_user_name);
            base.core.PostCheckReadMessage(__msg, Stub.RmiName_C2SDonatedWASUpdateDone);
            if (this.enableNotifyCallFromStub)
            {
                // With Guild_idx 1, info_idx 2, receive_user_idx 3, ngunMasterID 4, ncount 5 and
                // Send_user_name "D", the text is the name followed by " :1,2,3,4,5,D,".
                string __text = Stub.RmiName_C2SDonatedWASUpdateDone + " :";
                __text = __text + Guild_idx.ToString() + ",";
                __text = __text + info_idx.ToString() + ",";
                __text = __text + receive_user_idx.ToString() + ",";
                __text = __text + ngunMasterID.ToString() + ",";
                __text = __text + ncount.ToString() + ",";
                __text = __text + Send_user_name.ToString() + ",";
                base.NotifyCallFromStub(Common.C2SDonatedWASUpdateDone, Stub.RmiName_C2SDonatedWASUpdateDone, __text);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
                __summary.rmiID = Common.C2SDonatedWASUpdateDone;
                __summary.rmiName = Stub.RmiName_C2SDonatedWASUpdateDone;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                this.BeforeRmiInvocation(__summary);
            }
            long __fpStart = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
            // All six decoded values are passed in the order read, which is also the order of
            // C2SDonatedWASUpdateDoneDelegate's parameters.
            bool __ret = this.C2SDonatedWASUpdateDone(remote, rmiContext, Guild_idx, info_idx, receive_user_idx, ngunMasterID, ncount, Send_user_name);
            if (!__ret)
            {
                base.core.ShowNotImplementedRmiWarning(Stub.RmiName_C2SDonatedWASUpdateDone);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
                __summary.rmiID = Common.C2SDonatedWASUpdateDone;
                __summary.rmiName = Stub.RmiName_C2SDonatedWASUpdateDone;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                __summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __fpStart;
                this.AfterRmiInvocation(__summary);
            }
        }
        /// <summary>
        /// Decodes C2SRequest_FriendlyBattle, the call with the most arguments: nine values of
        /// ulong, string and int types interleaved.
        /// </summary>
        private void ProcessReceivedMessage_C2SRequest_FriendlyBattle(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
        {
            Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            ulong from_user_id;
            Nettention.Proud.Marshaler.Read(__msg, out from_user_id);
            string from_name;
            Nettention.Proud.Marshaler.Read(__msg, out from_name);
            int from_Lv;
            // from_Lv and from_fame are consecutive ints, so their order on the wire is the only
            // thing telling them apart.
            Nettention.Proud.Marshaler.Read(__msg, out from_Lv);
            int from_fame;
            Nettention.Proud.Marshaler.Read(__msg, out from_fame);
            ulong to_user_id;
            Nettention.Proud.Marshaler.Read(__msg, out to_user_id);
            int mapid;
            // mapid and game_type are another consecutive int pair read after to_user_id.
            Nettention.Proud.Marshaler.Read(__msg, out mapid);
            int game_type;
            Nettention.Proud.Marshaler.Read(__msg, out game_type);
            string from_sfamilyName;
            Nettention.Proud.Marshaler.Read(__msg, out from_sfamilyName);
            int from_nfamilyidx;
            // from_nfamilyidx is the last value read before the post-check.
            Nettention.Proud.Marshaler.Read(__msg, out from_nfamilyidx);
            base.core.PostCheckReadMessage(__msg, Stub.RmiName_C2SRequest_FriendlyBattle);
            if (this.enableNotifyCallFromStub)
            {
                // Each of the nine values is appended with a trailing comma, so the text ends with
                // a comma after from_nfamilyidx.
                string __text = Stub.RmiName_C2SRequest_FriendlyBattle + " :";
                __text = __text + from_user_id.ToString() + ",";
                __text = __text + from_name.ToString() + ",";
                __text = __text + from_Lv.ToString() + ",";
                __text = __text + from_fame.ToString() + ",";
                __text = __text + to_user_id.ToString() + ",";
                __text = __text + mapid.ToString() + ",";
                __text = __text + game_type.ToString() + ",";
                __text = __text + from_sfamilyName.ToString() + ",";
                __text = __text + from_nfamilyidx.ToString() + ",";
                base.NotifyCallFromStub(Common.C2SRequest_FriendlyBattle, Stub.RmiName_C2SRequest_FriendlyBattle, __text);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
                __summary.rmiID = Common.C2SRequest_FriendlyBattle;
                __summary.rmiName = Stub.RmiName_C2SRequest_FriendlyBattle;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                this.BeforeRmiInvocation(__summary);
            }
            long __fpStart = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
            // The nine decoded arguments are passed after remote and rmiContext in exactly the
            // read order.
            bool __ret = this.C2SRequest_FriendlyBattle(remote, rmiContext, from_user_id, from_name, from_Lv, from_fame, to_user_id, mapid, game_type, from_sfamilyName, from_nfamilyidx);
            if (!__ret)
            {
                base.core.ShowNotImplementedRmiWarning(Stub.RmiName_C2SRequest_FriendlyBattle);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
                __summary.rmiID = Common.C2SRequest_FriendlyBattle;
                __summary.rmiName = Stub.RmiName_C2SRequest_FriendlyBattle;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                __summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __fpStart;
                this.AfterRmiInvocation(__summary);
            }
        }
        /// <summary>
        /// Decodes C2SResponse_FriendlyBattle: from_user_id, an int reason, then match_idx.
        /// </summary>
        private void ProcessReceivedMessage_C2SResponse_FriendlyBattle(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
        {
            Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            ulong from_user_id;
            Nettention.Proud.Marshaler.Read(__msg, out from_user_id);
            int reason;
            // reason is read between the two ulongs, so the layout is ulong, int, ulong.
            Nettention.Proud.Marshaler.Read(__msg, out reason);
            ulong match_idx;
            Nettention.Proud.Marshaler.Read(__msg, out match_idx);
            base.core.PostCheckReadMessage(__msg, Stub.RmiName_C2SResponse_FriendlyBattle);
            if (this.enableNotifyCallFromStub)
            {
                string __text = Stub.RmiName_C2SResponse_FriendlyBattle + " :";
                __text = __text + from_user_id.ToString() + ",";
                // For from_user_id 20, reason 1 and match_idx 300 the text is the name followed by
                // " :20,1,300,".
                __text = __text + reason.ToString() + ",";
                __text = __text + match_idx.ToString() + ",";
                base.NotifyCallFromStub(Common.C2SResponse_FriendlyBattle, Stub.RmiName_C2SResponse_FriendlyBattle, __text);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
                __summary.rmiID = Common.C2SResponse_FriendlyBattle;
                __summary.rmiName = Stub.RmiName_C2SResponse_FriendlyBattle;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                this.BeforeRmiInvocation(__summary);
            }
            long __fpStart = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
            // reason reaches the handler as the raw int read from the message, with no conversion
            // here.
            bool __ret = this.C2SResponse_FriendlyBattle(remote, rmiContext, from_user_id, reason, match_idx);
            if (!__ret)
            {
                base.core.ShowNotImplementedRmiWarning(Stub.RmiName_C2SResponse_FriendlyBattle);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
                __summary.rmiID = Common.C2SResponse_FriendlyBattle;
                __summary.rmiName = Stub.RmiName_C2SResponse_FriendlyBattle;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                __summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __fpStart;
                this.AfterRmiInvocation(__summary);
            }
        }
        /// <summary>
        /// Decodes C2SCancel_FriendlyBattle: from_user_id then to_user_id.
        /// </summary>
        private void ProcessReceivedMessage_C2SCancel_FriendlyBattle(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
        {
            Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            ulong from_user_id;
            Nettention.Proud.Marshaler.Read(__msg, out from_user_id);
            ulong to_user_id;
            // to_user_id is read second, the same order as in C2SSend_WhisperMsg's
            // sender-then-recipient pair.
            Nettention.Proud.Marshaler.Read(__msg, out to_user_id);
            base.core.PostCheckReadMessage(__msg, Stub.RmiName_C2SCancel_FriendlyBattle);
            if (this.enableNotifyCallFromStub)
            {
                string __text = Stub.RmiName_C2SCancel_FriendlyBattle + " :";
                __text = __text + from_user_id.ToString() + ",";
                // For from_user_id 20 and to_user_id 21 the text is the name followed by "
                // :20,21,".
                __text = __text + to_user_id.ToString() + ",";
                base.NotifyCallFromStub(Common.C2SCancel_FriendlyBattle, Stub.RmiName_C2SCancel_FriendlyBattle, __text);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
                __summary.rmiID = Common.C2SCancel_FriendlyBattle;
                __summary.rmiName = Stub.RmiName_C2SCancel_FriendlyBattle;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                this.BeforeRmiInvocation(__summary);
            }
            long __fpStart = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
            // Both ids go to the handler as read, sender first.
            bool __ret = this.C2SCancel_FriendlyBattle(remote, rmiContext, from_user_id, to_user_id);
            if (!__ret)
            {
                base.core.ShowNotImplementedRmiWarning(Stub.RmiName_C2SCancel_FriendlyBattle);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
                __summary.rmiID = Common.C2SCancel_FriendlyBattle;
                __summary.rmiName = Stub.RmiName_C2SCancel_FriendlyBattle;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                __summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __fpStart;
                this.AfterRmiInvocation(__summary);
            }
        }
        /// <summary>
        /// Decodes C2SCuckoo: an int nSystemIdx followed by a string msg.
        /// </summary>
        private void ProcessReceivedMessage_C2SCuckoo(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
        {
            Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            int nSystemIdx;
            // The int comes before the string on the wire.
            Nettention.Proud.Marshaler.Read(__msg, out nSystemIdx);
            string msg;
            Nettention.Proud.Marshaler.Read(__msg, out msg);
            base.core.PostCheckReadMessage(__msg, Stub.RmiName_C2SCuckoo);
            if (this.enableNotifyCallFromStub)
            {
                string __text = Stub.RmiName_C2SCuckoo + " :";
                __text = __text + nSystemIdx.ToString() + ",";
                // For nSystemIdx 2 and msg "m" the text is the name followed by " :2,m,".
                __text = __text + msg.ToString() + ",";
                base.NotifyCallFromStub(Common.C2SCuckoo, Stub.RmiName_C2SCuckoo, __text);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
                __summary.rmiID = Common.C2SCuckoo;
                __summary.rmiName = Stub.RmiName_C2SCuckoo;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                this.BeforeRmiInvocation(__summary);
            }
            long __fpStart = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
            // A false return here is reported under RmiName_C2SCuckoo.
            bool __ret = this.C2SCuckoo(remote, rmiContext, nSystemIdx, msg);
            if (!__ret)
            {
                base.core.ShowNotImplementedRmiWarning(Stub.RmiName_C2SCuckoo);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
                __summary.rmiID = Common.C2SCuckoo;
                __summary.rmiName = Stub.RmiName_C2SCuckoo;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                __summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __fpStart;
                this.AfterRmiInvocation(__summary);
            }
        }
        /// <summary>
        /// Decodes ToolC2S_SystemMsg: sPlatform and sCountry as in C2SEnterCh, then nSystemIdx and
        /// msg as in C2SCuckoo.
        /// </summary>
        private void ProcessReceivedMessage_ToolC2S_SystemMsg(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa, object hostTag, Nettention.Proud.HostID remote)
        {
            Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext();
            rmiContext.sentFrom = pa.RemoteHostID;
            rmiContext.relayed = pa.IsRelayed;
            rmiContext.hostTag = hostTag;
            rmiContext.encryptMode = pa.EncryptMode;
            rmiContext.compressMode = pa.CompressMode;
            string sPlatform;
            // The two leading strings use the same order as in C2SEnterCh, platform before
            // country.
            Nettention.Proud.Marshaler.Read(__msg, out sPlatform);
            string sCountry;
            Nettention.Proud.Marshaler.Read(__msg, out sCountry);
            int nSystemIdx;
            // nSystemIdx and msg follow in the same order as in C2SCuckoo.
            Nettention.Proud.Marshaler.Read(__msg, out nSystemIdx);
            string msg;
            Nettention.Proud.Marshaler.Read(__msg, out msg);
            base.core.PostCheckReadMessage(__msg, Stub.RmiName_ToolC2S_SystemMsg);
            if (this.enableNotifyCallFromStub)
            {
                string __text = Stub.RmiName_ToolC2S_SystemMsg + " :";
                // With sPlatform "A", sCountry "B", nSystemIdx 2 and msg "m", the text is the name
                // followed by " :A,B,2,m,".
                __text = __text + sPlatform.ToString() + ",";
                __text = __text + sCountry.ToString() + ",";
                __text = __text + nSystemIdx.ToString() + ",";
                __text = __text + msg.ToString() + ",";
                base.NotifyCallFromStub(Common.ToolC2S_SystemMsg, Stub.RmiName_ToolC2S_SystemMsg, __text);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.BeforeRmiSummary __summary = new Nettention.Proud.BeforeRmiSummary();
                __summary.rmiID = Common.ToolC2S_SystemMsg;
                __summary.rmiName = Stub.RmiName_ToolC2S_SystemMsg;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                this.BeforeRmiInvocation(__summary);
            }
            long __fpStart = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
            // The four decoded values go to the handler after remote and rmiContext in read order.
            bool __ret = this.ToolC2S_SystemMsg(remote, rmiContext, sPlatform, sCountry, nSystemIdx, msg);
            if (!__ret)
            {
                base.core.ShowNotImplementedRmiWarning(Stub.RmiName_ToolC2S_SystemMsg);
            }
            if (this.enableStubProfiling)
            {
                Nettention.Proud.AfterRmiSummary __summary = new Nettention.Proud.AfterRmiSummary();
                __summary.rmiID = Common.ToolC2S_SystemMsg;
                __summary.rmiName = Stub.RmiName_ToolC2S_SystemMsg;
                __summary.hostID = remote;
                __summary.hostTag = hostTag;
                __summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __fpStart;
                this.AfterRmiInvocation(__summary);
            }
        }
        /// <summary>
        /// Reports Common.RmiIDList as the IDs this stub serves; the switch in
        /// ProcessReceivedMessage dispatches only the IDs it has cases for, so that list and the
        /// cases need to stay in step.
        /// </summary>
        public override Nettention.Proud.RmiID[] GetRmiIDList
        {
            get
            {
                return Common.RmiIDList;
            }
        }
        /// <summary>
        /// Each delegate type below starts with the sender's HostID and the per-call RmiContext,
        /// then lists one RMI's arguments in wire order, and returns whether the call was handled;
        /// a false return leads to the not-implemented warning in the handler method.
        /// </summary>
        public delegate bool C2SCancel_FriendlyBattleDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong from_user_id, ulong to_user_id);
        public delegate bool C2SCuckooDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, int nSystemIdx, string msg);
        public delegate bool C2SDonatedWASUpdateDoneDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong Guild_idx, ulong info_idx, ulong receive_user_idx, int ngunMasterID, int ncount, string Send_user_name);
        public delegate bool C2SDupli_LoginDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong user_id);
        public delegate bool C2SEnterChDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string sPlatform, string sCountry, int ch, ulong user_id, string user_name);
        public delegate bool C2SEnterGuild_ChannelDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong Guild_idx, ulong user_id, string user_name, bool bNewUser);
        public delegate bool C2SKickUserDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong Guild_idx, ulong user_id);
        public delegate bool C2SMakeFriendMatchDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong match_idx);
        public delegate bool C2SMakeGuildDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong Guild_idx, string Guild_Name, ulong user_id, string user_name);
        public delegate bool C2SOut_of_Guild_ChannelDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong Guild_idx, ulong user_id, string user_name);
        public delegate bool C2SRequest_FriendlyBattleDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong from_user_id, string from_name, int from_Lv, int from_fame, ulong to_user_id, int mapid, int game_type, string from_sfamilyName, int from_nfamilyidx);
        public delegate bool C2SResponse_FriendlyBattleDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong from_user_id, int reason, ulong match_idx);
        public delegate bool C2SSend_MsgDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong user_id, string user_Name, int ch, string msg);
        public delegate bool C2SSend_WhisperMsgDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong user_id, string user_Name, ulong to_user_id, string msg);
        public delegate bool C2SSuccDeleteFriendMatchDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong match_idx);
        public delegate bool C2SSuccInsertFriendMatchDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong match_idx);
        public delegate bool C2SUpdate_GuildInfoDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong Guild_idx);
        public delegate bool C2SWasUpdateDoneDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, ulong Guild_idx, ulong info_idx);
        public delegate bool ToolC2S_SystemMsgDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, string sPlatform, string sCountry, int nSystemIdx, string msg);
    }
}
