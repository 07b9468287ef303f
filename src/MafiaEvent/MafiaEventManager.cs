/*
 * Answers the loaders' two questions from the master tables: which event prefab row matches a key,
 * and whether an event is held. The answer is false while a forced tutorial is available or when
 * the ID has no row.
 */
using UnityEngine;

namespace MafiaEvent
{
	public class MafiaEventManager : Singleton.Singleton<MafiaEventManager>
	{
		public bool IsBeingHeldEvent(uint eventID)
		{
			// 튜토리얼 이벤트 진행시 이벤트 띄우지 않도록..
			if( TutorialManager.Instance.CheckAvailableForced() )
			{
				return false;
			}

			MasterData.MasterEvent	prefab = System.Array.Find<MasterData.MasterEvent>(	MasterTable.Instance.master_event,
																						x => x.ID == eventID );
			if(prefab == null)
			{
				MafiaDebug.Debug.LogErrorFormat("MafiaEventManager - Invalid Event ID : {0}", eventID);
				return false;
			}

			return prefab.IsBeingHeld();
		}

		public MasterData.MasterEventPrefab GetMasterEventPrefav(string eventKey)
		{
			return System.Array.Find<MasterData.MasterEventPrefab>(	MasterTable.Instance.master_event_prefab,
																	x => x.EventKey == eventKey );
		}
	}
}
