/*
 * Match response packet: the header fields, then response type, opponent index, room ID, a battle
 * server IP field of exactly 16 chars, and the port.
 */
using System;
using System.IO;

public class PacketRequestMatchResponse : MatchingServerPacketHeader
{
	public byte m_response_type;	// error 蛔煙 лo
	public int m_vs_user_idx;		// 蜃渠寞 index
	public int m_room_id;			// 寞廓 id
	public string m_battle_server_ip;	// 寞 final server
	public ushort m_battle_server_port;	// 寞 final port

	public override Stream WriteToStream(Stream ms)
	{
		base.WriteToStream(ms);
		PluginUtil.WriteValue(m_response_type, ms);
		PluginUtil.WriteValue(m_vs_user_idx, ms);
		PluginUtil.WriteValue(m_room_id, ms);
		// The IP is always written as 16 chars: shorter strings are padded with '\0' and longer
		// ones are cut at 16. A 12-char IP is followed by 4 '\0' chars.
		for (int i = 0; i < 16; ++i)
		{
			char ch = (i < m_battle_server_ip.Length ? m_battle_server_ip[i] : '\0');
			PluginUtil.WriteValue(ch, ms);
		}
		PluginUtil.WriteValue(m_battle_server_port, ms);
		return ms;
	}

	public override void ReadFromStream(Stream ms)
	{
		base.ReadFromStream(ms);
		PluginUtil.GetValue(ref m_response_type, ms);
		PluginUtil.GetValue(ref m_vs_user_idx, ms);
		PluginUtil.GetValue(ref m_room_id, ms);
		// Reads the same 16-char block, then keeps only the part before the first '\0'.
		char[] ip = new char[16];
		for (int i = 0; i < 16; ++i)
		{
			PluginUtil.GetValue(ref ip[i], ms);
		}
		m_battle_server_ip = new string(ip);
		// Expects at least one '\0' in the block; with none, IndexOf returns -1 and Remove throws.
		int end = m_battle_server_ip.IndexOf('\0');
		m_battle_server_ip = m_battle_server_ip.Remove(end, m_battle_server_ip.Length - end);
		PluginUtil.GetValue(ref m_battle_server_port, ms);
	}

	/// <summary>
	/// Lists only this packet's own fields, not the header's.
	/// </summary>
	public override string ToString()
	{
		return string.Format("[PacketRequestMatchResponse: m_response_type={0}, m_vs_user_idx={1}, m_room_id={2}, m_battle_server_ip={3}, m_battle_server_port={4}]"
		                     , m_response_type, m_vs_user_idx, m_room_id, m_battle_server_ip, m_battle_server_port);
	}
}
