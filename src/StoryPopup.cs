using System;
using UnityEngine;
using Singleton;

/// <summary>
/// Plays a cutscene prefab loaded from an asset bundle. The cutscene calls OnEndStory when it is
/// over; the data's end action then takes over closing, otherwise the popup closes itself.
/// </summary>
public class StoryPopup : PopupBase
{
	public Transform pivotStory;

	StoryPopupData _storyData;
	GameObject _loadedStory;

	public override void OnOpenEnter(object data, Action callback)
	{
		_storyData = data as StoryPopupData;
		_LoadStory();

		base.OnOpenEnter(data, callback);
	}

	public override void OnCloseEnd()
	{
		base.OnCloseEnd();

		_ClearStory();
		_storyData = null;
	}

	public void OnEndStory()
	{
		if (_storyData != null && _storyData.endCallBack != null)
			_storyData.endCallBack();
		else
			Close();
	}

	void _LoadStory()
	{
		_ClearStory();

		if (_storyData == null)
			return;

		GameObject prefab = Singleton<ResourceManager>.Instance.LoadAsset<GameObject>(_storyData.assetBundle, _storyData.prefab, LoadedAssetType.Temp);
		if (prefab == null)
		{
			MafiaDebug.Debug.LogErrorFormat("Invalid Story : {0} / {1}", _storyData.assetBundle, _storyData.prefab);
			return;
		}

		_loadedStory = PluginUtil.Instantiate(prefab, pivotStory);
	}

	void _ClearStory()
	{
		if (_loadedStory != null)
		{
			Destroy(_loadedStory);
			_loadedStory = null;
		}
	}
}

public class StoryPopupData
{
	public string prefab;
	public string assetBundle;
	public Action endCallBack;

	public StoryPopupData(string prefab, string assetBundle, Action endCallBack = null)
	{
		this.prefab = prefab;
		this.assetBundle = assetBundle;
		this.endCallBack = endCallBack;
	}
}
