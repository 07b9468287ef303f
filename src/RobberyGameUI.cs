/*
 * Creates car icons under iconParent, keyed by id, and starts all their movements together through
 * StartAll.
 */
using UnityEngine;
using System.Collections.Generic;
using Singleton;

public class RobberyGameUI : MonoBehaviour {

	public Transform iconParent;
	Dictionary<int, RobberyCarIconUI> carIcons = new Dictionary<int, RobberyCarIconUI>( );

	void Awake()
	{
	}

	public void AddIcon(int id, float arriveTime) {
		RobberyCarIconUI newIconUI = Singleton<ItemManager>.Instance.CreateRobberyCarIconUI();
		newIconUI.transform.parent = iconParent;
		newIconUI.transform.InitLocalTransform ();
		newIconUI.arriveTime = arriveTime;

		// Dictionary.Add throws on a duplicate id, so each id can be added only once.
		carIcons.Add (id, newIconUI);
	}

	public void StartAll() {
		foreach (KeyValuePair<int, RobberyCarIconUI> item in carIcons) {
			item.Value.Start( );
		}
	}
}
