using MAFIA;

/// <summary>
/// One status-effect condition row as the battle uses it; the three values are read by the
/// condition named by conditionFunctionType.
/// </summary>
public struct sSEConditionInfo
{
	public uint SEConditionId;
	public StatusEffectCondtionFuntionType conditionFunctionType;
	public float conditionValue1;
	public float conditionValue2;
	public float conditionValue3;
}
