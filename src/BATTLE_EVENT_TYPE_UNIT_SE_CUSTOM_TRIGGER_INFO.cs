/*
 * Plain data holder pairing a firing player's ID with an SE group ID.
 */
using UnityEngine;

public class BATTLE_EVENT_TYPE_UNIT_SE_CUSTOM_TRIGGER_INFO
{
	public int firePlayerID;
	public int fireSEGroupID;
}
