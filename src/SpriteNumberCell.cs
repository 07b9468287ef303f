/*
 * Grid cell that passes its string data to SpriteNumber to show one digit.
 */
using UnityEngine;
using System.Collections.Generic;	// Use as List<>

public class SpriteNumberCell : GridCellBase
{
	public SpriteNumber number;

	protected override void UpdateCellData (object data)
	{
		string _number = (string)data;
		number.SetNumber (_number);
	}
}
