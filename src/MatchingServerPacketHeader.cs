/*
 * Common header for matching-server packets. The constructor fills the user index and score from
 * the local user's data. Subclasses extend WriteToStream and ReadFromStream by calling the base
 * version first, so the header fields always come before their own fields.
 */
using System.IO;
using CL2MM;
using UnityEngine;

public class MatchingServerPacketHeader
{
	public enum Type
	{
		PT_REQUEST_MATCH = 1,				// GS -> 匐凋 input(account_idx, user_fame)
		PT_REQUEST_MATCH_RESPONSE,			// 匐凋 -> GS input(account_idx, result, matched_user_idx, room_id, battle_server_ip, battle_server_port)
		PT_CLIENT_ALIVE_CHECK = 100,		// 悸牢飛橾陛 大扁醞
	}

	public short m_len;
	public byte m_type;
	public ulong m_user_idx;
    public uint score;

	public MatchingServerPacketHeader()
	{
		m_user_idx = Singleton.Singleton<LocalUserData>.Instance.account_idx;
        score = Singleton.Singleton<LocalUserData>.Instance.league.user_fame;
	}

	/// <summary>
	/// Writes the type, then the user index cast to float, then the score; m_len is not written.
	/// </summary>
	public virtual Stream WriteToStream(Stream ms)
	{
		PluginUtil.WriteValue(m_type, ms);
        PluginUtil.WriteValue((float)m_user_idx, ms);
        PluginUtil.WriteValue(score, ms);
		return ms;
	}

	/// <summary>
	/// Reads length, type, user index and score in that order; a subclass reads its fields after
	/// this.
	/// </summary>
	public virtual void ReadFromStream(Stream ms)
	{
		PluginUtil.GetValue(ref m_len, ms);
		PluginUtil.GetValue(ref m_type, ms);
		PluginUtil.GetValue(ref m_user_idx, ms);
        PluginUtil.GetValue(ref score, ms);
	}

	public override string ToString()
	{
		return string.Format("[MatchingServerPacketHeader: m_len={0}, m_type={1}, m_user_idx={2}]", m_len, m_type, m_user_idx);
	}
}
