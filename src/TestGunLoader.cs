/*
 * The Load context-menu action constructs a MasterData WAS_GunInfo instance.
 */
using UnityEngine;
using MasterData;

public class TestGunLoader : MonoBehaviour {

	[ContextMenu("Load")]
	void Load () {
		WAS_GunInfo gunInfo = new WAS_GunInfo ();
	}
}
