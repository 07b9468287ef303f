/*
 * Moves the target object and all its children to the named layer after a delay once enabled, and
 * on disable can cancel a pending move and restore the layer that the root had at enable time.
 */
using UnityEngine;

public class ChangeLayer : MonoBehaviour {
	public GameObject target;
	public string layerName;
	public float time;
	public bool rollbackWhenDisable = true;
	
	int lastLayer = -1;
	
	void OnEnable() {
		lastLayer = target.layer;
		Invoke("SetLayer", time);
	}
	
	void OnDisable() {
		if (rollbackWhenDisable) {
			CancelInvoke("SetLayer");
			PluginUtil.SetLayerRecursive(target, lastLayer);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void SetLayer() {
		PluginUtil.SetLayerRecursive(target, LayerMask.NameToLayer(layerName));
	}
}
