using UnityEngine;
using HutongGames.PlayMaker;

namespace MafiaTriggerEvent
{
	/// <summary>
	/// Sits on a car. When it enters a trigger zone, each FSM of the zone gets the owner (the
	/// car's player) as its "activator" variable and the "Entered" event, while the path's triggers
	/// are on.
	/// </summary>
	public class TriggerEventActivator : MonoBehaviour
	{
		public GameObject owner;

		void OnTriggerEnter(Collider other)
		{
			if (owner == null)
				return;

			PathManager pathManager = Singleton<PathManagerGetter>.Instance.pathManager;
			if (pathManager != null && !pathManager.enableTrigger)
				return;

			PlayMakerFSM[] fsms = other.GetComponents<PlayMakerFSM>();
			for (int i = 0; i < fsms.Length; i++)
			{
				FsmGameObject activator = fsms[i].FsmVariables.GetFsmGameObject(DefsString.TriggerEventActivator);
				if (activator != null)
					activator.Value = owner;
				fsms[i].SendEvent(DefsString.FSM_Event_Entered);
			}
		}
	}
}
