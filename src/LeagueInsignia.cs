/*
 * Decorates a league icon with left and right edge sprites and a centre sprite. The tier entry is
 * chosen from FormatList by insignia point. Each piece is sized by the entry's ratios against the
 * target sprite's size, placed against its edges, and drawn above it in depth. The entry's
 * optional effect object is shown or hidden as requested.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeagueInsignia : MonoBehaviour
{
	private UISprite _targetSprite;

	public List<LeagueInsigniaData> FormatList;

	public UISprite L_EdgeSprite;

	public UISprite R_EdgeSprite;

	public UISprite CenterSprite;



	public void Set(UISprite targetSprite, uint insigniaPoint, bool effect = false)
	{
		if (null == targetSprite)
		{
			return;
		}

		_targetSprite = targetSprite;

		// FormatList must be sorted by ascending InsigniaPoint; a point above every entry uses
		// the last (highest) entry.
		List < LeagueInsigniaData> temp = FormatList.FindAll(obj => obj.InsigniaPoint >= insigniaPoint);
		// For example, with entries for 100, 200 and 300, a point of 150 picks 200 and a point of
		// 400 picks 300.
		if (temp.Count == 0)
			temp.Add(FormatList[FormatList.Count - 1]);

		UpdateUI(L_EdgeSprite, temp[0].EdgeSpriteName, 1);
		// With a 100×80 target and ratios 0.5 and 1, each edge becomes 50×80.
		L_EdgeSprite.width = Mathf.RoundToInt(_targetSprite.width * temp[0].EdgeWidthRatio);
		L_EdgeSprite.height = Mathf.RoundToInt(_targetSprite.height * temp[0].EdgeHeightRatio);
		// The x value uses integer halving, so a 101-wide target puts the left edge at -50 plus
		// the offset. The y value starts from the target's top edge.
		L_EdgeSprite.transform.localPosition = new Vector3((-1 * (_targetSprite.width / 2)) + temp[0].left_Edge_offset.x, _targetSprite.localCorners[1].y + temp[0].left_Edge_offset.y, 0);

		UpdateUI(R_EdgeSprite, temp[0].EdgeSpriteName, 1);
		R_EdgeSprite.width = Mathf.RoundToInt(_targetSprite.width * temp[0].EdgeWidthRatio);
		R_EdgeSprite.height = Mathf.RoundToInt(_targetSprite.height * temp[0].EdgeHeightRatio);
		R_EdgeSprite.transform.localPosition = new Vector3((_targetSprite.width / 2) + temp[0].right_Edge_offset.x, _targetSprite.localCorners[1].y + temp[0].right_Edge_offset.y, 0);

		// The centre sprite sits two depth steps above the target and the edges one step above it.
		// Only the centre's width is scaled.
		UpdateUI(CenterSprite, temp[0].CenterSpriteName, 2);
		// Corner 0 gives the bottom edge, so the centre icon hangs from the bottom of the target.
		CenterSprite.transform.localPosition = new Vector3(temp[0].center_Icon_offset.x, _targetSprite.localCorners[0].y + temp[0].center_Icon_offset.y, 0);
		CenterSprite.width = Mathf.RoundToInt(_targetSprite.width * temp[0].CenterRatio);

		// 효과
		if (null != temp[0].Effect)
		{
			// The effect object belongs to the data entry, so every insignia that uses this entry
			// shares it.
			temp[0].Effect.SetActive(effect);
			temp[0].Effect.transform.localPosition = new Vector3(-5.5f, _targetSprite.localCorners[1].y);
		}
	}

	private void UpdateUI(UISprite sprite, string spriteName, int DepthUp)
	{
		// An empty sprite name hides the piece instead of showing a blank sprite.
		sprite.gameObject.SetActive(!string.IsNullOrEmpty(spriteName));
		sprite.spriteName = spriteName;
		sprite.depth = _targetSprite.depth + DepthUp;
	}
}
