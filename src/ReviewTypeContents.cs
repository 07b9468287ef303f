/*
 * Guide entry that offers a review popup only the first time it is played, counting plays per ID
 * in MafiaPlayerPrefs.
 */
using System;

public class ReviewTypeContents : ContentsGuideDataBase
{
	private bool isAvailable;

	public ReviewTypeContents(MasterData.MasterContentsGuide _tableData)
	{
		tableData = _tableData;
	}

	/// <summary>
	/// The count is read and incremented here, before PlayUnlockAction, so isAvailable is true only
	/// when the stored count was 0. For example, a count going from 0 to 1 shows the popup, and
	/// from 1 to 2 skips it.
	/// </summary>
	public override void PrePlayAction()
	{
		int view_count = MafiaPlayerPrefs.GetInt(string.Format("ContentsGuideCount_{0}", tableData.ID), 0);
		isAvailable = view_count == 0;
		view_count++;
		MafiaPlayerPrefs.SetInt(string.Format("ContentsGuideCount_{0}", tableData.ID), view_count);
	}

	public override void PlayUnlockAction(System.Action<PopupBase> callback)
	{
		if (isAvailable == false)
		{
			// A skipped play still reports back so the manager's queue moves on.
			callback(null);
			return;
		}

		Singleton.Singleton<NotificationManager>.Instance.PushCustomThings("NotiTypeContents",
			() =>
			{
				PopupManager.Open<PelvedexReviewPopup>(null, null, callback);
			},
			() =>
			{
				callback(null);
			}
			);
	}

	public override void UpdateTarget()
	{
	}
}
