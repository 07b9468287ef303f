/*
 * Shows a gun add-on as a card and opens its info popup when asked. UpdateChallengeGunAddon sets
 * the icon and grade frame from the reward table entry for the add-on, and stores the ID and level
 * that ShowChallengeAddonPopup later passes to ChallengeAddonInfoPopup.
 */
using UnityEngine;

public class ChallengeGunAddonCard : MonoBehaviour
{
	//정보
	public UITexture			textureIcon;
	public TextureGradeArray	grade;

	private uint _gunAddonID = 0;
	private uint _gunAddonLevel = 0;

	public void UpdateChallengeGunAddon(uint masterID, uint level)
	{
		// The ID and level are stored before the lookup, so the popup still gets them when the
		// reward info is missing and the icon and grade are left unchanged.
		_gunAddonID = masterID;
		_gunAddonLevel = level;

		// 보상 스팩테이블에서 가져옴
		var rewardInfo = MasterTable.Instance.GetMasterRewardInfo((uint)DefsReward.RewardType.GUN_ADDON, masterID);
		if (rewardInfo == null)
		{
			MafiaDebug.Debug.LogErrorFormat("Gun AddOn Card - Invalid reward Info : {0}", masterID);
			return;
		}

		textureIcon.mainTexture = rewardInfo.GetRewardIcon();
		grade.SetGrade(rewardInfo.RewardGrade);
	}

    /// <summary>
    ///     살펴보기 버튼 호출
    /// </summary>
    public void ShowChallengeAddonPopup()
	{
		PopupManager.Open<ChallengeAddonInfoPopup>(new ChallengeAddonInfoPopupData(_gunAddonID, _gunAddonLevel));
	}
}
