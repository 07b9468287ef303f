/*
 * Decodes incoming remote calls for seven relay messages (aim direction, battle data, emoji,
 * reload, skill start, skill relay info and zoom) and passes their arguments to handler delegates
 * that the application replaces. ProcessReceivedMessage reads the call ID at the front of each
 * message. For a known ID it builds an RmiContext from the received packet, reads the arguments in
 * the fixed order the sender wrote them, and calls the matching delegate. Two optional hooks wrap
 * each call: a text trace of the arguments when enableNotifyCallFromStub is set, and
 * BeforeRmiInvocation/AfterRmiInvocation with a millisecond timing when enableStubProfiling is
 * set. Messages with any other ID are left unread for other handlers.
 */
using Nettention.Proud;

namespace C2C
{
	// C2C stub.
	public class Stub : RmiStub
	{
		/// <summary>
		/// Each handler delegate receives the sender's host ID, a per-call RmiContext and the
		/// decoded arguments. Returning false makes the stub log a not-implemented warning, but the
		/// message still counts as consumed.
		/// </summary>
		public delegate bool RelayBattleDataDelegate(HostID remote, RmiContext rmiContext, MafiaPacket.BattleData battle_data);
		private const string RmiName_RelayBattleData = "";
		/// <summary>
		/// Profiling hook that runs after a handler returns, and only when enableStubProfiling is
		/// set. The default does nothing, so assigning it is optional.
		/// </summary>
		public RmiStub.AfterRmiInvocationDelegate AfterRmiInvocation = delegate(AfterRmiSummary summary)
		{
		};
		/// <summary>
		/// Profiling hook that runs before the handler and before the timer starts, so time spent
		/// in this hook is not counted in elapsedTime.
		/// </summary>
		public RmiStub.BeforeRmiInvocationDelegate BeforeRmiInvocation = delegate(BeforeRmiSummary summary)
		{
		};
		private const string RmiName_RelayAimDirection = "";
		public delegate bool RelayAimDirectionDelegate(HostID remote, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info, float pos_x, float pos_y);
		private const string RmiName_RelayReload = "";
		public delegate bool RelayReloadDelegate(HostID remote, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info);
		private const string RmiName_RelaySkillStart = "";
		public delegate bool RelaySkillStartDelegate(HostID remote, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId);
		public delegate bool RelayZoomInfoDelegate(HostID remote, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info, bool bZoom);
		private const string RmiName_RelayEmoji = "";
		public delegate bool RelayEmojiDelegate(HostID remote, RmiContext rmiContext, int player_id, int Emoji_Id);
		private const string RmiName_RelaySkillRelayInfo = "";
		public delegate bool RelaySkillRelayInfoDelegate(HostID remote, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId, MafiaPacket.SkillRelayDataInfos data);
		private const string RmiName_RelayZoomInfo = "";
		private const string RmiName_First = "";
		/// <summary>
		/// Every default handler returns false, so until the application assigns its own, each
		/// received call of that kind triggers ShowNotImplementedRmiWarning. If several handlers
		/// are combined with +=, only the last one's return value decides whether the call counts
		/// as handled.
		/// </summary>
		public RelayAimDirectionDelegate RelayAimDirection = delegate(HostID remote, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info, float pos_x, float pos_y)
		{
			return false;
		};
		public RelayBattleDataDelegate RelayBattleData = delegate(HostID remote, RmiContext rmiContext, MafiaPacket.BattleData battle_data)
		{
			return false;
		};
		public RelayEmojiDelegate RelayEmoji = delegate(HostID remote, RmiContext rmiContext, int player_id, int Emoji_Id)
		{
			return false;
		};
		public RelayReloadDelegate RelayReload = delegate(HostID remote, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info)
		{
			return false;
		};
		public RelaySkillStartDelegate RelaySkillStart = delegate(HostID remote, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId)
		{
			return false;
		};
		public RelaySkillRelayInfoDelegate RelaySkillRelayInfo = delegate(HostID remote, RmiContext rmiContext, int player_id, int unit_id, int gun_idx, int skillId, MafiaPacket.SkillRelayDataInfos data)
		{
			return false;
		};
		public RelayZoomInfoDelegate RelayZoomInfo = delegate(HostID remote, RmiContext rmiContext, MafiaPacket.BattleInfo battle_info, bool bZoom)
		{
			return false;
		};
		/// <summary>
		/// Tells the RmiStub base which call IDs this stub accepts. The list comes from Common, so
		/// its IDs must stay in step with the switch cases in ProcessReceivedMessage.
		/// </summary>
		public override Nettention.Proud.RmiID[] GetRmiIDList
		{
			get
			{
				return Common.RmiIDList;
			}
		}

		/// <summary>
		/// Returns true when the message carried one of this stub's seven IDs and was dispatched.
		/// Returns false when no ID could be read or the ID belongs to another stub. hostTag is
		/// passed through unchanged into the RmiContext and the profiling summaries.
		/// </summary>
		public override bool ProcessReceivedMessage(ReceivedMessage pa, object hostTag)
		{
			Nettention.Proud.HostID remote = pa.RemoteHostID;
			// A message with no sender ID only raises a warning. Decoding still goes ahead, with
			// HostID_None passed to the handler as the remote.
			if (remote == Nettention.Proud.HostID.HostID_None)
			{
				ShowUnknownHostIDWarning(remote);
			}
			Nettention.Proud.Message message = pa.ReadOnlyMessage;
			// Saved so the read position can be rewound if the ID turns out not to be one of this
			// stub's.
			int readOffset = message.ReadOffset;
			Nettention.Proud.RmiID rmiID;
			// A message too short to hold an ID is rejected without any handler being called.
			if (!message.Read(out rmiID))
			{
				return false;
			}
			switch (rmiID)
			{
			case Common.RelayAimDirection:
			{
				// Each call gets a fresh context carrying this packet's transport details: sender,
				// whether it arrived by relay, and its encryption and compression modes. The
				// handler can use these to inspect how the call arrived.
				RmiContext rmiContext = new RmiContext();
				rmiContext.sentFrom = pa.RemoteHostID;
				rmiContext.relayed = pa.IsRelayed;
				rmiContext.hostTag = hostTag;
				rmiContext.encryptMode = pa.EncryptMode;
				rmiContext.compressMode = pa.CompressMode;
				MafiaPacket.BattleInfo battle_info;
				// Arguments must be read in exactly the order and types the sending side wrote
				// them: battle info, then pos_x, then pos_y. Reordering either side misaligns
				// every later field.
				MafiaPacket.MafiaMarshaler.Read(message, out battle_info);
				float pos_x;
				Nettention.Proud.Marshaler.Read(message, out pos_x);
				float pos_y;
				Nettention.Proud.Marshaler.Read(message, out pos_y);
				// Called only after all arguments are read, so the core checks the message as
				// fully decoded.
				this.core.PostCheckReadMessage(message, "");
				if (this.enableNotifyCallFromStub)
				{
					string parameterText = "";
					parameterText = parameterText + battle_info + ",";
					parameterText = parameterText + pos_x + ",";
					parameterText = parameterText + pos_y + ",";
					this.NotifyCallFromStub(rmiID, "", parameterText);
				}
				AfterRmiSummary summary;
				if (this.enableStubProfiling)
				{
					BeforeRmiSummary beforeRmiSummary = new BeforeRmiSummary();
					beforeRmiSummary.rmiID = rmiID;
					beforeRmiSummary.rmiName = "";
					beforeRmiSummary.hostID = remote;
					beforeRmiSummary.hostTag = hostTag;
					this.BeforeRmiInvocation(beforeRmiSummary);
				}
				// The timer starts after BeforeRmiInvocation, so elapsedTime covers only the
				// handler. For example, a start of 1000 ms and an end of 1004 ms give 4.
				long timeMs = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
				bool handled = this.RelayAimDirection(remote, rmiContext, battle_info, pos_x, pos_y);
				// An unhandled call is only logged. The case still returns true below, so the
				// message is treated as consumed either way.
				if (!handled)
				{
					this.core.ShowNotImplementedRmiWarning("");
				}
				if (this.enableStubProfiling)
				{
					summary = new AfterRmiSummary();
					summary.rmiID = rmiID;
					summary.rmiName = "";
					summary.hostID = remote;
					summary.hostTag = hostTag;
					summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - timeMs;
					this.AfterRmiInvocation(summary);
				}
				// Returning true marks the message as processed by this stub.
				return true;
			}
			// Battle data arrives as one object read through MafiaPacket.MafiaMarshaler, the same
			// reader used for the other game-specific types here.
			case Common.RelayBattleData:
			{
				RmiContext rmiContext = new RmiContext();
				rmiContext.sentFrom = pa.RemoteHostID;
				rmiContext.relayed = pa.IsRelayed;
				rmiContext.hostTag = hostTag;
				rmiContext.encryptMode = pa.EncryptMode;
				rmiContext.compressMode = pa.CompressMode;
				MafiaPacket.BattleData battle_data;
				MafiaPacket.MafiaMarshaler.Read(message, out battle_data);
				this.core.PostCheckReadMessage(message, "");
				if (this.enableNotifyCallFromStub)
				{
					string parameterText = "";
					parameterText = parameterText + battle_data + ",";
					this.NotifyCallFromStub(rmiID, "", parameterText);
				}
				AfterRmiSummary summary;
				if (this.enableStubProfiling)
				{
					BeforeRmiSummary beforeRmiSummary = new BeforeRmiSummary();
					beforeRmiSummary.rmiID = rmiID;
					beforeRmiSummary.rmiName = "";
					beforeRmiSummary.hostID = remote;
					beforeRmiSummary.hostTag = hostTag;
					this.BeforeRmiInvocation(beforeRmiSummary);
				}
				long timeMs = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
				bool handled = this.RelayBattleData(remote, rmiContext, battle_data);
				if (!handled)
				{
					this.core.ShowNotImplementedRmiWarning("");
				}
				if (this.enableStubProfiling)
				{
					summary = new AfterRmiSummary();
					summary.rmiID = rmiID;
					summary.rmiName = "";
					summary.hostID = remote;
					summary.hostTag = hostTag;
					summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - timeMs;
					this.AfterRmiInvocation(summary);
				}
				return true;
			}
			// Two ints are read with the library's own marshaler: the player first, then the emoji
			// ID.
			case Common.RelayEmoji:
			{
				RmiContext rmiContext = new RmiContext();
				rmiContext.sentFrom = pa.RemoteHostID;
				rmiContext.relayed = pa.IsRelayed;
				rmiContext.hostTag = hostTag;
				rmiContext.encryptMode = pa.EncryptMode;
				rmiContext.compressMode = pa.CompressMode;
				int player_id;
				Nettention.Proud.Marshaler.Read(message, out player_id);
				int Emoji_Id;
				Nettention.Proud.Marshaler.Read(message, out Emoji_Id);
				this.core.PostCheckReadMessage(message, "");
				if (this.enableNotifyCallFromStub)
				{
					// Each argument's text is followed by a comma, including the last one. For
					// example, player_id 7 and Emoji_Id 12 give "7,12,".
					string parameterText = "";
					parameterText = parameterText + player_id + ",";
					parameterText = parameterText + Emoji_Id + ",";
					this.NotifyCallFromStub(rmiID, "", parameterText);
				}
				AfterRmiSummary summary;
				if (this.enableStubProfiling)
				{
					BeforeRmiSummary beforeRmiSummary = new BeforeRmiSummary();
					beforeRmiSummary.rmiID = rmiID;
					beforeRmiSummary.rmiName = "";
					beforeRmiSummary.hostID = remote;
					beforeRmiSummary.hostTag = hostTag;
					this.BeforeRmiInvocation(beforeRmiSummary);
				}
				long timeMs = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
				bool handled = this.RelayEmoji(remote, rmiContext, player_id, Emoji_Id);
				if (!handled)
				{
					this.core.ShowNotImplementedRmiWarning("");
				}
				if (this.enableStubProfiling)
				{
					summary = new AfterRmiSummary();
					summary.rmiID = rmiID;
					summary.rmiName = "";
					summary.hostID = remote;
					summary.hostTag = hostTag;
					summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - timeMs;
					this.AfterRmiInvocation(summary);
				}
				return true;
			}
			// Same layout as the aim case without the coordinates: battle info is the only
			// argument.
			case Common.RelayReload:
			{
				RmiContext rmiContext = new RmiContext();
				rmiContext.sentFrom = pa.RemoteHostID;
				rmiContext.relayed = pa.IsRelayed;
				rmiContext.hostTag = hostTag;
				rmiContext.encryptMode = pa.EncryptMode;
				rmiContext.compressMode = pa.CompressMode;
				MafiaPacket.BattleInfo battle_info;
				MafiaPacket.MafiaMarshaler.Read(message, out battle_info);
				this.core.PostCheckReadMessage(message, "");
				if (this.enableNotifyCallFromStub)
				{
					string parameterText = "";
					parameterText = parameterText + battle_info + ",";
					this.NotifyCallFromStub(rmiID, "", parameterText);
				}
				AfterRmiSummary summary;
				if (this.enableStubProfiling)
				{
					BeforeRmiSummary beforeRmiSummary = new BeforeRmiSummary();
					beforeRmiSummary.rmiID = rmiID;
					beforeRmiSummary.rmiName = "";
					beforeRmiSummary.hostID = remote;
					beforeRmiSummary.hostTag = hostTag;
					this.BeforeRmiInvocation(beforeRmiSummary);
				}
				long timeMs = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
				bool handled = this.RelayReload(remote, rmiContext, battle_info);
				if (!handled)
				{
					this.core.ShowNotImplementedRmiWarning("");
				}
				if (this.enableStubProfiling)
				{
					summary = new AfterRmiSummary();
					summary.rmiID = rmiID;
					summary.rmiName = "";
					summary.hostID = remote;
					summary.hostTag = hostTag;
					summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - timeMs;
					this.AfterRmiInvocation(summary);
				}
				return true;
			}
			// Four ints in the order player, unit, gun index, skill. The skill relay info case
			// reads the same four and then a data object, so the two calls share this leading
			// layout.
			case Common.RelaySkillStart:
			{
				RmiContext rmiContext = new RmiContext();
				rmiContext.sentFrom = pa.RemoteHostID;
				rmiContext.relayed = pa.IsRelayed;
				rmiContext.hostTag = hostTag;
				rmiContext.encryptMode = pa.EncryptMode;
				rmiContext.compressMode = pa.CompressMode;
				int player_id;
				Nettention.Proud.Marshaler.Read(message, out player_id);
				int unit_id;
				Nettention.Proud.Marshaler.Read(message, out unit_id);
				int gun_idx;
				Nettention.Proud.Marshaler.Read(message, out gun_idx);
				int skillId;
				Nettention.Proud.Marshaler.Read(message, out skillId);
				this.core.PostCheckReadMessage(message, "");
				if (this.enableNotifyCallFromStub)
				{
					string parameterText = "";
					parameterText = parameterText + player_id + ",";
					parameterText = parameterText + unit_id + ",";
					parameterText = parameterText + gun_idx + ",";
					parameterText = parameterText + skillId + ",";
					this.NotifyCallFromStub(rmiID, "", parameterText);
				}
				AfterRmiSummary summary;
				if (this.enableStubProfiling)
				{
					BeforeRmiSummary beforeRmiSummary = new BeforeRmiSummary();
					beforeRmiSummary.rmiID = rmiID;
					beforeRmiSummary.rmiName = "";
					beforeRmiSummary.hostID = remote;
					beforeRmiSummary.hostTag = hostTag;
					this.BeforeRmiInvocation(beforeRmiSummary);
				}
				long timeMs = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
				bool handled = this.RelaySkillStart(remote, rmiContext, player_id, unit_id, gun_idx, skillId);
				if (!handled)
				{
					this.core.ShowNotImplementedRmiWarning("");
				}
				if (this.enableStubProfiling)
				{
					summary = new AfterRmiSummary();
					summary.rmiID = rmiID;
					summary.rmiName = "";
					summary.hostID = remote;
					summary.hostTag = hostTag;
					summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - timeMs;
					this.AfterRmiInvocation(summary);
				}
				return true;
			}
			case Common.RelaySkillRelayInfo:
			{
				RmiContext rmiContext = new RmiContext();
				rmiContext.sentFrom = pa.RemoteHostID;
				rmiContext.relayed = pa.IsRelayed;
				rmiContext.hostTag = hostTag;
				rmiContext.encryptMode = pa.EncryptMode;
				rmiContext.compressMode = pa.CompressMode;
				int player_id;
				Nettention.Proud.Marshaler.Read(message, out player_id);
				int unit_id;
				Nettention.Proud.Marshaler.Read(message, out unit_id);
				int gun_idx;
				Nettention.Proud.Marshaler.Read(message, out gun_idx);
				int skillId;
				Nettention.Proud.Marshaler.Read(message, out skillId);
				MafiaPacket.SkillRelayDataInfos data;
				// The extra payload is read last, after the four ints, matching its position in
				// the handler's parameters.
				MafiaPacket.MafiaMarshaler.Read(message, out data);
				this.core.PostCheckReadMessage(message, "");
				if (this.enableNotifyCallFromStub)
				{
					string parameterText = "";
					parameterText = parameterText + player_id + ",";
					parameterText = parameterText + unit_id + ",";
					parameterText = parameterText + gun_idx + ",";
					parameterText = parameterText + skillId + ",";
					parameterText = parameterText + data + ",";
					this.NotifyCallFromStub(rmiID, "", parameterText);
				}
				AfterRmiSummary summary;
				if (this.enableStubProfiling)
				{
					BeforeRmiSummary beforeRmiSummary = new BeforeRmiSummary();
					beforeRmiSummary.rmiID = rmiID;
					beforeRmiSummary.rmiName = "";
					beforeRmiSummary.hostID = remote;
					beforeRmiSummary.hostTag = hostTag;
					this.BeforeRmiInvocation(beforeRmiSummary);
				}
				long timeMs = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
				bool handled = this.RelaySkillRelayInfo(remote, rmiContext, player_id, unit_id, gun_idx, skillId, data);
				if (!handled)
				{
					this.core.ShowNotImplementedRmiWarning("");
				}
				if (this.enableStubProfiling)
				{
					summary = new AfterRmiSummary();
					summary.rmiID = rmiID;
					summary.rmiName = "";
					summary.hostID = remote;
					summary.hostTag = hostTag;
					summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - timeMs;
					this.AfterRmiInvocation(summary);
				}
				return true;
			}
			// Battle info followed by a bool zoom flag.
			case Common.RelayZoomInfo:
			{
				RmiContext rmiContext = new RmiContext();
				rmiContext.sentFrom = pa.RemoteHostID;
				rmiContext.relayed = pa.IsRelayed;
				rmiContext.hostTag = hostTag;
				rmiContext.encryptMode = pa.EncryptMode;
				rmiContext.compressMode = pa.CompressMode;
				MafiaPacket.BattleInfo battle_info;
				MafiaPacket.MafiaMarshaler.Read(message, out battle_info);
				bool bZoom;
				Nettention.Proud.Marshaler.Read(message, out bZoom);
				this.core.PostCheckReadMessage(message, "");
				if (this.enableNotifyCallFromStub)
				{
					string parameterText = "";
					parameterText = parameterText + battle_info + ",";
					// A bool appears as True or False in the trace text.
					parameterText = parameterText + bZoom + ",";
					this.NotifyCallFromStub(rmiID, "", parameterText);
				}
				AfterRmiSummary summary;
				if (this.enableStubProfiling)
				{
					BeforeRmiSummary beforeRmiSummary = new BeforeRmiSummary();
					beforeRmiSummary.rmiID = rmiID;
					beforeRmiSummary.rmiName = "";
					beforeRmiSummary.hostID = remote;
					beforeRmiSummary.hostTag = hostTag;
					this.BeforeRmiInvocation(beforeRmiSummary);
				}
				long timeMs = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
				bool handled = this.RelayZoomInfo(remote, rmiContext, battle_info, bZoom);
				if (!handled)
				{
					this.core.ShowNotImplementedRmiWarning("");
				}
				if (this.enableStubProfiling)
				{
					summary = new AfterRmiSummary();
					summary.rmiID = rmiID;
					summary.rmiName = "";
					summary.hostID = remote;
					summary.hostTag = hostTag;
					summary.elapsedTime = Nettention.Proud.PreciseCurrentTime.GetTimeMs() - timeMs;
					this.AfterRmiInvocation(summary);
				}
				return true;
			}
			}
			// Unknown ID: rewinds to the position before the ID was read, so whatever handles this
			// message next can read the ID itself.
			message.ReadOffset = readOffset;
			return false;
		}
	}
}
