/*
 * Base for each family tab page; the tab grid calls InitTab after selecting a page.
 */
using UnityEngine;

public abstract class FamilyTabBase : MonoBehaviour {
	public abstract void InitTab();
}
