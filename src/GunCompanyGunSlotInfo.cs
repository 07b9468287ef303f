/*
 * Shows a row of gun slot icons spawned from a prefab. AddGunSlot appends an icon and re-lays out
 * the row; ClearSlot destroys every icon and empties the list.
 */
using UnityEngine;
using System.Collections.Generic;
using Singleton;

public class GunCompanyGunSlotInfo : MonoBehaviour
{
	public GunSlotIcon prefabGunSlot;
	public float spaceMargin;

	private List<GunSlotIcon> slotIconList = new List<GunSlotIcon>();

	public void ClearSlot()
	{
		for (int i = 0; i < slotIconList.Count; ++i)
		{
			Destroy(slotIconList[i].gameObject);
		}

		slotIconList.Clear();
	}

	public void AddGunSlot(GunSlot slot)
	{
		var slotInfo = PluginUtil.Instantiate(prefabGunSlot, transform);
		slotInfo.UpdateSlot(slot);

		slotIconList.Add(slotInfo);

		UpdateGunSlotPosition();
	}

	private void UpdateGunSlotPosition()
	{
		for (int i = 0; i < slotIconList.Count; ++i)
		{
			// Icons are spaced along x by spaceMargin with rising depth, e.g. a margin of 20 puts
			// three icons at 0, 20 and 40 with depths 0, 1 and 2.
			slotIconList[i].transform.localPosition = new Vector3(i * spaceMargin, 0, 0);

			var widget = slotIconList[i].gameObject.GetComponent<UIWidget>();
			widget.depth = i;
		}
	}
}
