/*
 * Adds malfunction markers to the car HP gauge, placed across the fast slider's foreground width
 * according to a ratio.
 */
using UnityEngine;

public class MafiaHPGaugeCar : MafiaHPGauge
{
	public GameObject[] malfunctionPoints;
	private float _hpWidth;
	private UIWidget.Pivot _hpPivot = UIWidget.Pivot.Center;

	public void Awake()
	{
		_hpWidth = fast.foregroundWidget.width;
		_hpPivot = fast.foregroundWidget.pivot;
	}

	public void SetMalfunctionPoint(int index, float point)
	{
		if (malfunctionPoints.Length <= index)
		{
			return;
		}

		Vector3 pos = Vector3.zero;
		// Indices past the array are ignored. A point of 1 puts the marker at x 0, and 0.5 puts it
		// half the width away. A Right pivot mirrors the marker to negative x.
		pos.x = _hpWidth * (1f - point);

		if (_hpPivot == UIWidget.Pivot.Right)
		{
			pos.x *= -1f;
		}

		malfunctionPoints[index].transform.localPosition = pos;
	}
}
