/*
 * Animates the count and gauge shown for one reward after a gacha open. UpdateRewardCount is a
 * coroutine that reads the post-reward totals through _GetStartCount and works back to the value
 * before the reward. It shows the UI, waits for OnTweenEnd, then lerps from start to target,
 * redrawing through _UpdateCountUI each frame. Experience is encoded as level plus fraction, with
 * a list of per-level segments so the bar can climb across level-ups. Skip jumps straight to the
 * target, and each change in the shown integer fires the count animator.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GachaRewardCount : MonoBehaviour 
{
	public UITexture textureIcon;
	public UIProgressBar countGauge;
	public UILabel labelCount;
	public UILabel labelLevel;

	public float timeDuration = 0.5f;
	/// <summary>
	/// Gaps smaller than this finish faster than timeDuration; see the scaling in
	/// UpdateRewardCount.
	/// </summary>
	public int minCountForTimeScale = 10;

	[HideInInspector]
	public bool Skip = false;

	public Animator countAnimator = null;
	public GameObject objectUIRoot = null;

	private int _trigPlay = -1;
	/// <summary>
	/// Last integer shown, so the pulse trigger fires only when the visible count changes.
	/// </summary>
	private int _lastCount = 0;

	/// <summary>
	/// Cleared on every enable and set by OnTweenEnd; UpdateRewardCount waits for it before
	/// animating.
	/// </summary>
	private bool _tweenEnd = false;

	/// <summary>
	/// One level segment of an experience climb, listed from the current level downward. maxExp is
	/// that level's requirement and remainExp the experience amount recorded for it.
	/// </summary>
	public class GachaCountExpInfo
	{
		public uint remainExp = 0;
		public uint maxExp = 0;

		public GachaCountExpInfo(uint max, uint exp)
		{
			maxExp = max;
			remainExp = exp;
		}
	}

	private void Awake()
	{
		_trigPlay = Animator.StringToHash("TrigPlay");
	}

	private void OnEnable()
	{
		_tweenEnd = false;
	}

	/// <summary>
	/// Fills the ref values with the user's totals after the reward has been applied. Collected
	/// items read count, max and level from local user data. An item the user doesn't have falls
	/// back to count = amount, max = twice the amount and level 1, so a new 3-card reward shows
	/// 3/6. Currency-like types set only the count and leave level 0, which hides the level label.
	/// </summary>
	private void _GetStartCount(MasterData.BaseReward reward, 
								ref uint currentCount, ref uint maxCount, ref uint currentLevel,  ref bool needLevelUp, ref List<GachaCountExpInfo> listMaxCount, ref bool isMaxLevel)
	{
		needLevelUp = false;

		switch(reward.RewardType)
		{
		case DefsReward.RewardType.GUN:
			{
				MasterData.WAS_GunInfo user_gun = Singleton<LocalUserData>.Instance.GetGunInfo(reward.type2);
				if(null != user_gun)
				{
					currentCount = user_gun.gun_count;
					maxCount = user_gun.gun_max_count;
					currentLevel = user_gun.gun_level;
					isMaxLevel = user_gun.IsMaxLevel;
				}
				else
				{
					currentCount = reward.amount;
					maxCount = reward.amount * 2;
					currentLevel = 1;
				}
			}
			break;

		case DefsReward.RewardType.MEMBER:
			{
				MasterData.Member user_member = Singleton<LocalUserData>.Instance.GetMemberInfo(reward.type2);
				if(null != user_member)
				{
					currentCount = user_member.member_count;
					maxCount = user_member.member_max_count;
					currentLevel = user_member.member_level;
					isMaxLevel = user_member.IsMaxLevel;
				}
				else
				{
					currentCount = reward.amount;
					maxCount = reward.amount * 2;
					currentLevel = 1;
				}
			}
			break;

		case DefsReward.RewardType.ACCESSORY:
			{
				MasterData.WAS_CharacterAcc user_acc = Singleton<LocalUserData>.Instance.GetCharacterAccessory(reward.type2);
				if(null != user_acc)
				{
					currentCount = user_acc.acc_count;
					maxCount = user_acc.acc_max_count;
					currentLevel = user_acc.acc_level;
					isMaxLevel = user_acc.IsMaxLevel;
				}
				else
				{
					currentCount = reward.amount;
					maxCount = reward.amount * 2;
					currentLevel = 1;
				}
			}
			break;

		case DefsReward.RewardType.GUN_ADDON:
			{
				MasterData.WAS_GunAddOn user_addon = Singleton<LocalUserData>.Instance.GetGunAddOn(reward.type2);
				if(null != user_addon)
				{
					currentCount = user_addon.gun_addon_count;
					maxCount = user_addon.gun_addon_max_count;
					currentLevel = user_addon.gun_addon_level;
					isMaxLevel = user_addon.IsMaxLevel;
				}
				else
				{
					currentCount = reward.amount;
					maxCount = reward.amount * 2;
					currentLevel = 1;
				}
			}
			break;

		case DefsReward.RewardType.DM:
			currentCount = Singleton<LocalUserData>.Instance.user_dm;
			break;
		case DefsReward.RewardType.GOLD:
			currentCount = Singleton<LocalUserData>.Instance.user_gold;
			break;
		case DefsReward.RewardType.GEM:
			currentCount = Singleton<LocalUserData>.Instance.user_gem;
			break;

		case DefsReward.RewardType.EXP:
			// If the reward exceeds current experience, a level-up happened. The current level's
			// segment is recorded, and lower levels are walked to find where the reward began. An
			// empty list means the reward stayed within the current level.
			needLevelUp = true;
			currentCount = Singleton<LocalUserData>.Instance.user_exp;
			maxCount = Singleton<LocalUserData>.Instance.user_max_exp;
			currentLevel = Singleton<LocalUserData>.Instance.user_level;
			isMaxLevel = Singleton<LocalUserData>.Instance.IsMaxLevel;

			if(Singleton<LocalUserData>.Instance.user_exp < reward.amount)
			{
				listMaxCount.Add(new GachaCountExpInfo(Singleton<LocalUserData>.Instance.user_max_exp, Singleton<LocalUserData>.Instance.user_exp));

				if(!isMaxLevel)
				{
					_RecursiveGetExpMaxCounts(Singleton<LocalUserData>.Instance.user_level - 1
						, reward.amount - Singleton<LocalUserData>.Instance.user_exp, ref listMaxCount);
				}
			}
			else
			{
				listMaxCount.Clear();
			}
			break;

		case DefsReward.RewardType.GUN_LEVEL_SWAP_COUPON:
			currentCount = Singleton<LocalUserData>.Instance.gun_level_swap_coupon;
			break;
		case DefsReward.RewardType.FAME:
			currentCount = Singleton<LocalUserData>.Instance.league.user_fame;
			break;
		case DefsReward.RewardType.WILD_CARD:
			currentCount = Singleton<LocalUserData>.Instance.GetWildCard((GunGrade)reward.type2);
			break;
		}
	}

	/// <summary>
	/// Subtracts each lower level's requirement from the leftover reward experience, one level per
	/// call, until the leftover fits within a level. That last entry holds the leftover itself.
	/// Example: leftover 50 with level 4 needing 60 adds (60, 50) and stops. Level 0 or a missing
	/// master row logs an error and ends the walk.
	/// </summary>
	private void _RecursiveGetExpMaxCounts(uint level, uint remainExp, ref List<GachaCountExpInfo> maxList)
	{
		if(0 >= level)
		{
			MafiaDebug.Debug.LogErrorFormat("Gacha _RecursiveGetExpMaxCounts level is zero - remainExp : {0}", remainExp);
			return;
		}

		MasterData.MasterUserLevelExp master = MasterTable.Instance.GetMasterUserLevelExp(level);
		if(null == master)
		{
			MafiaDebug.Debug.LogErrorFormat("Gacha _RecursiveGetExpMaxCounts masterUserLevel is null - Level : {0}", level);
			return;
		}

		if(master.NeedExp < remainExp)
		{
			maxList.Add(new GachaCountExpInfo(master.NeedExp, remainExp - master.NeedExp));
			_RecursiveGetExpMaxCounts(level - 1, remainExp - master.NeedExp, ref maxList); 
		}
		else
		{
			maxList.Add(new GachaCountExpInfo(master.NeedExp, remainExp));
		}
	}
	/// <summary>
	/// Collected guns use the card icon for their rarity and the other item kinds use fixed card
	/// icons. Uncollected guns and all remaining types use the reward's own icon.
	/// </summary>
	private void _UpdateIcon(MasterData.BaseReward reward)
	{
		switch(reward.RewardType)
		{
		case DefsReward.RewardType.GUN:
			{
				MasterData.WAS_GunInfo gun = Singleton<LocalUserData>.Instance.GetGunInfo(reward.type2);
				if(null == gun)
					textureIcon.mainTexture = RewardUIManager.GetRewardIconTexture(reward);
				else
				textureIcon.mainTexture = RewardUIManager
					.GetRewardIconTexture(DefsReward.RewardType.CARD
							, (uint)(1 + (gun.MasterGun.Rarity_TGunRarity_ID-1)));
			}
			break;
		case DefsReward.RewardType.MEMBER:
			textureIcon.mainTexture = RewardUIManager.GetRewardIconTexture(DefsReward.RewardType.CARD, 4);
			break;
		case DefsReward.RewardType.ACCESSORY:
			textureIcon.mainTexture = RewardUIManager.GetRewardIconTexture(DefsReward.RewardType.CARD, 99);
			break;
		case DefsReward.RewardType.GUN_ADDON:
			textureIcon.mainTexture = RewardUIManager.GetRewardIconTexture(DefsReward.RewardType.CARD, 5);
			break;
		default:
			textureIcon.mainTexture = RewardUIManager.GetRewardIconTexture(reward);
			break;
		}
	}

	/// <summary>
	/// Releases the wait in UpdateRewardCount.
	/// </summary>
	public void OnTweenEnd()
	{
		_tweenEnd = true;
	}

	public IEnumerator UpdateRewardCount(MasterData.BaseReward reward)
	{
		uint currentCount = 0;
		uint maxCount = 0;
		uint currentLevel = 0;
		bool needLevelUp = false;
		List<GachaCountExpInfo> prevMaxCounts = new List<GachaCountExpInfo>();
		bool isMaxLevel = false;

		// Hidden while values are set, so the first visible frame already shows the start state.
		objectUIRoot.SetActive(false);

		// 기본 값 얻어오기
		_GetStartCount(reward, ref currentCount, ref maxCount, ref currentLevel, ref needLevelUp, ref prevMaxCounts, ref isMaxLevel);

		// 아이콘 얻어오기
		_UpdateIcon(reward);

		// UI 초기값
		float startCount = 0;
		uint startLevel = 0;

		// UI 타겟값
		float targetCount = currentCount;

		if(needLevelUp)
		{
			// Level plus the filled fraction: level 5 with 30 of 100 gives 5.3, and Truncate in
			// _UpdateCountUI recovers the level.
			targetCount = currentLevel + ((float)currentCount / (float)maxCount);

			if(0 == prevMaxCounts.Count)
			{
				// No level-up: 60/100 at level 5 after a 20 reward starts at 5 + 40/100 = 5.4.
				startLevel = currentLevel;
				startCount = startLevel + (float)(currentCount - reward.amount) / (float)maxCount;
			}
			else
			{
				// Example: level 5 with 30/100 after an 80 reward gives segments (100, 30) and
				// (60, 50). startLevel is 4 and startExp is 60 - 50 = 10, so startCount is 4 +
				// 10/60 ≈ 4.17.
				startLevel = currentLevel - ((uint)prevMaxCounts.Count - 1);
				// The lowest segment holds the experience the reward added at that level; when only the
				// current level's segment was collected (as at max level), the bar starts where it ends.
				GachaCountExpInfo lowest = prevMaxCounts[prevMaxCounts.Count - 1];
				float startExp = (1 == prevMaxCounts.Count ? lowest.remainExp : (float)lowest.maxExp - lowest.remainExp);
				startCount = startLevel + startExp / (float)lowest.maxExp;
			}
		}
		else
		{
			startLevel = currentLevel;
			// 50 gold after a 20 reward starts at 30. A total below the reward starts at the total
			// itself, avoiding a uint wrap.
			startCount = (currentCount >= reward.amount ? currentCount - reward.amount : currentCount);
		}

		// UILabel 설정
		if(0 == currentLevel)
		{
			labelLevel.gameObject.SetActive(false);
			countGauge.value = 0;
		}
		else
		{
			labelLevel.gameObject.SetActive(true);
			labelLevel.text = Localization.Format("CODE_LEVEL", currentLevel);
		}
		_UpdateCountUI(currentLevel, startCount, maxCount, needLevelUp, prevMaxCounts, isMaxLevel);

		yield return null;
		objectUIRoot.SetActive(true);
		yield return null;
		
		while(false == _tweenEnd)
		{
			yield return null;
		}

		// 얼마동안 기다리는지 모르지만 0.2초 동안 대기
		yield return new WaitForSeconds(0.2f);

		float startTime = Time.time;
		float passedTime = 0f;
		float ratio = 0f;
		float passedCount = startCount;
		// For plain counts this keeps the pulse from firing until the shown integer leaves the
		// start value.
		_lastCount = (int)passedCount;

		yield return null;

		float fiexTime = timeDuration;
		float diff = targetCount - passedCount;
		// With timeDuration 0.5 and minCountForTimeScale 10, a gap of 4 runs for 0.5 / (10 - 4) ≈
		// 0.083 s, while gaps of 10 or more take the full 0.5 s. Level-up gaps are measured in
		// levels, so they land in the short range.
		if(diff < minCountForTimeScale)
		{
			fiexTime = timeDuration / (minCountForTimeScale - (int)diff);
		}

		// Ends only on exact equality. The lerp reaches the target once ratio clamps to 1, and the
		// elapsed-time or Skip branch assigns it directly.
		while(targetCount != passedCount)
		{
			if(startTime + fiexTime < Time.time || Skip)
			{
				passedCount = targetCount;
			}
			else
			{
				passedTime += Time.deltaTime;

				ratio = Mathf.Clamp01(passedTime / fiexTime);
				passedCount = Mathf.Lerp(startCount, targetCount, ratio);
			}

			_UpdateCountUI(currentLevel, passedCount, maxCount, needLevelUp, prevMaxCounts, isMaxLevel);

			yield return null;
		}
	}

	private void _UpdateCountUI(uint targetLevel, float passedCount, uint maxCount, bool needLevelUp, List<GachaCountExpInfo> expList, bool isMaxLevel)
	{
		int curCount;

		if(needLevelUp)
		{
			// LevelUp 일 경우
			uint level = (uint)(System.Math.Truncate(passedCount));
			labelLevel.text = Localization.Format("CODE_LEVEL", level);
			countGauge.value = passedCount - level;

			uint index = targetLevel - level;
			uint max = (0 == expList.Count ? maxCount : expList[Mathf.Clamp((int)index, 0, expList.Count - 1)].maxExp);

			curCount = (int)(countGauge.value * max);

			if(isMaxLevel)
			{
				labelCount.text = Localization.Get("MaxUpgrade");
			}
			else
			{
				labelCount.text = Localization.Format("CODE_VALUE_PER_MAXVALUE", curCount.ToString("N0"), max.ToString("N0"));
			}
		}
		else
		{
			// 일반적인 경우
			curCount = (int)passedCount;

			if(0 == targetLevel)
			{
				// 레벨이 없는경우
				labelCount.text = curCount.ToString("N0");
			}
			else
			{
				labelCount.text = Localization.Format("CODE_VALUE_PER_MAXVALUE", curCount.ToString("N0"), maxCount.ToString("N0"));
			}

			countGauge.value = passedCount / maxCount;
		}

		// At max level the gauge is drawn full whatever the value.
		if(isMaxLevel)
		{
			countGauge.value = 1f;
		}


		// Fires the pulse animation once per change of the displayed integer.
		if(_lastCount != curCount)
		{
			_lastCount = curCount;

			countAnimator.SetTrigger(_trigPlay);
		}
	}
}
