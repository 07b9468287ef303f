/*
 * Serialized settings for one insignia tier. InsigniaPoint is the highest point the tier covers,
 * and the ratios scale against the target icon's size.
 */
using System;
using UnityEngine;

[Serializable]
public class LeagueInsigniaData
{
	public uint InsigniaPoint;

	public string EdgeSpriteName;
	public float EdgeHeightRatio =1; 
	public float EdgeWidthRatio =.5f;
	public Vector2 left_Edge_offset;
	public Vector2 right_Edge_offset;


	public string CenterSpriteName;
	public float CenterRatio = .3f;
	public Vector2 center_Icon_offset;

	public GameObject Effect;
}
