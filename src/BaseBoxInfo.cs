/*
 * Base for a box panel; UpdateBox is empty here for subclasses to override.
 */
using UnityEngine;

public class BaseBoxInfo : MonoBehaviour {
	public UILabel labelBoxName;
	public PrefabGachaBoxMaker boxMaker;

	public virtual void UpdateBox(DefsBox.BaseBoxObject baseBox) {}
}
