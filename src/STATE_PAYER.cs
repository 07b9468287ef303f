/// <summary>
/// States of PlayerState; each name matches a "NAME_State" coroutine that StateBase starts.
/// </summary>
public enum STATE_PAYER
{
	DISABLE,
	SPAWN,
	PLAY,
	WAVE,
	DIE,
}
