using UnityEngine;

/// <summary>
/// Shows a play guide's Target once the guide's contents guide row is available and not cleared,
/// after WaitingSec seconds; hides it otherwise. Checked again on every action guide refresh.
/// </summary>
public class ActionGuideChecker : MonoBehaviour
{
	UserPlayGuideData _guideData;

	public static void CreateChecker(GameObject target, UserPlayGuideData data, out ActionGuideChecker checker)
	{
		checker = target.GetComponent<ActionGuideChecker>();
		if (checker == null)
			checker = target.AddComponent<ActionGuideChecker>();

		checker._guideData = data;
		checker._Refresh();
	}

	void OnEnable()
	{
		RadioStation.OnActionGuideRefresh += _Refresh;
		_Refresh();
	}

	void OnDisable()
	{
		RadioStation.OnActionGuideRefresh -= _Refresh;
		CancelInvoke("_ShowGuide");
	}

	void _Refresh()
	{
		CancelInvoke("_ShowGuide");

		if (_guideData == null || _guideData.Target == null)
			return;

		_guideData.Target.SetActive(false);

		MasterData.MasterContentsGuide guide = _guideData.Data;
		if (guide == null || MasterDataExtension.IsClear(guide) || !MasterDataExtension.IsGuideAvailable(guide))
			return;

		if (_guideData.WaitingSec > 0f)
			Invoke("_ShowGuide", _guideData.WaitingSec);
		else
			_ShowGuide();
	}

	void _ShowGuide()
	{
		_guideData.Target.SetActive(true);
	}
}
