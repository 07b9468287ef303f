/*
 * Fills the story box info view. It builds the box model, picks the box level from the star count,
 * shows its rewards and the progress toward the next level, and then shows either a buy button for
 * shop boxes or a cooldown countdown. UpdateBox resolves the level data and passes it to
 * OnUpdateUI, which stores it so RefreshUI can redraw after the countdown coroutine ends.
 */
using UnityEngine;
using System.Collections;
using System;
using MAFIA;
using Singleton;

public class StoryBoxInfo : BaseBoxInfo 
{
	public UILabel		labelStoryLevel;
	public PrefabRewardCard	memberReward;
	public PrefabRewardCard	goldReward;
	public uint	Difficulty = 0;
	public uint HighestDifficulty = 0;
	public UILabel		RemainTime;
	public UILabel		StarCountTotal;
	public UILabel		BoxLevel;
	public bool ShowRewardUI = true;
	public PrefabNewBuyButton prefabBuyButton;

	public UIProgressBar ProgressBar;
	
	public GameObject TimeUI;
	public GameObject NormalLevelUI;
	public GameObject MaxLevelUI;
	public string MaxLevelSpriteName ;
	
	public bool skipAppearAnimation;

    #region BaseBoxInfo implementation
    public override void UpdateBox(DefsBox.BaseBoxObject baseBox)
    {
		DefsBox.StoryBoxObject storyBox = baseBox as DefsBox.StoryBoxObject;
        boxMaker.Instance.CreateGachaBox(storyBox);

		if(!skipAppearAnimation)
		{
        boxMaker.Instance.LoadedBox.PlayAppear();
		}

		MasterData.MasterStoryBoxInfo masterStoryBoxInfo = null;
		
		// Box ID 0 looks the level up by star value 0; any other ID uses the player's current star
		// count.
		if( storyBox.ID == 0)
		{
			masterStoryBoxInfo = MasterTable.Instance.GetMasterStoryBoxInfoByStar(storyBox.ID);
		}
		else
		{
			masterStoryBoxInfo = MasterTable.Instance.GetMasterStoryBoxInfoByStar(Singleton<ScenarioManager>.Instance.StarCount);
		}

		if(labelBoxName != null)
		{
			labelBoxName.text = RewardUIManager.GetRewardName(DefsReward.RewardType.STORY_BOX, masterStoryBoxInfo.PoolID);
		}

		if(ShowRewardUI == true)
		{
			MasterData.MasterStoryBoxPoolInfo[] boxRewards = MasterTable.Instance.GetMasterStoryBoxPools(masterStoryBoxInfo.PoolID);
			// Only CARD and GOLD pool entries are shown, and a later entry of the same type
			// overwrites an earlier one.
			for(int i=0, loop=boxRewards.Length; i<loop; ++i)
			{
				if(boxRewards[i].RewardType1 == (uint)DefsReward.RewardType.CARD)
				{
					memberReward.Instance.SetReward(DefsReward.RewardType.CARD, 4, boxRewards[i].RewardAmount);
				} 
				else if(boxRewards[i].RewardType1 == (uint)DefsReward.RewardType.GOLD)
				{
					goldReward.Instance.SetReward(DefsReward.RewardType.GOLD, 0, boxRewards[i].RewardAmount);
				}
			}
		}
		
		OnUpdateUI(masterStoryBoxInfo, storyBox);
    }
	#endregion

	/// <summary>
	/// These keep the last data passed to OnUpdateUI, so RefreshUI can redraw without a new
	/// UpdateBox call.
	/// </summary>
	MasterData.MasterStoryBoxInfo lastStoryBoxInfo;
	DefsBox.StoryBoxObject lastStoryBox;

	void RefreshUI()
	{
		if(lastStoryBoxInfo != null && lastStoryBox != null)
		{
			OnUpdateUI(lastStoryBoxInfo, lastStoryBox);
		}
	}

	void OnUpdateUI( MasterData.MasterStoryBoxInfo storyBoxInfo, DefsBox.StoryBoxObject storyBox )
	{
		lastStoryBoxInfo = storyBoxInfo;
		lastStoryBox = storyBox;

		if(prefabBuyButton != null)
		{
			prefabBuyButton.gameObject.SetActive(false);
		}

		// The previous level is ID minus one, and its Star + 1 is where this level's progress
		// begins, or 0 when there is none. E.g. previous Star 9, this Star 19 and 14 stars give
		// (14-10)/(19-10+1) = 0.4.
		MasterData.MasterStoryBoxInfo boxLastLevelInfo = MasterTable.Instance.GetMasterStoryBoxInfoByID( storyBoxInfo.ID - 1 );
		uint lastBoxStarCount = (uint)(boxLastLevelInfo == null ? 0 : boxLastLevelInfo.Star + 1);

		if(MaxLevelUI != null)
		{
			MaxLevelUI.SetActive(Singleton<GlobalValue>.Instance.storyBox_max_level <= storyBoxInfo.PoolID);
		}

		if(NormalLevelUI != null)
		{
			NormalLevelUI.SetActive(Singleton<GlobalValue>.Instance.storyBox_max_level != storyBoxInfo.PoolID);
		}
		
		// At or above the global max level, the bar is full and uses the max-level sprite instead
		// of the star ratio.
		if( Singleton<GlobalValue>.Instance.storyBox_max_level <= storyBoxInfo.PoolID )
		{
			(ProgressBar.foregroundWidget as UISprite).spriteName = MaxLevelSpriteName;
			ProgressBar.value = 1.0f;
		}
		else
		{
			ProgressBar.value = (float)(Singleton<ScenarioManager>.Instance.StarCount - lastBoxStarCount) / (float)(storyBoxInfo.Star - lastBoxStarCount + 1);
		}

		// The label shows stars gained within this level over the stars the level spans, matching
		// the bar ratio.
		StarCountTotal.text = string.Format("{0}/{1}", (int)(Singleton<ScenarioManager>.Instance.StarCount - lastBoxStarCount), storyBoxInfo.Star - lastBoxStarCount + 1);

		if(BoxLevel != null)
		{
			BoxLevel.text = storyBoxInfo.PoolID.ToString();
		}
		
		if(labelStoryLevel != null)
		{
			labelStoryLevel.text = Localization.Format("Label_Story_Reward_Level", storyBoxInfo.PoolID.ToString());
		}
		
		// Shop boxes hide the timer and show a buy button; a finished purchase closes the box info
		// popup.
		if( storyBox.ShopBox != null )
		{
			TimeUI.SetActive(false);

			if(prefabBuyButton != null)
			{
				prefabBuyButton.gameObject.SetActive(true);
				prefabBuyButton.Instance.SetPrice((DefsShop.CURRENCY_TYPE)storyBoxInfo.PriceType, storyBoxInfo.Price );
				prefabBuyButton.Instance.callBack = () => 
				{
 					storyBox.ShopBox.OnBuy( () =>
					{
						PopupManager.Close<BoxInfoPopup>();
					} );   
				};
			}
		}
		else
		{
			// The countdown runs only while server time is before the last open time plus the
			// cooldown.
			DateTime EndTime = Singleton<ScenarioManager>.Instance.LastOpenDateTime.AddSeconds( GetTimeDuration(Difficulty) );

			if( System.DateTime.Compare( Util.GetServerTime(), EndTime ) < 0 )
			{
				StartTimeProgress();
				TimeUI.SetActive(true);
			}
			else
			{
				TimeUI.SetActive(false);
			}
		}
		
	}

	Coroutine playCoroutine;
	public void StartTimeProgress()
	{
		if(playCoroutine != null)
		{
			StopCoroutine(playCoroutine);
			playCoroutine = null;
		}
		playCoroutine = StartCoroutine( TimeProgress() );
	}

	IEnumerator TimeProgress()
	{
		DateTime EndTime = Singleton<ScenarioManager>.Instance.LastOpenDateTime.AddSeconds( GetTimeDuration(Difficulty) );
		TimeSpan tp = EndTime - Util.GetServerTime();

		while( true )
		{
			if( System.DateTime.Compare( Util.GetServerTime(), EndTime ) >= 0 )
				break;

			tp = EndTime - Util.GetServerTime();

			string formatString = string.Empty;

			// With an hour or more left, the label shows hours and minutes, then waits out the
			// leftover seconds (or a full minute when they are zero) so the next update lands near
			// a whole minute. Under a minute, it updates every second.
			if( tp.Hours != 0 )
			{
				formatString = Localization.Get("Label_h_min");
				RemainTime.text = string.Format( formatString, tp.Hours, tp.Minutes );

				if( tp.Seconds > 0 )
					yield return new WaitForSeconds( (float)tp.Seconds );
				else
					yield return new WaitForSeconds( 60f );

				continue;
			}
			else if( tp.Minutes != 0 )
			{
				formatString = Localization.Get("Label_min");
				RemainTime.text = string.Format( formatString, tp.Minutes );

				if( tp.Seconds > 0 )
					yield return new WaitForSeconds( (float)tp.Seconds );
				else
					yield return new WaitForSeconds( 60f );

				continue;
			}
			else
			{	
				formatString = Localization.Get("Label_sec");
				RemainTime.text = string.Format( formatString, tp.Seconds );
				yield return new WaitForSeconds(1f);

				continue;
			}
		}
		// After expiry the timer hides, and RefreshUI runs shortly after to redraw from the stored
		// data.
		yield return null;
		TimeUI.SetActive(false);
		Invoke("RefreshUI", 0.1f);
	}
	
	/// <summary>
	/// Returns the global story box cooldown in seconds for any difficulty.
	/// </summary>
	uint GetTimeDuration(uint difficulty)
	{
		return Singleton<GlobalValue>.Instance.story_box_cooltime_sec;
	}
}
