/// <summary>
/// Who made a smart object: a USER object gets its id from BattleSmartObjectManager, a SERVER
/// object keeps the id it was given.
/// </summary>
public enum SMARTOBJECT_CREATETYPE
{
	USER,
	SERVER,
}
