/*
 * Holds the text that one test grid cell displays.
 */
using UnityEngine;

public class TestGridCellData
{
	public string labelText;
}
