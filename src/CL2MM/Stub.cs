/*
 * Turns each received message into a call on a user-assigned handler. ProcessReceivedMessage reads
 * the leading call ID and hands the message to one per-call method. That method reads the
 * arguments in a fixed order and builds a context from the packet. If the base class flags allow
 * it, it also sends a text notification and the before/after profiling hooks. It then calls the
 * matching delegate field. A handler that is left unassigned returns false, which only raises a
 * warning. The argument read order must match the order the sender wrote them, or every later
 * field is misread.
 */
namespace CL2MM
{
	/// <summary>
	/// Each public delegate field below is the place where application code plugs in its handling,
	/// and the dispatch methods read them fresh on every message.
	/// </summary>
	public class Stub : Nettention.Proud.RmiStub
	{
		/// <summary>
		/// These names are passed to the read check, the call notification, the not-implemented
		/// warning and the profiling summaries of the matching call, so they label that call in
		/// diagnostics.
		/// </summary>
		public const string RmiName_EnterMatchServer = ""; // RMI name. You can assign it implicitly.
		public const string RmiName_MatchRequest = ""; // RMI name. You can assign it implicitly.
		public const string RmiName_CancelMatchRequest = ""; // RMI name. You can assign it implicitly.
		public const string RmiName_FriendlMatchRequest = ""; // RMI name. You can assign it implicitly.
		public const string RmiName_FriendMatchOk = ""; // RMI name. You can assign it implicitly.
		public const string RmiName_First = ""; // RMI name. You can assign it implicitly.

		/// <summary>
		/// Both hooks start as empty delegates, so enabling enableStubProfiling without assigning
		/// them still calls something harmless.
		/// </summary>
		public Nettention.Proud.RmiStub.AfterRmiInvocationDelegate AfterRmiInvocation = delegate(Nettention.Proud.AfterRmiSummary summary) { };
		public Nettention.Proud.RmiStub.BeforeRmiInvocationDelegate BeforeRmiInvocation = delegate(Nettention.Proud.BeforeRmiSummary summary) { };
		/// <summary>
		/// Handlers receive the sender's HostID, the per-message context and the decoded arguments
		/// in wire order; returning true tells the stub the call was handled.
		/// </summary>
		public delegate bool EnterMatchServerDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, System.UInt64 user_id, System.Int32 fame, System.Int32 winning_streak);
		/// <summary>
		/// The default returns false, so an unassigned handler makes the dispatch method show a
		/// not-implemented warning, though the message still counts as processed.
		/// </summary>
		public EnterMatchServerDelegate EnterMatchServer = delegate { return false; };
		public delegate bool MatchRequestDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, System.UInt64 user_id, System.Int32 fame, System.Int32 type, System.Int32 lv);
		public MatchRequestDelegate MatchRequest = delegate { return false; };
		public delegate bool CancelMatchRequestDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, System.UInt64 user_id);
		public CancelMatchRequestDelegate CancelMatchRequest = delegate { return false; };
		public delegate bool FriendlMatchRequestDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, System.UInt64 match_idx, System.UInt64 user_id, System.Int32 fame, System.Int32 type);
		public FriendlMatchRequestDelegate FriendlMatchRequest = delegate { return false; };
		public delegate bool FriendMatchOkDelegate(Nettention.Proud.HostID remote, Nettention.Proud.RmiContext rmiContext, System.UInt64 match_idx, System.UInt64 user_id, System.Int32 fame, System.Int32 type);
		public FriendMatchOkDelegate FriendMatchOk = delegate { return false; };

		/// <summary>
		/// Returns true whenever the call ID is one of the five known IDs, whatever the handler
		/// returns. It returns false only when the ID can't be read or is unknown, and then it
		/// first restores the read position.
		/// </summary>
		public override bool ProcessReceivedMessage(Nettention.Proud.ReceivedMessage pa/*Packet*/, System.Object hostTag )
		{
			Nettention.Proud.HostID remote = pa.RemoteHostID ; // HostID of remote peer who(or relayed server who) sent this RMI
			// A message without a sender ID only produces a warning; decoding and dispatch still
			// go ahead with HostID_None as the sender.
			if (remote == Nettention.Proud.HostID.HostID_None ) { ShowUnknownHostIDWarning(remote); }

			Nettention.Proud.Message __msg = pa.ReadOnlyMessage;
			// The offset is saved before the ID is read so that both failure paths can hand back
			// the message exactly as it arrived.
			int __msgReadPos = __msg.ReadOffset ; // to undo reading rmiID


			Nettention.Proud.RmiID __rmiID = 0;
			// If even the ID can't be read, the message is left unconsumed and reported as not
			// handled by this stub.
			if (!__msg.Read(out __rmiID)) // retrieves rmiID
			{
				__msg.ReadOffset = __msgReadPos; // undo reading rmiID
				return false;
			}

			// The ID selects the per-call method, which continues reading the same message from
			// just after the ID.
			switch (__rmiID)
			{
			case Common.EnterMatchServer:
				ProcessReceivedMessage_EnterMatchServer(__msg, pa, hostTag, remote);
				break;
			case Common.MatchRequest:
				ProcessReceivedMessage_MatchRequest(__msg, pa, hostTag, remote);
				break;
			case Common.CancelMatchRequest:
				ProcessReceivedMessage_CancelMatchRequest(__msg, pa, hostTag, remote);
				break;
			case Common.FriendlMatchRequest:
				ProcessReceivedMessage_FriendlMatchRequest(__msg, pa, hostTag, remote);
				break;
			case Common.FriendMatchOk:
				ProcessReceivedMessage_FriendMatchOk(__msg, pa, hostTag, remote);
				break;
			default:
				// Error for no such RMI ID!
				__msg.ReadOffset = __msgReadPos; // undo reading rmiID
				return false;
			}

			// Reached after any known ID, even if the handler returned false and a warning was
			// shown.
			return true;
		}

		void ProcessReceivedMessage_EnterMatchServer(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa/*Packet*/, System.Object hostTag, Nettention.Proud.HostID remote )
		{
			// The context copies the packet's sender, relay flag, encryption and compression modes
			// plus the caller's hostTag, so handlers can tell how the message travelled.
			Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext{ sentFrom = pa.RemoteHostID, relayed = pa.IsRelayed, hostTag = hostTag, encryptMode = pa.EncryptMode, compressMode = pa.CompressMode};
			System.UInt64 user_id;
			// Wire order for this call is user_id (UInt64), then fame and winning_streak (Int32);
			// reading them in any other order would shift every value.
			Nettention.Proud.Marshaler.Read(__msg, out user_id);
			System.Int32 fame;
			Nettention.Proud.Marshaler.Read(__msg, out fame);
			System.Int32 winning_streak;
			Nettention.Proud.Marshaler.Read(__msg, out winning_streak);
			// Runs only after every argument has been read, so it sees where the read position
			// ended for this call.
			base.core.PostCheckReadMessage(__msg, RmiName_EnterMatchServer);
			if (enableNotifyCallFromStub)
			{
				// Arguments are joined with a trailing comma each; for user_id 42, fame 1500 and
				// winning_streak 3 the text is "42,1500,3,".
				System.String __text = System.String.Empty;
				__text += user_id.ToString() + ",";
				__text += fame.ToString() + ",";
				__text += winning_streak.ToString() + ",";
				base.NotifyCallFromStub(Common.EnterMatchServer, RmiName_EnterMatchServer, __text);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary beforeRmiParam = new Nettention.Proud.BeforeRmiSummary{ rmiID = Common.EnterMatchServer, rmiName = RmiName_EnterMatchServer, hostID = remote, hostTag = hostTag };
				// The before-hook fires before the stopwatch starts, so its own cost is not part
				// of the measured time.
				BeforeRmiInvocation(beforeRmiParam);
			}

			// Timing brackets only the handler call, in milliseconds.
			System.Int64 __stopWatch = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __fired = EnterMatchServer(remote, rmiContext, user_id, fame, winning_streak );
			// A false result only logs a warning; nothing is rolled back and the caller still
			// returns true.
			if (!__fired) { base.core.ShowNotImplementedRmiWarning(RmiName_EnterMatchServer); } // probably user handler is not set

			if (enableStubProfiling)
			{
				// elapsedTime is the end time minus __stopWatch; a handler started at 1000 ms and
				// ending at 1012 ms reports 12.
				Nettention.Proud.AfterRmiSummary afterRmiParam = new Nettention.Proud.AfterRmiSummary{ rmiID = Common.EnterMatchServer, rmiName = RmiName_EnterMatchServer, hostID = remote, hostTag = hostTag, elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __stopWatch };
				AfterRmiInvocation(afterRmiParam);
			}

		}

		/// <summary>
		/// Wire order is user_id (UInt64), then fame, type and lv (Int32), four values in total.
		/// </summary>
		void ProcessReceivedMessage_MatchRequest(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa/*Packet*/, System.Object hostTag, Nettention.Proud.HostID remote )
		{
			Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext{ sentFrom = pa.RemoteHostID, relayed = pa.IsRelayed, hostTag = hostTag, encryptMode = pa.EncryptMode, compressMode = pa.CompressMode};
			System.UInt64 user_id;
			Nettention.Proud.Marshaler.Read(__msg, out user_id);
			System.Int32 fame;
			Nettention.Proud.Marshaler.Read(__msg, out fame);
			System.Int32 type;
			Nettention.Proud.Marshaler.Read(__msg, out type);
			System.Int32 lv;
			Nettention.Proud.Marshaler.Read(__msg, out lv);
			base.core.PostCheckReadMessage(__msg, RmiName_MatchRequest);
			if (enableNotifyCallFromStub)
			{
				System.String __text = System.String.Empty;
				__text += user_id.ToString() + ",";
				__text += fame.ToString() + ",";
				__text += type.ToString() + ",";
				// For user_id 7, fame 900, type 1 and lv 20 the notification text is
				// "7,900,1,20,".
				__text += lv.ToString() + ",";
				base.NotifyCallFromStub(Common.MatchRequest, RmiName_MatchRequest, __text);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary beforeRmiParam = new Nettention.Proud.BeforeRmiSummary{ rmiID = Common.MatchRequest, rmiName = RmiName_MatchRequest, hostID = remote, hostTag = hostTag };
				BeforeRmiInvocation(beforeRmiParam);
			}

			System.Int64 __stopWatch = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			bool __fired = MatchRequest(remote, rmiContext, user_id, fame, type, lv );
			if (!__fired) { base.core.ShowNotImplementedRmiWarning(RmiName_MatchRequest); } // probably user handler is not set

			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary afterRmiParam = new Nettention.Proud.AfterRmiSummary{ rmiID = Common.MatchRequest, rmiName = RmiName_MatchRequest, hostID = remote, hostTag = hostTag, elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __stopWatch };
				AfterRmiInvocation(afterRmiParam);
			}

		}

		/// <summary>
		/// Carries a single UInt64 user_id, so the check right after that one read covers the whole
		/// payload.
		/// </summary>
		void ProcessReceivedMessage_CancelMatchRequest(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa/*Packet*/, System.Object hostTag, Nettention.Proud.HostID remote )
		{
			Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext{ sentFrom = pa.RemoteHostID, relayed = pa.IsRelayed, hostTag = hostTag, encryptMode = pa.EncryptMode, compressMode = pa.CompressMode};
			System.UInt64 user_id;
			Nettention.Proud.Marshaler.Read(__msg, out user_id);
			base.core.PostCheckReadMessage(__msg, RmiName_CancelMatchRequest);
			if (enableNotifyCallFromStub)
			{
				System.String __text = System.String.Empty;
				__text += user_id.ToString() + ",";
				base.NotifyCallFromStub(Common.CancelMatchRequest, RmiName_CancelMatchRequest, __text);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary beforeRmiParam = new Nettention.Proud.BeforeRmiSummary{ rmiID = Common.CancelMatchRequest, rmiName = RmiName_CancelMatchRequest, hostID = remote, hostTag = hostTag };
				BeforeRmiInvocation(beforeRmiParam);
			}

			System.Int64 __stopWatch = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// The handler gets only the user_id, besides the sender and context.
			bool __fired = CancelMatchRequest(remote, rmiContext, user_id );
			if (!__fired) { base.core.ShowNotImplementedRmiWarning(RmiName_CancelMatchRequest); } // probably user handler is not set

			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary afterRmiParam = new Nettention.Proud.AfterRmiSummary{ rmiID = Common.CancelMatchRequest, rmiName = RmiName_CancelMatchRequest, hostID = remote, hostTag = hostTag, elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __stopWatch };
				AfterRmiInvocation(afterRmiParam);
			}

		}

		/// <summary>
		/// Wire order is match_idx and user_id (UInt64), then fame and type (Int32); match_idx
		/// comes first, unlike the calls above.
		/// </summary>
		void ProcessReceivedMessage_FriendlMatchRequest(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa/*Packet*/, System.Object hostTag, Nettention.Proud.HostID remote )
		{
			Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext{ sentFrom = pa.RemoteHostID, relayed = pa.IsRelayed, hostTag = hostTag, encryptMode = pa.EncryptMode, compressMode = pa.CompressMode};
			System.UInt64 match_idx;
			Nettention.Proud.Marshaler.Read(__msg, out match_idx);
			System.UInt64 user_id;
			Nettention.Proud.Marshaler.Read(__msg, out user_id);
			System.Int32 fame;
			Nettention.Proud.Marshaler.Read(__msg, out fame);
			System.Int32 type;
			Nettention.Proud.Marshaler.Read(__msg, out type);
			base.core.PostCheckReadMessage(__msg, RmiName_FriendlMatchRequest);
			if (enableNotifyCallFromStub)
			{
				System.String __text = System.String.Empty;
				__text += match_idx.ToString() + ",";
				__text += user_id.ToString() + ",";
				__text += fame.ToString() + ",";
				__text += type.ToString() + ",";
				base.NotifyCallFromStub(Common.FriendlMatchRequest, RmiName_FriendlMatchRequest, __text);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary beforeRmiParam = new Nettention.Proud.BeforeRmiSummary{ rmiID = Common.FriendlMatchRequest, rmiName = RmiName_FriendlMatchRequest, hostID = remote, hostTag = hostTag };
				BeforeRmiInvocation(beforeRmiParam);
			}

			System.Int64 __stopWatch = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// Arguments reach the handler in the same order they were read off the wire.
			bool __fired = FriendlMatchRequest(remote, rmiContext, match_idx, user_id, fame, type );
			if (!__fired) { base.core.ShowNotImplementedRmiWarning(RmiName_FriendlMatchRequest); } // probably user handler is not set

			if (enableStubProfiling)
			{
				Nettention.Proud.AfterRmiSummary afterRmiParam = new Nettention.Proud.AfterRmiSummary{ rmiID = Common.FriendlMatchRequest, rmiName = RmiName_FriendlMatchRequest, hostID = remote, hostTag = hostTag, elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __stopWatch };
				AfterRmiInvocation(afterRmiParam);
			}

		}

		/// <summary>
		/// Same layout as FriendlMatchRequest, match_idx, user_id, fame and type, so the two must
		/// stay in step with their senders separately.
		/// </summary>
		void ProcessReceivedMessage_FriendMatchOk(Nettention.Proud.Message __msg, Nettention.Proud.ReceivedMessage pa/*Packet*/, System.Object hostTag, Nettention.Proud.HostID remote )
		{
			Nettention.Proud.RmiContext rmiContext = new Nettention.Proud.RmiContext{ sentFrom = pa.RemoteHostID, relayed = pa.IsRelayed, hostTag = hostTag, encryptMode = pa.EncryptMode, compressMode = pa.CompressMode};
			System.UInt64 match_idx;
			Nettention.Proud.Marshaler.Read(__msg, out match_idx);
			System.UInt64 user_id;
			Nettention.Proud.Marshaler.Read(__msg, out user_id);
			System.Int32 fame;
			Nettention.Proud.Marshaler.Read(__msg, out fame);
			System.Int32 type;
			Nettention.Proud.Marshaler.Read(__msg, out type);
			base.core.PostCheckReadMessage(__msg, RmiName_FriendMatchOk);
			if (enableNotifyCallFromStub)
			{
				System.String __text = System.String.Empty;
				__text += match_idx.ToString() + ",";
				__text += user_id.ToString() + ",";
				__text += fame.ToString() + ",";
				__text += type.ToString() + ",";
				base.NotifyCallFromStub(Common.FriendMatchOk, RmiName_FriendMatchOk, __text);
			}

			if (enableStubProfiling)
			{
				Nettention.Proud.BeforeRmiSummary beforeRmiParam = new Nettention.Proud.BeforeRmiSummary{ rmiID = Common.FriendMatchOk, rmiName = RmiName_FriendMatchOk, hostID = remote, hostTag = hostTag };
				BeforeRmiInvocation(beforeRmiParam);
			}

			System.Int64 __stopWatch = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
			// As in every dispatch method, the handler's bool decides only whether the
			// not-implemented warning is shown.
			bool __fired = FriendMatchOk(remote, rmiContext, match_idx, user_id, fame, type );
			if (!__fired) { base.core.ShowNotImplementedRmiWarning(RmiName_FriendMatchOk); } // probably user handler is not set

			if (enableStubProfiling)
			{
				// The after-hook receives the same ID, name, host and tag as the before-hook, plus
				// the measured elapsed milliseconds.
				Nettention.Proud.AfterRmiSummary afterRmiParam = new Nettention.Proud.AfterRmiSummary{ rmiID = Common.FriendMatchOk, rmiName = RmiName_FriendMatchOk, hostID = remote, hostTag = hostTag, elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - __stopWatch };
				AfterRmiInvocation(afterRmiParam);
			}

		}


		// get RmiID list
		public override global::Nettention.Proud.RmiID[] GetRmiIDList { get { return Common.RmiIDList; } }

	};

}
