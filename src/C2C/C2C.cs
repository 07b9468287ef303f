/*
 * Defines seven peer-to-peer remote calls for battle state, such as aim direction, battle data,
 * emoji, reload, skill start, skill relay info and zoom, on top of the Proud networking RMI layer.
 * Common holds each call's numeric ID and the list of all of them. Proxy turns a call into a
 * Message by writing the call's ID first and then the arguments in a fixed order, and passes it to
 * RmiSend with the target hosts, the send context and the call's name. The receiving side must
 * read the values back in exactly this order.
 */
using Nettention.Proud;
using UnityEngine;
using MafiaPacket;

//RMI ProtocolDefinition begins.
namespace C2C
{
    /// <summary>
    /// Shared between sender and receiver so that both sides map a number to the same call; the
    /// constants and the list below must be kept in step.
    /// </summary>
    public class Common
    {
        /// <summary>
        /// IDs run from 5001 to 5007 in declaration order. A new call needs an ID not used here,
        /// and that ID must also be added to RmiIDList.
        /// </summary>
        public const RmiID RelayAimDirection = (RmiID)5001;
        public const RmiID RelayBattleData = (RmiID)5002;
        public const RmiID RelayEmoji = (RmiID)5003;
        public const RmiID RelayReload = (RmiID)5004;
        public const RmiID RelaySkillStart = (RmiID)5005;
        public const RmiID RelaySkillRelayInfo = (RmiID)5006;
        public const RmiID RelayZoomInfo = (RmiID)5007;

        /// <summary>
        /// Lists all seven IDs in declaration order. Proxy.GetRmiIDList returns this very array, so
        /// an ID left out of it is not reported by that method.
        /// </summary>
        static public RmiID[] RmiIDList =
        {
            RelayAimDirection,
            RelayBattleData,
            RelayEmoji,
            RelayReload,
            RelaySkillStart,
            RelaySkillRelayInfo,
            RelayZoomInfo,
        };
    }
    /// <summary>
    /// Every call has two overloads. One takes a single HostID and wraps it in a one-element array.
    /// The other takes the target array as given. Both build the same message and return whatever
    /// RmiSend returns.
    /// </summary>
    public class Proxy : RmiProxy
    {
        /// <summary>
        /// These names go to RmiSend alongside each ID and match the method names one for one.
        /// </summary>
        const string RmiName_RelayAimDirection = "RelayAimDirection";
        const string RmiName_RelayBattleData = "RelayBattleData";
        const string RmiName_RelayEmoji = "RelayEmoji";
        const string RmiName_RelayReload = "RelayReload";
        const string RmiName_RelaySkillStart = "RelaySkillStart";
        const string RmiName_RelaySkillRelayInfo = "RelaySkillRelayInfo";
        const string RmiName_RelayZoomInfo = "RelayZoomInfo";
        const string RmiName_First = "First";
        /// <summary>
        /// Message layout: the ID 5001, then battle_info through MafiaMarshaler, then pos_x and
        /// pos_y as floats. For example, an aim at (1.5, -2) is written after battle_info as 1.5
        /// followed by -2.
        /// </summary>
        public bool RelayAimDirection(HostID  remote, RmiContext rmiContext , MafiaPacket.BattleInfo battle_info,float pos_x,float pos_y)
        {
            Message msg = new Message();
            // The mode is read from the core on every call, so each message follows whatever
            // setting the core has at the moment it is built.
            msg.SimplePacketMode = this.core.IsSimplePacketMode();
            // The ID must be written before any argument, because it is the first value in the
            // message and precedes all the call's data.
            RmiID _RmiID = Common.RelayAimDirection; msg.Write(_RmiID);
            // Game-specific types go through MafiaMarshaler, while plain numbers and bools go
            // through the library's Marshaler. Both write into the same msg in sequence.
            MafiaMarshaler.Write(msg, battle_info);
            Marshaler.Write(msg, pos_x);
            Marshaler.Write(msg, pos_y);
            // A new one-element array is built on every call, so the single-target overload shares
            // the send path with the multi-target overload below.
            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
        
            return RmiSend(remotes, rmiContext, msg, RmiName_RelayAimDirection, _RmiID);
        }

        /// <summary>
        /// Sends the same layout as the single-host version to every host in remotes.
        /// </summary>
        public bool RelayAimDirection(HostID []remotes, RmiContext rmiContext , MafiaPacket.BattleInfo battle_info,float pos_x,float pos_y)
        {
            Message msg = new Message();
            msg.SimplePacketMode = this.core.IsSimplePacketMode();
            RmiID _RmiID = Common.RelayAimDirection; msg.Write(_RmiID);
            MafiaMarshaler.Write(msg, battle_info);
            Marshaler.Write(msg, pos_x);
            Marshaler.Write(msg, pos_y);
            return RmiSend(remotes, rmiContext, msg, RmiName_RelayAimDirection, _RmiID);
        }
        /// <summary>
        /// Layout: the ID 5002, then battle_data through MafiaMarshaler, with no other fields.
        /// </summary>
        public bool RelayBattleData(HostID  remote, RmiContext rmiContext , MafiaPacket.BattleData battle_data)
        {
            Message msg = new Message();
            msg.SimplePacketMode = this.core.IsSimplePacketMode();
            RmiID _RmiID = Common.RelayBattleData; msg.Write(_RmiID);
            MafiaMarshaler.Write(msg, battle_data);
            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
        
            return RmiSend(remotes, rmiContext, msg, RmiName_RelayBattleData, _RmiID);
        }

        public bool RelayBattleData(HostID []remotes, RmiContext rmiContext , MafiaPacket.BattleData battle_data)
        {
            Message msg = new Message();
            msg.SimplePacketMode = this.core.IsSimplePacketMode();
            RmiID _RmiID = Common.RelayBattleData; msg.Write(_RmiID);
            MafiaMarshaler.Write(msg, battle_data);
            return RmiSend(remotes, rmiContext, msg, RmiName_RelayBattleData, _RmiID);
        }
        /// <summary>
        /// Layout: the ID 5003, then player_id and Emoji_Id as two ints in that order. For example,
        /// player 3 with emoji 7 writes 3 and then 7.
        /// </summary>
        public bool RelayEmoji(HostID  remote, RmiContext rmiContext , int player_id,int Emoji_Id)
        {
            Message msg = new Message();
            msg.SimplePacketMode = this.core.IsSimplePacketMode();
            RmiID _RmiID = Common.RelayEmoji; msg.Write(_RmiID);
            Marshaler.Write(msg, player_id);
            Marshaler.Write(msg, Emoji_Id);
            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
        
            return RmiSend(remotes, rmiContext, msg, RmiName_RelayEmoji, _RmiID);
        }

        public bool RelayEmoji(HostID []remotes, RmiContext rmiContext , int player_id,int Emoji_Id)
        {
            Message msg = new Message();
            msg.SimplePacketMode = this.core.IsSimplePacketMode();
            RmiID _RmiID = Common.RelayEmoji; msg.Write(_RmiID);
            Marshaler.Write(msg, player_id);
            Marshaler.Write(msg, Emoji_Id);
            return RmiSend(remotes, rmiContext, msg, RmiName_RelayEmoji, _RmiID);
        }
        /// <summary>
        /// Layout: the ID 5004 followed only by battle_info.
        /// </summary>
        public bool RelayReload(HostID  remote, RmiContext rmiContext , MafiaPacket.BattleInfo battle_info)
        {
            Message msg = new Message();
            msg.SimplePacketMode = this.core.IsSimplePacketMode();
            RmiID _RmiID = Common.RelayReload; msg.Write(_RmiID);
            MafiaMarshaler.Write(msg, battle_info);
            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
        
            return RmiSend(remotes, rmiContext, msg, RmiName_RelayReload, _RmiID);
        }

        public bool RelayReload(HostID []remotes, RmiContext rmiContext , MafiaPacket.BattleInfo battle_info)
        {
            Message msg = new Message();
            msg.SimplePacketMode = this.core.IsSimplePacketMode();
            RmiID _RmiID = Common.RelayReload; msg.Write(_RmiID);
            MafiaMarshaler.Write(msg, battle_info);
            return RmiSend(remotes, rmiContext, msg, RmiName_RelayReload, _RmiID);
        }
        /// <summary>
        /// Layout: the ID 5005, then four ints in this order: player_id, unit_id, gun_idx and
        /// skillId. Swapping any two would make the receiver read them into the wrong fields.
        /// </summary>
        public bool RelaySkillStart(HostID  remote, RmiContext rmiContext,int player_id,int unit_id,int gun_idx, int skillId)
        {
            Message msg = new Message();
            msg.SimplePacketMode = this.core.IsSimplePacketMode();
            RmiID _RmiID = Common.RelaySkillStart; msg.Write(_RmiID);
            Marshaler.Write(msg, player_id);
            Marshaler.Write(msg, unit_id);
            Marshaler.Write(msg, gun_idx);
            Marshaler.Write(msg, skillId);
            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
        
            return RmiSend(remotes, rmiContext, msg, RmiName_RelaySkillStart, _RmiID);
        }

        public bool RelaySkillStart(HostID []remotes, RmiContext rmiContext,int player_id,int unit_id, int gun_idx, int skillId)
        {
            Message msg = new Message();
            msg.SimplePacketMode = this.core.IsSimplePacketMode();
            RmiID _RmiID = Common.RelaySkillStart; msg.Write(_RmiID);
            Marshaler.Write(msg, player_id);
            Marshaler.Write(msg, unit_id);
            Marshaler.Write(msg, gun_idx);
            Marshaler.Write(msg, skillId);
            return RmiSend(remotes, rmiContext, msg, RmiName_RelaySkillStart, _RmiID);
        }
        /// <summary>
        /// Starts with the same four ints as RelaySkillStart, written in the same order, and then
        /// appends the skill data under the ID 5006.
        /// </summary>
        public bool RelaySkillRelayInfo(HostID  remote, RmiContext rmiContext , int player_id, int unit_id, int gun_idx, int skillId, MafiaPacket.SkillRelayDataInfos data)
        {
            Message msg = new Message();
            msg.SimplePacketMode = this.core.IsSimplePacketMode();
            RmiID _RmiID = Common.RelaySkillRelayInfo; msg.Write(_RmiID);
			Marshaler.Write(msg, player_id);
			Marshaler.Write(msg, unit_id);
			Marshaler.Write(msg, gun_idx);
			Marshaler.Write(msg, skillId);
			// The skill data object is written last, after all four ints.
			MafiaMarshaler.Write(msg, data);
            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
            return RmiSend(remotes, rmiContext, msg, RmiName_RelaySkillRelayInfo, _RmiID);
        }

        public bool RelaySkillRelayInfo(HostID []remotes, RmiContext rmiContext , int player_id, int unit_id, int gun_idx, int skillId, MafiaPacket.SkillRelayDataInfos data)
        {
            Message msg = new Message();
            msg.SimplePacketMode = this.core.IsSimplePacketMode();
            RmiID _RmiID = Common.RelaySkillRelayInfo; msg.Write(_RmiID);
			Marshaler.Write(msg, player_id);
			Marshaler.Write(msg, unit_id);
			Marshaler.Write(msg, gun_idx);
			Marshaler.Write(msg, skillId);
			MafiaMarshaler.Write(msg, data);
            return RmiSend(remotes, rmiContext, msg, RmiName_RelaySkillRelayInfo, _RmiID);
        }
        /// <summary>
        /// Layout: the ID 5007, then battle_info, then bZoom as a bool.
        /// </summary>
        public bool RelayZoomInfo(HostID  remote, RmiContext rmiContext , MafiaPacket.BattleInfo battle_info,bool bZoom)
        {
            Message msg = new Message();
            msg.SimplePacketMode = this.core.IsSimplePacketMode();
            RmiID _RmiID = Common.RelayZoomInfo; msg.Write(_RmiID);
            MafiaMarshaler.Write(msg, battle_info);
            Marshaler.Write(msg, bZoom);
            HostID[] remotes = new HostID[1];
            remotes[0] = remote;
        
            return RmiSend(remotes, rmiContext, msg, RmiName_RelayZoomInfo, _RmiID);
        }

        public bool RelayZoomInfo(HostID []remotes, RmiContext rmiContext , MafiaPacket.BattleInfo battle_info,bool bZoom)
        {
            Message msg = new Message();
            msg.SimplePacketMode = this.core.IsSimplePacketMode();
            RmiID _RmiID = Common.RelayZoomInfo; msg.Write(_RmiID);
            MafiaMarshaler.Write(msg, battle_info);
            Marshaler.Write(msg, bZoom);
            return RmiSend(remotes, rmiContext, msg, RmiName_RelayZoomInfo, _RmiID);
        }
    
        /// <summary>
        /// Returns the shared Common.RmiIDList array itself instead of a copy, so a caller that
        /// changes its contents changes it for every user.
        /// </summary>
        public override RmiID[] GetRmiIDList()
        {
            return Common.RmiIDList;
        }
    }
}//namespace //RMI ProtocolDefinition ends.
//Generated by PIDL compiler.
//Do not modify this file, but modify the source .pidl file.
