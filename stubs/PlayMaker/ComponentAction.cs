// Stand-in for PlayMaker (HutongGames.PlayMaker): ComponentAction<T>, an action that caches a component of its target.
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public abstract class ComponentAction<T> : FsmStateAction where T : Component
	{
		protected GameObject cachedGameObject;

		protected T cachedComponent;

		// True when go has a T; the lookup runs again only when go changes.
		protected bool UpdateCache(GameObject go)
		{
			if (go == null)
				return false;

			if (cachedComponent == null || cachedGameObject != go)
			{
				cachedComponent = go.GetComponent<T>();
				cachedGameObject = go;
			}
			return cachedComponent != null;
		}
	}
}
