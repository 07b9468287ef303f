// Stand-in for NGUI: UIDrawCall, one batch of a panel's widgets sharing a material, with its render queue.
using UnityEngine;

public class UIDrawCall
{
	public Material baseMaterial;
	public int renderQueue;
	Material mDynamicMat;

	public Material dynamicMaterial
	{
		get
		{
			if (mDynamicMat == null && baseMaterial != null) mDynamicMat = new Material(baseMaterial);
			return mDynamicMat;
		}
	}
}
