using Nettention.Proud;

namespace C2C
{
	// C2C stub.
	public class Stub : RmiStub
	{
		/// <summary>
		/// Each RMI has a delegate type and a public field of that type; game code replaces the
		/// field to handle the call.
		/// </summary>
		public delegate bool RelayBattleDataDelegate(HostID remote, RmiContext rmiContext, MafiaPacket.BattleData battle_data);
		private const string RmiName_RelayBattleData = "";
		/// <summary>
		/// Profiling hooks default to no-ops so they can be invoked without a null check.
		/// </summary>
		public RmiStub.AfterRmiInvocationDelegate AfterRmiInvocation = delegate(AfterRmiSummary summary)
		{
		};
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
		/// Default handlers return false, so an RMI nobody has assigned a handler to raises the
		/// not-implemented warning when received.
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
		/// The stub answers to the same RMI ID list as the shared Common class, so its IDs must not
		/// overlap with other stubs on the core.
		/// </summary>
		public override Nettention.Proud.RmiID[] GetRmiIDList
		{
			get
			{
				return Common.RmiIDList;
			}
		}

		/// <summary>
		/// Decodes one peer message: reads the RMI ID, reads the arguments in wire order, then
		/// calls the matching delegate. Returns true only for an ID this stub owns.
		/// </summary>
		public override bool ProcessReceivedMessage(ReceivedMessage pa, object hostTag)
		{
			Nettention.Proud.HostID remote = pa.RemoteHostID;
			// A missing sender ID only raises a warning; the message is still decoded and
			// dispatched.
			if (remote == Nettention.Proud.HostID.HostID_None)
			{
				ShowUnknownHostIDWarning(remote);
			}
			Nettention.Proud.Message message = pa.ReadOnlyMessage;
			int readOffset = message.ReadOffset;
			Nettention.Proud.RmiID rmiID;
			// A message too short to hold an RMI ID is refused here with false, before any handler
			// runs or any offset is saved for restoring.
			if (!message.Read(out rmiID))
			{
				return false;
			}
			switch (rmiID)
			{
			case Common.RelayAimDirection:
			{
				RmiContext rmiContext = new RmiContext();
				rmiContext.sentFrom = pa.RemoteHostID;
				rmiContext.relayed = pa.IsRelayed;
				rmiContext.hostTag = hostTag;
				rmiContext.encryptMode = pa.EncryptMode;
				rmiContext.compressMode = pa.CompressMode;
				MafiaPacket.BattleInfo battle_info;
				// Battle info is read with the game's own marshaler, the two floats with the
				// library's; swapping either side's order breaks decoding.
				MafiaPacket.MafiaMarshaler.Read(message, out battle_info);
				float pos_x;
				Nettention.Proud.Marshaler.Read(message, out pos_x);
				float pos_y;
				Nettention.Proud.Marshaler.Read(message, out pos_y);
				// PostCheckReadMessage follows the last field read, so the fields must be read in
				// the exact order and types the sender wrote them, or later fields shift and the
				// check sees a mismatch.
				this.core.PostCheckReadMessage(message, "");
				// The notify text is each argument's ToString followed by a comma, for example
				// "3,7," for player 3 and emoji 7; it is built only when notification is enabled.
				if (this.enableNotifyCallFromStub)
				{
					string text = "";
					text = text + battle_info + ",";
					text = text + pos_x + ",";
					text = text + pos_y + ",";
					this.NotifyCallFromStub(rmiID, "", text);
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
				// A false result only raises a not-implemented warning; the case still returns
				// true, so the message counts as handled and the offset is not restored.
				bool flag = this.RelayAimDirection(remote, rmiContext, battle_info, pos_x, pos_y);
				if (!flag)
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
					// Elapsed time covers only the handler call, in milliseconds from the precise
					// clock, for example 1042 minus 1030 gives 12.
					summary.elapsedTime = (long)(Nettention.Proud.PreciseCurrentTime.GetTimeMs() - timeMs);
					this.AfterRmiInvocation(summary);
				}
				return true;
			}
			case Common.RelayBattleData:
			{
				RmiContext rmiContext2 = new RmiContext();
				rmiContext2.sentFrom = pa.RemoteHostID;
				rmiContext2.relayed = pa.IsRelayed;
				rmiContext2.hostTag = hostTag;
				rmiContext2.encryptMode = pa.EncryptMode;
				rmiContext2.compressMode = pa.CompressMode;
				MafiaPacket.BattleData battle_data;
				// Battle data is the only argument, so nothing may follow it in the message.
				MafiaPacket.MafiaMarshaler.Read(message, out battle_data);
				this.core.PostCheckReadMessage(message, "");
				if (this.enableNotifyCallFromStub)
				{
					string text2 = "";
					text2 = text2 + battle_data + ",";
					this.NotifyCallFromStub(rmiID, "", text2);
				}
				AfterRmiSummary summary2;
				if (this.enableStubProfiling)
				{
					BeforeRmiSummary beforeRmiSummary2 = new BeforeRmiSummary();
					beforeRmiSummary2.rmiID = rmiID;
					beforeRmiSummary2.rmiName = "";
					beforeRmiSummary2.hostID = remote;
					beforeRmiSummary2.hostTag = hostTag;
					this.BeforeRmiInvocation(beforeRmiSummary2);
				}
				long timeMs2 = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
				bool flag2 = this.RelayBattleData(remote, rmiContext2, battle_data);
				if (!flag2)
				{
					this.core.ShowNotImplementedRmiWarning("");
				}
				if (this.enableStubProfiling)
				{
					summary2 = new AfterRmiSummary();
					summary2.rmiID = rmiID;
					summary2.rmiName = "";
					summary2.hostID = remote;
					summary2.hostTag = hostTag;
					summary2.elapsedTime = (long)(Nettention.Proud.PreciseCurrentTime.GetTimeMs() - timeMs2);
					this.AfterRmiInvocation(summary2);
				}
				return true;
			}
			case Common.RelayEmoji:
			{
				RmiContext rmiContext3 = new RmiContext();
				rmiContext3.sentFrom = pa.RemoteHostID;
				rmiContext3.relayed = pa.IsRelayed;
				rmiContext3.hostTag = hostTag;
				rmiContext3.encryptMode = pa.EncryptMode;
				rmiContext3.compressMode = pa.CompressMode;
				int player_id;
				// Player ID is read before emoji ID; the sender must write them in this same
				// order.
				Nettention.Proud.Marshaler.Read(message, out player_id);
				int Emoji_Id;
				Nettention.Proud.Marshaler.Read(message, out Emoji_Id);
				this.core.PostCheckReadMessage(message, "");
				if (this.enableNotifyCallFromStub)
				{
					string text3 = "";
					text3 = text3 + player_id + ",";
					text3 = text3 + Emoji_Id + ",";
					this.NotifyCallFromStub(rmiID, "", text3);
				}
				AfterRmiSummary summary3;
				if (this.enableStubProfiling)
				{
					BeforeRmiSummary beforeRmiSummary3 = new BeforeRmiSummary();
					beforeRmiSummary3.rmiID = rmiID;
					beforeRmiSummary3.rmiName = "";
					beforeRmiSummary3.hostID = remote;
					beforeRmiSummary3.hostTag = hostTag;
					this.BeforeRmiInvocation(beforeRmiSummary3);
				}
				long timeMs3 = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
				bool flag3 = this.RelayEmoji(remote, rmiContext3, player_id, Emoji_Id);
				if (!flag3)
				{
					this.core.ShowNotImplementedRmiWarning("");
				}
				if (this.enableStubProfiling)
				{
					summary3 = new AfterRmiSummary();
					summary3.rmiID = rmiID;
					summary3.rmiName = "";
					summary3.hostID = remote;
					summary3.hostTag = hostTag;
					summary3.elapsedTime = (long)(Nettention.Proud.PreciseCurrentTime.GetTimeMs() - timeMs3);
					this.AfterRmiInvocation(summary3);
				}
				return true;
			}
			case Common.RelayReload:
			{
				RmiContext rmiContext4 = new RmiContext();
				rmiContext4.sentFrom = pa.RemoteHostID;
				rmiContext4.relayed = pa.IsRelayed;
				rmiContext4.hostTag = hostTag;
				rmiContext4.encryptMode = pa.EncryptMode;
				rmiContext4.compressMode = pa.CompressMode;
				MafiaPacket.BattleInfo battle_info2;
				MafiaPacket.MafiaMarshaler.Read(message, out battle_info2);
				this.core.PostCheckReadMessage(message, "");
				if (this.enableNotifyCallFromStub)
				{
					string text4 = "";
					text4 = text4 + battle_info2 + ",";
					this.NotifyCallFromStub(rmiID, "", text4);
				}
				AfterRmiSummary summary4;
				if (this.enableStubProfiling)
				{
					BeforeRmiSummary beforeRmiSummary4 = new BeforeRmiSummary();
					beforeRmiSummary4.rmiID = rmiID;
					beforeRmiSummary4.rmiName = "";
					beforeRmiSummary4.hostID = remote;
					beforeRmiSummary4.hostTag = hostTag;
					this.BeforeRmiInvocation(beforeRmiSummary4);
				}
				long timeMs4 = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
				bool flag4 = this.RelayReload(remote, rmiContext4, battle_info2);
				if (!flag4)
				{
					this.core.ShowNotImplementedRmiWarning("");
				}
				if (this.enableStubProfiling)
				{
					summary4 = new AfterRmiSummary();
					summary4.rmiID = rmiID;
					summary4.rmiName = "";
					summary4.hostID = remote;
					summary4.hostTag = hostTag;
					summary4.elapsedTime = (long)(Nettention.Proud.PreciseCurrentTime.GetTimeMs() - timeMs4);
					this.AfterRmiInvocation(summary4);
				}
				return true;
			}
			case Common.RelaySkillStart:
			{
				RmiContext rmiContext5 = new RmiContext();
				rmiContext5.sentFrom = pa.RemoteHostID;
				rmiContext5.relayed = pa.IsRelayed;
				rmiContext5.hostTag = hostTag;
				rmiContext5.encryptMode = pa.EncryptMode;
				rmiContext5.compressMode = pa.CompressMode;
				int player_id2;
				// Four ints in order: player, unit, gun index, skill. Any change must be matched
				// on the sending side.
				Nettention.Proud.Marshaler.Read(message, out player_id2);
				int unit_id;
				Nettention.Proud.Marshaler.Read(message, out unit_id);
				int gun_idx;
				Nettention.Proud.Marshaler.Read(message, out gun_idx);
				int skillId;
				Nettention.Proud.Marshaler.Read(message, out skillId);
				this.core.PostCheckReadMessage(message, "");
				if (this.enableNotifyCallFromStub)
				{
					string text5 = "";
					text5 = text5 + player_id2 + ",";
					text5 = text5 + unit_id + ",";
					text5 = text5 + gun_idx + ",";
					text5 = text5 + skillId + ",";
					this.NotifyCallFromStub(rmiID, "", text5);
				}
				AfterRmiSummary summary5;
				if (this.enableStubProfiling)
				{
					BeforeRmiSummary beforeRmiSummary5 = new BeforeRmiSummary();
					beforeRmiSummary5.rmiID = rmiID;
					beforeRmiSummary5.rmiName = "";
					beforeRmiSummary5.hostID = remote;
					beforeRmiSummary5.hostTag = hostTag;
					this.BeforeRmiInvocation(beforeRmiSummary5);
				}
				long timeMs5 = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
				bool flag5 = this.RelaySkillStart(remote, rmiContext5, player_id2, unit_id, gun_idx, skillId);
				if (!flag5)
				{
					this.core.ShowNotImplementedRmiWarning("");
				}
				if (this.enableStubProfiling)
				{
					summary5 = new AfterRmiSummary();
					summary5.rmiID = rmiID;
					summary5.rmiName = "";
					summary5.hostID = remote;
					summary5.hostTag = hostTag;
					summary5.elapsedTime = (long)(Nettention.Proud.PreciseCurrentTime.GetTimeMs() - timeMs5);
					this.AfterRmiInvocation(summary5);
				}
				return true;
			}
			case Common.RelaySkillRelayInfo:
			{
				RmiContext rmiContext6 = new RmiContext();
				rmiContext6.sentFrom = pa.RemoteHostID;
				rmiContext6.relayed = pa.IsRelayed;
				rmiContext6.hostTag = hostTag;
				rmiContext6.encryptMode = pa.EncryptMode;
				rmiContext6.compressMode = pa.CompressMode;
				int player_id3;
				Nettention.Proud.Marshaler.Read(message, out player_id3);
				int unit_id2;
				Nettention.Proud.Marshaler.Read(message, out unit_id2);
				int gun_idx2;
				Nettention.Proud.Marshaler.Read(message, out gun_idx2);
				int skillId2;
				Nettention.Proud.Marshaler.Read(message, out skillId2);
				MafiaPacket.SkillRelayDataInfos data;
				// The skill data block comes after the four ints and is read last.
				MafiaPacket.MafiaMarshaler.Read(message, out data);
				this.core.PostCheckReadMessage(message, "");
				if (this.enableNotifyCallFromStub)
				{
					string text6 = "";
					text6 = text6 + player_id3 + ",";
					text6 = text6 + unit_id2 + ",";
					text6 = text6 + gun_idx2 + ",";
					text6 = text6 + skillId2 + ",";
					text6 = text6 + data + ",";
					this.NotifyCallFromStub(rmiID, "", text6);
				}
				AfterRmiSummary summary6;
				if (this.enableStubProfiling)
				{
					BeforeRmiSummary beforeRmiSummary6 = new BeforeRmiSummary();
					beforeRmiSummary6.rmiID = rmiID;
					beforeRmiSummary6.rmiName = "";
					beforeRmiSummary6.hostID = remote;
					beforeRmiSummary6.hostTag = hostTag;
					this.BeforeRmiInvocation(beforeRmiSummary6);
				}
				long timeMs6 = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
				bool flag6 = this.RelaySkillRelayInfo(remote, rmiContext6, player_id3, unit_id2, gun_idx2, skillId2, data);
				if (!flag6)
				{
					this.core.ShowNotImplementedRmiWarning("");
				}
				if (this.enableStubProfiling)
				{
					summary6 = new AfterRmiSummary();
					summary6.rmiID = rmiID;
					summary6.rmiName = "";
					summary6.hostID = remote;
					summary6.hostTag = hostTag;
					summary6.elapsedTime = (long)(Nettention.Proud.PreciseCurrentTime.GetTimeMs() - timeMs6);
					this.AfterRmiInvocation(summary6);
				}
				return true;
			}
			case Common.RelayZoomInfo:
			{
				RmiContext rmiContext7 = new RmiContext();
				rmiContext7.sentFrom = pa.RemoteHostID;
				rmiContext7.relayed = pa.IsRelayed;
				rmiContext7.hostTag = hostTag;
				rmiContext7.encryptMode = pa.EncryptMode;
				rmiContext7.compressMode = pa.CompressMode;
				MafiaPacket.BattleInfo battle_info3;
				MafiaPacket.MafiaMarshaler.Read(message, out battle_info3);
				bool bZoom;
				// The zoom flag follows the battle info and is read last.
				Nettention.Proud.Marshaler.Read(message, out bZoom);
				this.core.PostCheckReadMessage(message, "");
				if (this.enableNotifyCallFromStub)
				{
					string text7 = "";
					text7 = text7 + battle_info3 + ",";
					text7 = text7 + bZoom + ",";
					this.NotifyCallFromStub(rmiID, "", text7);
				}
				AfterRmiSummary summary7;
				if (this.enableStubProfiling)
				{
					BeforeRmiSummary beforeRmiSummary7 = new BeforeRmiSummary();
					beforeRmiSummary7.rmiID = rmiID;
					beforeRmiSummary7.rmiName = "";
					beforeRmiSummary7.hostID = remote;
					beforeRmiSummary7.hostTag = hostTag;
					this.BeforeRmiInvocation(beforeRmiSummary7);
				}
				long timeMs7 = Nettention.Proud.PreciseCurrentTime.GetTimeMs();
				bool flag7 = this.RelayZoomInfo(remote, rmiContext7, battle_info3, bZoom);
				if (!flag7)
				{
					this.core.ShowNotImplementedRmiWarning("");
				}
				if (this.enableStubProfiling)
				{
					summary7 = new AfterRmiSummary();
					summary7.rmiID = rmiID;
					summary7.rmiName = "";
					summary7.hostID = remote;
					summary7.hostTag = hostTag;
					summary7.elapsedTime = (long)(Nettention.Proud.PreciseCurrentTime.GetTimeMs() - timeMs7);
					this.AfterRmiInvocation(summary7);
				}
				return true;
			}
			}
			message.ReadOffset = readOffset;
			return false;
		}
	}
}
