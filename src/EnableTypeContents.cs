/*
 * Guide entry that activates its target when played and reports completion at once; UpdateTarget
 * shows the target only while IsClear holds for its row.
 */
using UnityEngine;

public class EnableTypeContents : ContentsGuideDataBase
{
	public EnableTypeContents(GameObject _target, MasterData.MasterContentsGuide _tableData)
	{
		tableData = _tableData;
		target = _target;
	}

	public override void PlayUnlockAction(System.Action<PopupBase> callback)
	{
		target.SetActive(true);
        if (callback != null)
		{
			callback(null);
		}
	}

	public override void UpdateTarget()
	{
        target.SetActive(MasterDataExtension.IsClear(tableData));
	}
}
