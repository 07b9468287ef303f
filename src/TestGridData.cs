/*
 * Input for TestGrid; each string in cellDatas becomes one cell.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestGridData
{
	public string labelText;
	public int labalInt;
	public List<string> cellDatas;

}
