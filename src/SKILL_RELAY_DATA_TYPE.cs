/// <summary>
/// What a skill relay entry carries (SkillRelayDataInfos.datatype).
/// </summary>
public enum SKILL_RELAY_DATA_TYPE
{
	NONE = 0,
	STRING,
	UNITIDS,
	PACKET_UNITIDS,
	EVENT,
}
