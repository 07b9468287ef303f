/*
 * Shows details for one box by enabling the single prefab view that matches the box's type and
 * passing it the box object.
 */
using System;
using DefsBox;

public class BoxInfoPopup : PopupBase
{
	public PrefabStoryBoxInfo storyBoxInfo;
	public PrefabPvpBoxInfo pvpBoxInfo;
	public PrefabSponsorBoxInfo sponsorBoxInfo;
	public PrefabStarBoxInfo starBoxInfo;
	public PrefabGoldBoxInfo goldBoxInfo;
	
	private BaseBoxObject _currentBoxInfo;
	
	public override void OnOpenEnter(object data, Action callback)
	{
		base.OnOpenEnter(data, callback);
		// Any other data type makes this null, and reading BaseBoxType in _UpdateBox then throws.
		_currentBoxInfo = data as BaseBoxObject;
		
		_UpdateBox();
	}
	
	private void _UpdateBox()
	{
		// Every view is hidden first so only the matching one stays visible; a box type outside
		// the five cases leaves all of them hidden.
		pvpBoxInfo.gameObject.SetActive(false);
		sponsorBoxInfo.gameObject.SetActive(false);
		storyBoxInfo.gameObject.SetActive(false);
		starBoxInfo.gameObject.SetActive(false);
		goldBoxInfo.gameObject.SetActive(false);
		
		switch(_currentBoxInfo.BaseBoxType)
		{
		case BoxType.PvpBox:
			pvpBoxInfo.gameObject.SetActive(true);
			pvpBoxInfo.Instance.UpdateBox(_currentBoxInfo);
			break;
		case BoxType.SponsorBox:
			sponsorBoxInfo.gameObject.SetActive(true);
			sponsorBoxInfo.Instance.UpdateBox(_currentBoxInfo);
			break;
		case BoxType.StoryBox:
			storyBoxInfo.gameObject.SetActive(true);
			storyBoxInfo.Instance.UpdateBox(_currentBoxInfo);
			break;
		case BoxType.StarBox:
			starBoxInfo.gameObject.SetActive(true);
			starBoxInfo.Instance.UpdateBox(_currentBoxInfo);
			break;
		case BoxType.GoldBox:
			goldBoxInfo.gameObject.SetActive(true);
			goldBoxInfo.Instance.UpdateBox(_currentBoxInfo);
			break;
		}
	}
}
