using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the guide bubbles of a target up to date: a guide shows while it is available and not
/// cleared, and is taken off once cleared. Checked again on every contents checker update.
/// </summary>
public class ContentsGuideChecker : MonoBehaviour
{
	List<GuideTypeContents> _guides = new List<GuideTypeContents>();

	public static void CreateChecker(GameObject target, List<ContentsGuideData> guides, out ContentsGuideChecker checker)
	{
		checker = target.GetComponent<ContentsGuideChecker>();
		if (checker == null)
			checker = target.AddComponent<ContentsGuideChecker>();

		checker._guides.Clear();
		for (int i = 0; i < guides.Count; ++i)
		{
			if (guides[i] == null || guides[i].Data == null)
				continue;

			checker._guides.Add(new GuideTypeContents(target, guides[i].Data));
		}

		checker._UpdateGuide();
	}

	void OnEnable()
	{
		RadioStation.OnContentsCheckerUpdate += _UpdateGuide;
		_UpdateGuide();
	}

	void OnDisable()
	{
		RadioStation.OnContentsCheckerUpdate -= _UpdateGuide;
	}

	void _UpdateGuide()
	{
		for (int i = 0; i < _guides.Count; ++i)
		{
			if (MasterDataExtension.IsClear(_guides[i].tableData))
				_guides[i].PlayUnlockAction(null);
			else
				_guides[i].UpdateTarget();
		}
	}
}
