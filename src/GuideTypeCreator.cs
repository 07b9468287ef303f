using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Guide bubble on a contents guide target: shown while any guide is added, with the text of the
/// latest one.
/// </summary>
public class GuideTypeCreator : MonoBehaviour
{
	public GameObject guideUI;
	public UILabel labelGuide;

	List<GuideTypeContents> _guides = new List<GuideTypeContents>();

	public void AddGuide(GuideTypeContents guide)
	{
		if (!_guides.Contains(guide))
			_guides.Add(guide);

		_UpdateGuide();
	}

	public void RemoveGuide(GuideTypeContents guide)
	{
		_guides.Remove(guide);

		_UpdateGuide();
	}

	void _UpdateGuide()
	{
		bool show = 0 < _guides.Count;
		guideUI.SetActive(show);

		if (show && labelGuide != null)
			labelGuide.text = _guides[_guides.Count - 1].tableData.Desc;
	}
}
