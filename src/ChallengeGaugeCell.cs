/*
 * Gauge cell that shows its win sprite when its bound value is true.
 */
using UnityEngine;

public class ChallengeGaugeCell : GridCellBase
{
	public GameObject winSprite;

	protected override void UpdateCellData (object data)
	{
		winSprite.SetActive((bool)data);
	}
}
