using UnityEngine;

public class DefsContentsGuide
{
	public enum ConditionType
	{
		Invaild = 0,
		League,    // 리그 제한
		Level,
		Spot,
		Costume,
		Accessory,
		Addon,
		Tutorial,
	}

	public enum GuideType
	{
		Invaild = 0,
		Lock,
		Open,
		ToolTip, // 말풍선 내는 것
	}
}
