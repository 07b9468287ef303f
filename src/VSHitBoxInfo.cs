/*
 * A per-hit-box HP record serialized with PluginUtil. ReadFromStream reads the four fields in the
 * same order that WriteToStream writes them.
 */
using UnityEngine;
using System.IO;

public class VSHitBoxInfo {
	public int m_target;
	public int m_index;
	
	public float m_hp;
	public float m_ratio;
	
	public System.IO.Stream WriteToStream (Stream ms) {
		PluginUtil.WriteValue(this.m_target, ms);
		PluginUtil.WriteValue(this.m_index, ms);
		PluginUtil.WriteValue(this.m_hp, ms);
		PluginUtil.WriteValue(this.m_ratio, ms);
		
		return ms;
	}
	
	public void ReadFromStream (Stream ms) {
		PluginUtil.GetValue(out this.m_target, ms);
		PluginUtil.GetValue(out this.m_index, ms);
		PluginUtil.GetValue(out this.m_hp, ms);
		PluginUtil.GetValue(out this.m_ratio, ms);
	}
	
	public override string ToString ()
	{
		return string.Format ("[VSHitBoxInfo: m_target={0}, m_index={1}, m_hp={2}, m_ratio={3}]", m_target, m_index, m_hp, m_ratio);
	}
}
