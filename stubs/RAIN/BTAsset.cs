// Stand-in for RAIN AI (RAIN.BehaviorTrees): BTAsset, a behaviour tree asset (the trees are editor assets and are not written).
using UnityEngine;

namespace RAIN.BehaviorTrees
{
	public class BTAsset : ScriptableObject
	{
	}
}
