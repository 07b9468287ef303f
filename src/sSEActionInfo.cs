using MAFIA;

/// <summary>
/// What a status effect does: actionValue1 is the value data type, the other values depend on
/// actionFuntionType.
/// </summary>
public struct sSEActionInfo
{
	public StatusEffectActionFuntionType actionFuntionType;
	public int actionValue1;
	public float actionValue2;
	public float actionValue3;
	public float actionValue4;
}
