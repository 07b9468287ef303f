/*
 * Guide entry that registers itself with a GuideTypeCreator on its target while its row is not
 * clear and guides are available. When played after the row is clear, it removes itself. It is not
 * show-once, so the manager keeps its table row, and isMaximumSize stores a per-ID flag that
 * defaults to true.
 */
using System;
using UnityEngine;

public class GuideTypeContents : ContentsGuideDataBase
{
	private GuideTypeCreator _guideUI;

	public GuideTypeContents(GameObject _target, MasterData.MasterContentsGuide _tableData)
	{
		tableData = _tableData;
		target = _target;

		// Null when the target has no GuideTypeCreator; adding and removing are then both skipped.
		_guideUI = target.GetComponent<GuideTypeCreator>();
	}

	public bool isMaximumSize
	{
		get
		{
			return MafiaPlayerPrefs.GetBool(string.Format("ContentsGuide_{0}", tableData.ID), true);
		}
		set
		{
			MafiaPlayerPrefs.SetBool(string.Format("ContentsGuide_{0}", tableData.ID), value);
		}
	}

	public override bool ShowOnce
	{
		get
		{
			return false;
		}
	}

	public override void PlayUnlockAction(System.Action<PopupBase> callback)
	{
		//값이 있으면 실행
		if (_guideUI != null && MasterDataExtension.IsClear(tableData) == true)
		{
			_guideUI.RemoveGuide(this);
		}

		if (callback != null)
		{
			callback(null);
		}
	}

	public override void UpdateTarget()
	{
		if (MasterDataExtension.IsClear(tableData) == true)
		{
			return;
		}
		if (MasterDataExtension.IsGuideAvailable(tableData) == false)
		{
			return;
		}

		target.SetActive(true);

		if (_guideUI != null)
		{
			_guideUI.AddGuide(this);
		}
	}

	public void OnClickAction()
	{
		PopupManager.Open<ContentsGuideHelpPopup>(tableData.ID);
	}
}
