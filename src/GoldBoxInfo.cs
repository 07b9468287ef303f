/*
 * Shows the gold box popup: box model, league name, gem price, daily purchase count, gold reward
 * and progress toward opening. It also sends the buy request. UpdateBox stores the gold box
 * object, builds the model through boxMaker and calls UpdateUI; the other members read that stored
 * object. While the box is in progress, league and price come from the league it was bought in,
 * otherwise from the user's current league. ProgressBarAction, started from the inspector context
 * menu, animates the bar up to the current progress and then redraws everything.
 */
using UnityEngine;
using System.Collections;

public class GoldBoxInfo : BaseBoxInfo
{
	public UILabel labelLeagueName;
	public GrayScaleButton buyBtnScript;
	public PrefabRewardCard prefabRewardGold;
	public UIProgressBar progressbar;
	public UILabel progressLabel;
	public UILabel desc;
	public GameObject buyBtn;
	public UILabel labelRemainCount;
	public UILabel labelPrice;

	/// <summary>
	/// Null until UpdateBox runs; UpdateUI, BuyRequest and ProgressBarAction all dereference it.
	/// </summary>
	private DefsBox.GoldBoxObject data = null;
	
	//================================================================================
	// override
	//================================================================================
	public override void UpdateBox( DefsBox.BaseBoxObject baseBox )
	{
		data = baseBox as DefsBox.GoldBoxObject;

        // 창고 박스 생성
        boxMaker.Instance.CreateGachaBox(baseBox);
		boxMaker.Instance.LoadedBox.PlayAppear();

		UpdateUI();
	}

    //================================================================================
    // private
    //================================================================================
    private void UpdateUI()
	{
		labelBoxName.text = Localization.Get("Label_Goldbox");

		// 리그
		labelLeagueName.text = 	(data.goldBoxInfo.State == GoldBoxState.PROGRESS ? 
					MasterTable.Instance.GetMasterLeagueInfo(data.goldBoxInfo.BuyLeagueID).LocalLeagueName
                    : Singleton<LocalUserData>.Instance.league.MasterLeague.LocalLeagueName);

		// 구입 관련 UI
		MasterData.MasterGoldBox master = MasterTable.Instance.GetGoldBoxInfo(
									(data.goldBoxInfo.State == GoldBoxState.PROGRESS ? 
										data.goldBoxInfo.BuyLeagueID : Singleton<LocalUserData>.Instance.league.league_master_id));

		// A missing gold box row reports through the designer error path and leaves price, count
		// and reward labels as they were.
		if(null != master)
		{
			labelPrice.text = master.NeedGem.ToString("N0");
			// Nests two formats: the buy count over the daily limit, e.g. 1/3, wrapped in the
			// bracket format with the localized Buy word.
			labelRemainCount.text = Localization.Format("CODE_VALUE_BRACKET", Localization.Get("Buy"),
					Localization.Format("CODE_VALUE_PER_MAXVALUE", data.goldBoxInfo.buy_count, Singleton<GlobalValue>.Instance.gold_box_daily_limit_count));
			MasterData.MasterLeaguePvPBox masterLeaguePvPBox = MasterTable.Instance.GetMasterLeaguePvPBox(master.LeaguePVPBoxID);
			if(null != masterLeaguePvPBox)
			{
				prefabRewardGold.Instance.SetReward(DefsReward.RewardType.GOLD, 0, masterLeaguePvPBox.RewardGold);
			}
			else
			{
				Util.ShowErrorForDesigner(string.Format("Error - GoldBoxInfo LeaguePvPBox : {0}", master.LeaguePVPBoxID));
			}
		}
		else
		{
			Util.ShowErrorForDesigner(string.Format("Error - GoldBoxInfo : {0}", Singleton<LocalUserData>.Instance.league.league_master_id));
		}

		// Idle boxes show the open condition with the required count; other states show the guide
		// text.
		desc.text = GoldBoxState.IDLE == data.goldBoxInfo.State ? 
						Localization.Format("Label_Gold_Box_Open_Condition", data.goldBoxInfo.MaxCount) : Localization.Get("Label_Gold_Box_Open_Guide");

		progressbar.gameObject.SetActive(GoldBoxState.PROGRESS == data.goldBoxInfo.State);

		// The buy button appears only while idle and is enabled only when the user has enough
		// gems.
		buyBtn.SetActive(GoldBoxState.IDLE == data.goldBoxInfo.State);
		// This reads master.NeedGem only when the gold box lookup above has succeeded.
		buyBtnScript.isEnabled = null != master && Singleton<LocalUserData>.Instance.IsEnoughGem(master.NeedGem);
		// Cleared before adding so repeated UpdateUI calls, as from ProgressBarAction, don't stack
		// handlers. A click on the disabled button opens the cash shop.
		buyBtnScript.onDisableClick.Clear();
		buyBtnScript.onDisableClick.Add(new EventDelegate(()=>{
			PopupManager.InfoCashShop_Cash(null, null);
	    }));

		SetSlider(data.goldBoxInfo.MaxCount, data.goldBoxInfo.ProgressCount);
	}

    //================================================================================
    // public
    //================================================================================
    public void BuyRequest()
    {
        WAS_BUY_GOLD_BOX res_pakcet = new WAS_BUY_GOLD_BOX();

        // Only a success handler is attached here: it runs the box object's update callback if
        // set, refreshes the action guide and closes the popup.
        res_pakcet.resWasDataSuccessFn += ( _packet ) => {
				if(null != data.updateCallback){ data.updateCallback(); }
				RadioStation.ActionGuideRefresh();
				PopupManager.Close("BoxInfoPopup");
        };
        res_pakcet.Send(true);
    }

	[ContextMenu("StartAction")]
	void StartProgressBarAction()
	{
		StartCoroutine(ProgressBarAction());
	}

    private void SetSlider(float max, float progress)
    {
        // The bar uses the exact fraction while the label rounds progress, so 2.4 of 5 fills 0.48
        // and reads 2/5.
        progressbar.value= progress / max;
        progressLabel.text = Localization.Format("CODE_VALUE_PER_MAXVALUE", Mathf.RoundToInt(progress), max);
    }

    private IEnumerator ProgressBarAction()
	{
		// Starts one unit below current progress and adds elapsed seconds each frame, so the bar
		// rises one unit in about a second. Once it passes the current progress, UpdateUI redraws
		// it at the exact value.
		float startValue = data.goldBoxInfo.ProgressCount - 1;
		SetSlider(Singleton<LocalUserData>.Instance.gold_box.MaxCount, startValue);


		while(startValue <= data.goldBoxInfo.ProgressCount)
		{
			float delta = Time.deltaTime;
			startValue += delta;
			
			SetSlider(data.goldBoxInfo.MaxCount, startValue);
			yield return new WaitForEndOfFrame();
		}

		UpdateUI();
	}
}
