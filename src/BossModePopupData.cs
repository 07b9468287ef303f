/*
 * Input for BossModePopup: the panel object to borrow and up to four layer names for the camera
 * mask.
 */
using System;
using UnityEngine;

public class BossModePopupData
{
	public GameObject panelObj;
	public string renderLayerName01 = "Enemy";
	public string renderLayerName02 = String.Empty;
	public string renderLayerName03 = String.Empty;
	public string renderLayerName04 = String.Empty;
}
