/// <summary>
/// States of UnitState; each name matches a "NAME_State" coroutine that StateBase starts.
/// </summary>
public enum STATE_UNIT
{
	DISABLE,
	IDLE,
	CROUCH,
	STAND,
	DIE,
	SKILL,
	BUSY,
	ALL,
}
