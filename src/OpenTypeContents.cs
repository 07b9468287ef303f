/*
 * Guide entry that always plays ContentsUnlockEffectPopup for its row and target, handing the
 * manager's callback to the popup. UpdateTarget shows the target by IsClear while the row is still
 * in the local table, and by IsGuideAvailable once the row has been removed.
 */
using System;
using UnityEngine;

public class OpenTypeContents : ContentsGuideDataBase
{
	public OpenTypeContents(GameObject _target, MasterData.MasterContentsGuide _tableData)
	{
		target = _target;
		tableData = _tableData;
	}

	public override void PlayUnlockAction(System.Action<PopupBase> callback)
	{
		ContentsOpenPopupData data = new ContentsOpenPopupData(tableData, target);
		PopupManager.Open<ContentsUnlockEffectPopup>(data, null, callback);
	}

	public override void UpdateTarget()
	{
		if (target == null)
		{
			return;
		}

		if (Singleton.Singleton<CSVManager>.Instance.contentsGuideTable.IsContainData(tableData.ID) == true)
		{
			target.SetActive(MasterDataExtension.IsClear(tableData));
		}
		else
		{
			target.SetActive(MasterDataExtension.IsGuideAvailable(tableData));
		}
	}
}
