/*
 * Serializable pair that names an asset bundle and a prefab.
 */
using UnityEngine;

using MafiaTriggerEvent;

namespace MafiaEvent
{
	[System.Serializable]
	public class MafiaEvenLoaderInfo
	{
		public string		assetBundleName;
		public string		prefabName;
	}
}
