using System;
using UnityEngine;

/// <summary>
/// Text bubble placed at a world position; callers open it on press and close it on release.
/// </summary>
public class TooltipPopup : PopupBase
{
	public UILabel labelTooltip;
	public Transform pivotTooltip;

	public override void OnOpenEnter(object data, Action callback)
	{
		_UpdateTooltip(data as TooltipPopupData);

		base.OnOpenEnter(data, callback);
	}

	public override void OnUpdateData(object data)
	{
		_UpdateTooltip(data as TooltipPopupData);
	}

	void _UpdateTooltip(TooltipPopupData tooltipData)
	{
		if (tooltipData == null)
			return;

		labelTooltip.text = tooltipData.text;
		labelTooltip.pivot = _GetPivot(tooltipData.alignment);
		pivotTooltip.position = tooltipData.position;
	}

	/// <summary>
	/// The alignment says which side of the text sits on the position.
	/// </summary>
	static UIWidget.Pivot _GetPivot(NGUIText.Alignment alignment)
	{
		switch (alignment)
		{
		case NGUIText.Alignment.Left:
			return UIWidget.Pivot.Left;
		case NGUIText.Alignment.Right:
			return UIWidget.Pivot.Right;
		default:
			return UIWidget.Pivot.Center;
		}
	}
}

public class TooltipPopupData
{
	public string text;
	public Vector3 position;
	public NGUIText.Alignment alignment;

	public TooltipPopupData(string text, Vector3 position, NGUIText.Alignment alignment)
	{
		this.text = text;
		this.position = position;
		this.alignment = alignment;
	}

	/// <summary>
	/// Takes the target's position at the time of the call.
	/// </summary>
	public TooltipPopupData(string text, GameObject target, NGUIText.Alignment alignment)
		: this(text, target.transform.position, alignment)
	{
	}
}
