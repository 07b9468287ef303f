using UnityEngine;

/// <summary>
/// Shows a PvP box popup: box model, name and grade, league name, rare and epic guarantees, gun and
/// experience rewards, and an optional buy button. UpdateBox resolves the master box row from the
/// box object's league and index and draws it through UpdatePvpBoxInfo. It then shows the buy
/// button only when the box object carries a shop entry.
/// </summary>
public class PvpBoxInfo : BaseBoxInfo
{
	public SpriteGradeArray spriteGradeNameBack;
	public LabelGradeArray labelBoxGrade;
	public UILabel labelLeagueName;
	public PrefabRewardCard prefabRewardGun;
	public PrefabRewardCard prefabRewardExp;
	public UILabel labelSpicify;

	public GameObject objectGuaranteeRare;
	public GameObject objectGuaranteeEpic;
	public UILabel labelGuaranteeRare;
	public UILabel labelGuaranteeEpic;

    public PrefabNewBuyButton prefabBuyButton;
    
    //================================================================================
    // override
    //================================================================================
    public override void UpdateBox( DefsBox.BaseBoxObject baseBox )
    {
        DefsBox.PvpBoxObject pvpBox = baseBox as DefsBox.PvpBoxObject;
        MasterData.MasterLeaguePvPBox master = 
            MasterTable.Instance.GetMasterLeaguePvPBoxByLeagueAndGrade(pvpBox.leagudID, pvpBox.BoxIndex);

        UpdatePvpBoxInfo(master);

        if (null == baseBox.ShopBox)
        {
            prefabBuyButton.gameObject.SetActive(false);
        }
        else
        {
            _UpdateBuyButton(baseBox.ShopBox);
        }
    }

    //================================================================================
    // private
    //================================================================================
    private void _UpdateBuyButton(MasterData.MasterShop_Box shopBox)
    {
        prefabBuyButton.gameObject.SetActive(true);

        // The price comes from the row for the user's current league at the shop entry's grade,
        // not from the displayed box's league.
        MasterData.MasterLeaguePvPBox masterPvpBox = MasterTable.Instance.GetMasterLeaguePvPBoxByLeagueAndGrade(Singleton<LocalUserData>.Instance.league.league_master_id, shopBox.BoxGrade);

        prefabBuyButton.Instance.SetPrice((DefsShop.CURRENCY_TYPE)masterPvpBox.PriceType, masterPvpBox.Price);
        // Buying and finishing both close the popup; the buy path goes through the shop entry's
        // OnBuy with the close as its completion.
        prefabBuyButton.Instance.callBack = () => { shopBox.OnBuy(() => { PopupManager.Close<BoxInfoPopup>(); }); };
        prefabBuyButton.Instance.callBackEnd = () => { PopupManager.Close<BoxInfoPopup>(); };
    }

//================================================================================
// public
//================================================================================
    public void UpdatePvpBoxInfo(MasterData.MasterLeaguePvPBox masterPvpBox)
    {
        // 창고 박스 생성
        boxMaker.Instance.CreateGachaBox(DefsBox.BoxType.PvpBox, masterPvpBox.PvPBoxIndex);
        // Plays the appear trigger on the model CreateGachaBox has just rebuilt, which replaces
        // any earlier one.
        boxMaker.Instance.LoadedBox.PlayAppear();
        	
        // 상단 텍스트 정보 갱신
        labelBoxName.text = masterPvpBox.GetBoxName();
		// Label colour and background sprite both take the row's UIGrade as their array index.
		labelBoxGrade.SetLabel(RewardUIManager.GetRewardName(21, masterPvpBox.ID), masterPvpBox.UIGrade);

		// 역할 이름을 해당 등급 배경에 갱신 요청 
		spriteGradeNameBack.SetGrade(masterPvpBox.UIGrade); 

        // 리그이름 갱신
        MasterData.MasterLeagueInfo masterLeagueInfo = MasterTable.Instance.GetMasterLeagueInfo(masterPvpBox.LeagueID);
        // A missing league row logs an error and shows the league ID in the label instead.
        if (null == masterLeagueInfo)
        {
            MafiaDebug.Debug.LogErrorFormat("PvpBoxIdleStatus - Invalid pvp box leagueInfo pvpbox:{0} league:{1}", masterPvpBox.ID, masterPvpBox.LeagueID);
            labelLeagueName.text = string.Format("Invalid league : {0}", masterPvpBox.LeagueID);
        }
        else
        {
            labelLeagueName.text = masterLeagueInfo.LocalLeagueName;
        }

		// 보장 설택 갱신
		objectGuaranteeRare.SetActive(0 != masterPvpBox.GuaranteeRareGunCount);
		// Each guarantee badge is visible only for a nonzero count, while its label text, such as
		// x 2, is set either way.
		labelGuaranteeRare.text = string.Format("x {0:N0}", masterPvpBox.GuaranteeRareGunCount);
		objectGuaranteeEpic.SetActive(0 != masterPvpBox.GuaranteeEpicGunCount);
		labelGuaranteeEpic.text = string.Format("x {0:N0}", masterPvpBox.GuaranteeEpicGunCount);

        // 하단 보상 정보 갱신
		prefabRewardGun.Instance.SetReward(DefsReward.RewardType.CARD, 6, masterPvpBox.RewardGunCount);
		prefabRewardExp.Instance.SetReward(DefsReward.RewardType.EXP, 0, masterPvpBox.RewardExp);

		// The note label appears whenever at least one guarantee badge is active.
		labelSpicify.gameObject.SetActive(objectGuaranteeEpic.gameObject.activeSelf || objectGuaranteeRare.gameObject.activeSelf);
    }
}
