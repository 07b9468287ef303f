/*
 * Rebuilds a grid of guarantee cells from two counts, epic first and then rare, adding a cell only
 * for a nonzero count.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoxGuarantee : MonoBehaviour {
	public GridBase guaranteeGrid;

	public virtual void UpdateGuaranteeInfo(uint epicCount, uint rareCount) {
		// Old cells are cleared first, so with both counts at zero the grid ends empty.
		guaranteeGrid.ClearChilds();

		List<BoxGuaranteeCellData> temps = new List<BoxGuaranteeCellData>();

		if(epicCount > 0) {
			temps.Add(new BoxGuaranteeCellData(GunGrade.Epic, epicCount));
		}

		if(rareCount > 0) {
			temps.Add(new BoxGuaranteeCellData(GunGrade.Rare, rareCount));
		}

		if(temps.Count > 0) {
			guaranteeGrid.AddCells(temps);
		}
	}
}
