/*
 * Keeps a registry of smart objects keyed by their id set, and assigns fresh numeric ids to
 * user-created objects.
 */
using UnityEngine;
using System.Collections.Generic;
using MafiaDebug;

using Debug = MafiaDebug.Debug;

public class BattleSmartObjectManager : Singleton.Singleton<BattleSmartObjectManager> {

	private Dictionary <BattleSmartObjectID, BattleSmartObjectBase>	_smartOBJs = new Dictionary<BattleSmartObjectID, BattleSmartObjectBase>();
	/// <summary>
	/// Starts at 1, so the first USER object gets id 2 because _SetNewID pre-increments.
	/// </summary>
	private int lastID = 1;
	
	public BattleSmartObjectBase Get(BattleSmartObjectID id)
	{
		if(_smartOBJs.ContainsKey(id))
		{
			return _smartOBJs[id];
		}
		
		return null;
	}
	
	public void Add(BattleSmartObjectBase obj)
	{
		_SetNewID(obj);
		
		// On a duplicate key the object is logged and not stored, though a USER id has already
		// been used up.
		if(_smartOBJs.ContainsKey(obj.IdSet) == true)
		{
			Debug.LogError("Invalid SmartObject ID!! -Already exist smartObj ID!");
			return;
		}
		
		_smartOBJs.Add(obj.IdSet, obj);
		
		// Raising lastID to the highest id seen keeps later USER ids above any preset id; for
		// example, adding id 10 makes the next USER id 11.
		if(lastID < obj.IdSet.Id) lastID = obj.IdSet.Id;
	}
	
	public void Erase(BattleSmartObjectBase obj)
	{
	    _smartOBJs.Remove(obj.IdSet);
	}
	
	private void _SetNewID(BattleSmartObjectBase obj)
	{
		if(obj.IdSet.type == SMARTOBJECT_CREATETYPE.USER)
		{
			obj.IdSet.Id = ++lastID;
		}
	}
}
