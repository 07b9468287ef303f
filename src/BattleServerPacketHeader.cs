/*
 * Common header for battle server packets: it holds length, type, user, room and target fields and
 * stamps the local account index when built. It reads and writes its fields through PluginUtil in
 * a fixed order, and derived packets can override both stream methods.
 */
using UnityEngine;
using System.IO;

public class BattleServerPacketHeader
{
	/// <summary>
	/// These values travel as m_type; PT_ALIVE_CHECK is set apart at 100, while the others count up
	/// from 1.
	/// </summary>
	public enum Type : int 
	{
	    PT_JOIN = 1,
	    PT_START_LOADING,
	    PT_READY,
	    PT_BATTLE_START,
	    PT_BATTLE_EVENT,
	    PT_BATTLE_END,
	    PT_BATTLE_DISCONNECT,
	    PT_BATTLE_HP_SYNC,
	    PT_BATTLE_BUFF_START,
	    PT_BATTLE_BUFF_END,
	    PT_ALIVE_CHECK = 100,
	};
	
	public short m_len;
	public short m_type;
	public ulong m_user_idx;
	public int m_room_id;
	public ulong m_target_user_idx;
	
	public BattleServerPacketHeader()
	{
	    // The LocalUserData singleton must be ready before any header is constructed.
	    m_user_idx = Singleton<LocalUserData>.Instance.account_idx;
	}
	
	public virtual Stream WriteToStream (Stream ms)
	{
		PluginUtil.WriteValue(this.m_type, ms);
		PluginUtil.WriteValue((float)this.m_user_idx, ms);
		PluginUtil.WriteValue(this.m_room_id, ms);		
		
		return ms;
	}
	
	public virtual void ReadFromStream(Stream ms)
	{
		// Fields are read in wire order, and each later field is only correct if every earlier one
		// was consumed first.
		PluginUtil.GetValue(out this.m_len, ms);
		PluginUtil.GetValue(out this.m_type, ms);
		PluginUtil.GetValue(out this.m_user_idx, ms);
		PluginUtil.GetValue(out this.m_room_id, ms);
	}
	
	public override string ToString ()
	{
		return string.Format ("[BattleServerPacketHeader: m_len={0}, m_type={1}, m_user_idx={2}, m_room_id={3}]", m_len, m_type, m_user_idx, m_room_id);
	}
}
