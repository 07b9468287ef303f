/*
 * Shows a finished job and collects its reward. InitData fills the gold label and lays out up to
 * three member cards: the slot matching the reward member is shown face up with a scale tween, the
 * others face down with a flip tween, and the click is bound to Collect. Collect sends the reward
 * request, reads gold, exp and bingo ids from the reply into _rewardList, and launches one flying
 * bingo effect per id. The reward notice appears either when the last effect ends or, if no effect
 * carries that callback, when the reply succeeds. _ShowRewardPopup passes the collected rewards to
 * the notification manager with endJobReward and then empties the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using MAFIA.Member;
using Singleton;

public class DoneJob : BaseJob
{
	public GameObject bingoPrefab;
	public UIScaleAnimation bingoButton;
	public UILabel rewardAmount;

	/// <summary>
	/// Passed along with the reward notice in _ShowRewardPopup.
	/// </summary>
	public System.Action endJobReward;

	public GameObject prefabMemberCardBack;	//멤버카드 뒤집혀있을때 보여줄 오브젝트

	public MAFIA.Member.MemberCard prefabMemberCard;
	public GameObject memberCardPivot1;
	public GameObject memberCardPivot2;
	public GameObject memberCardPivot3;

	MemberCard _loadedMemberCard1 = null;
	MemberCard _loadedMemberCard2 = null;
	MemberCard _loadedMemberCard3 = null;

	GameObject _loadedMemberCardBack1 = null;
	GameObject _loadedMemberCardBack2 = null;
	GameObject _loadedMemberCardBack3 = null;

    //수령 보상의 연출 중에 갱신이 일어나도록 변경
    List<MasterData.BaseReward> _rewardList = new List<MasterData.BaseReward>();

	public void Awake()
	{

		// Each pivot holds both a face card and a back object; _SetMembers activates one of the
		// two per filled slot.
		if (null != memberCardPivot1 && null == _loadedMemberCard1)
		{
			_loadedMemberCard1 = GameObject.Instantiate(prefabMemberCard) as MemberCard;
			_loadedMemberCard1.transform.parent = memberCardPivot1.transform;
			PluginUtil.InitLocalTransform(_loadedMemberCard1.transform);
		}

		if (null != memberCardPivot2 && null == _loadedMemberCard2)
		{
			_loadedMemberCard2 = GameObject.Instantiate(prefabMemberCard) as MemberCard;
			_loadedMemberCard2.transform.parent = memberCardPivot2.transform;
			PluginUtil.InitLocalTransform(_loadedMemberCard2.transform);
		}

		if (null != memberCardPivot3 && null == _loadedMemberCard3)
		{
			_loadedMemberCard3 = GameObject.Instantiate(prefabMemberCard) as MemberCard;
			_loadedMemberCard3.transform.parent = memberCardPivot3.transform;
			PluginUtil.InitLocalTransform(_loadedMemberCard3.transform);
		}


		if (null != memberCardPivot1 && null == _loadedMemberCardBack1)
		{
			_loadedMemberCardBack1 = GameObject.Instantiate(prefabMemberCardBack) as GameObject;
			_loadedMemberCardBack1.transform.parent = memberCardPivot1.transform;
			PluginUtil.InitLocalTransform(_loadedMemberCardBack1.transform);
		}

		if (null != memberCardPivot2 && null == _loadedMemberCardBack2)
		{
			_loadedMemberCardBack2 = GameObject.Instantiate(prefabMemberCardBack) as GameObject;
			_loadedMemberCardBack2.transform.parent = memberCardPivot2.transform;
			PluginUtil.InitLocalTransform(_loadedMemberCardBack2.transform);
		}

		if (null != memberCardPivot3 && null == _loadedMemberCardBack3)
		{
			_loadedMemberCardBack3 = GameObject.Instantiate(prefabMemberCardBack) as GameObject;
			_loadedMemberCardBack3.transform.parent = memberCardPivot3.transform;
			PluginUtil.InitLocalTransform(_loadedMemberCardBack3.transform);
		}
	}

	public override void InitData(MasterData.WASObject_JobInfo info)
	{
		base.UpdateData(info);

		rewardAmount.text = info.job_reward_gold.ToString();

		List<uint> selectList = new List<uint>();
		selectList.Add(info.job_reward_member_master_id);
		// Find returns 0 when nothing matches, so a slot counts as selected only when its id
		// equals the nonzero reward member id; with reward id 7 and slots 3, 7, 9 the flags are
		// false, true, false. A reward id of 0 selects no slot.
		_SetMembers(info.job_member_master_id1
			, info.job_member_master_id2
			, info.job_member_master_id3
			, (0 != selectList.Find(o => o == info.job_member_master_id1))
			, (0 != selectList.Find(o => o == info.job_member_master_id2))
			, (0 != selectList.Find(o => o == info.job_member_master_id3)));

		// Cleared first so repeated InitData calls leave a single Collect handler.
		clickButton.onClick.Clear();
		clickButton.onClick.Add(new EventDelegate(() =>
		{
			Collect();
		}));
	}

	void _SetMembers(uint m1,uint m2,uint m3, bool selectedM1, bool selectedM2, bool selectedM3) 
	{
		// transLinear carries easeOutBack and is used for the back flips; transEaseOutBack carries
		// easeSpring and is used for the face-up scale tweens.
		Hashtable transLinear = new Hashtable();
		transLinear.Add("ease", LeanTweenType.easeOutBack);
		transLinear.Add("useEstimatedTime", true);

		Hashtable transEaseOutBack = new Hashtable();
		transEaseOutBack.Add("ease", LeanTweenType.easeSpring);
		transEaseOutBack.Add("useEstimatedTime", true);

		MasterData.Member member = null;
		// Pivot positions and Z tilts match the in-progress layout, so cards keep their places
		// when the job finishes; an empty first slot matches no branch.
		if (m1 != 0 && m2 != 0 && m3 != 0)
		{
			memberCardPivot1.transform.localPosition = new Vector3(-136, 0, 0);
			memberCardPivot2.transform.localPosition = new Vector3(0, 0, 0);
			memberCardPivot3.transform.localPosition = new Vector3(136, 0, 0);

			if (selectedM1)
			{
				member = Singleton<LocalUserData>.Instance.GetMemberInfo(m1);
				_loadedMemberCard1.gameObject.SetActive(true);
				_loadedMemberCardBack1.SetActive(false);
				_loadedMemberCard1.Init(member);
				_loadedMemberCard1.transform.localRotation = Quaternion.Euler(0f, 0f, 11f);
				LeanTween.cancel(_loadedMemberCard1.gameObject);
				LeanTween.scale(_loadedMemberCard1.gameObject, Vector3.one, 0.5f, transEaseOutBack);
			}
			else 
			{
				_loadedMemberCard1.gameObject.SetActive(false);
				_loadedMemberCardBack1.SetActive(true);
				// The back starts turned 50 degrees on Y with the same Z tilt as the face card for
				// that slot, so tweening Y back to 0 ends in the face card's pose.
				_loadedMemberCardBack1.transform.localRotation = Quaternion.Euler(0f, -50f, 11f);
				LeanTween.cancel(_loadedMemberCardBack1);
				LeanTween.rotateY(_loadedMemberCardBack1, 0f, 0.5f, transLinear);
			}

			if (selectedM2)
			{
				member = Singleton<LocalUserData>.Instance.GetMemberInfo(m2);
				_loadedMemberCard2.gameObject.SetActive(true);
				_loadedMemberCardBack2.SetActive(false);
				_loadedMemberCard2.Init(member);
				_loadedMemberCard2.transform.localRotation = Quaternion.Euler(0f, 0f, -1f);
				LeanTween.cancel(_loadedMemberCard2.gameObject);
				LeanTween.scale(_loadedMemberCard2.gameObject, Vector3.one, 0.5f, transEaseOutBack);
			}
			else 
			{
				_loadedMemberCard2.gameObject.SetActive(false);
				_loadedMemberCardBack2.SetActive(true);
				_loadedMemberCardBack2.transform.localRotation = Quaternion.Euler(0f, -50f, -1f);
				LeanTween.cancel(_loadedMemberCardBack2);
				LeanTween.rotateY(_loadedMemberCardBack2, 0f, 0.5f, transLinear);
			}

			if (selectedM3)
			{
				member = Singleton<LocalUserData>.Instance.GetMemberInfo(m3);
				_loadedMemberCard3.gameObject.SetActive(true);
				_loadedMemberCardBack3.SetActive(false);
				_loadedMemberCard3.Init(member);
				_loadedMemberCard3.transform.localRotation = Quaternion.Euler(0f, 0f, -4f);
				LeanTween.cancel(_loadedMemberCard3.gameObject);
				LeanTween.scale(_loadedMemberCard3.gameObject, Vector3.one, 0.5f, transEaseOutBack);
			}
			else
			{
				_loadedMemberCard3.gameObject.SetActive(false);
				_loadedMemberCardBack3.SetActive(true);
				_loadedMemberCardBack3.transform.localRotation = Quaternion.Euler(0f, -50f, -4f);
				LeanTween.cancel(_loadedMemberCardBack3);
				LeanTween.rotateY(_loadedMemberCardBack3, 0f, 0.5f, transLinear);
			}

		}
		else if (m1 != 0 && m2 != 0)
		{
			memberCardPivot1.transform.localPosition = new Vector3(-68, 0, 0);
			memberCardPivot2.transform.localPosition = new Vector3(68, 0, 0);

			if (selectedM1)
			{
				member = Singleton<LocalUserData>.Instance.GetMemberInfo(m1);
				_loadedMemberCard1.gameObject.SetActive(true);
				_loadedMemberCardBack1.SetActive(false);
				_loadedMemberCard1.Init(member);
				_loadedMemberCard1.transform.localRotation = Quaternion.Euler(0f, 0f, 11f);
				LeanTween.cancel(_loadedMemberCard1.gameObject);
				LeanTween.scale(_loadedMemberCard1.gameObject, Vector3.one, 0.5f, transEaseOutBack);
			}
			else
			{
				_loadedMemberCard1.gameObject.SetActive(false);
				_loadedMemberCardBack1.SetActive(true);
				_loadedMemberCardBack1.transform.localRotation = Quaternion.Euler(0f, -50f, 11f);
				LeanTween.cancel(_loadedMemberCardBack1);
				LeanTween.rotateY(_loadedMemberCardBack1, 0f, 0.5f, transLinear);
			}

			if (selectedM2)
			{
				member = Singleton<LocalUserData>.Instance.GetMemberInfo(m2);
				_loadedMemberCard2.gameObject.SetActive(true);
				_loadedMemberCardBack2.SetActive(false);
				_loadedMemberCard2.Init(member);
				_loadedMemberCard2.transform.localRotation = Quaternion.Euler(0f, 0f, -4f);
				LeanTween.cancel(_loadedMemberCard2.gameObject);
				LeanTween.scale(_loadedMemberCard2.gameObject, Vector3.one, 0.5f, transEaseOutBack);
			}
			else
			{
				_loadedMemberCard2.gameObject.SetActive(false);
				_loadedMemberCardBack2.SetActive(true);
				_loadedMemberCardBack2.transform.localRotation = Quaternion.Euler(0f, -50f, -4f);
				LeanTween.cancel(_loadedMemberCardBack2);
				LeanTween.rotateY(_loadedMemberCardBack2, 0f, 0.5f, transLinear);
			}

			// An unused third slot hides both its face card and its back.
			_loadedMemberCard3.gameObject.SetActive(false);
			_loadedMemberCardBack3.SetActive(false);
		}
		else if (m1 != 0)
		{
			memberCardPivot1.transform.localPosition = new Vector3(0f, 0, 0);

			if (selectedM1)
			{
				member = Singleton<LocalUserData>.Instance.GetMemberInfo(m1);
				_loadedMemberCard1.gameObject.SetActive(true);
				_loadedMemberCardBack1.SetActive(false);
				_loadedMemberCard1.Init(member);
				// With a single member the card or back is also reset to the origin of the
				// centered pivot.
				_loadedMemberCard1.transform.localPosition = new Vector3(0f, 0f, 0f);
				_loadedMemberCard1.transform.localRotation = Quaternion.Euler(0f, 0f, -2f);
				LeanTween.cancel(_loadedMemberCard1.gameObject);
				LeanTween.scale(_loadedMemberCard1.gameObject, Vector3.one, 0.5f, transEaseOutBack);
			}
			else
			{
				_loadedMemberCard1.gameObject.SetActive(false);
				_loadedMemberCardBack1.SetActive(true);
				_loadedMemberCardBack1.transform.localPosition = new Vector3(0f, 0f, 0f);
				_loadedMemberCardBack1.transform.localRotation = Quaternion.Euler(0f, -50f, -2f);
				LeanTween.cancel(_loadedMemberCardBack1);
				LeanTween.rotateY(_loadedMemberCardBack1, 0f, 0.5f, transLinear);
			}

			_loadedMemberCard2.gameObject.SetActive(false);
			_loadedMemberCardBack2.SetActive(false);
			_loadedMemberCard3.gameObject.SetActive(false);
			_loadedMemberCardBack3.SetActive(false);
		}
	}

	public void Collect()
	{
		// Currency updates pause for the request; only the failure handlers below lift the pause.
		RadioStation.SetStopCurrencyUpdate(true);

		uint rewardExpAmount = 0;
		// Both lambdas capture this flag; the reply parser sets it when a bingo effect takes the
		// popup callback, and the success handler reads it to avoid showing the notice twice.
		bool rewardPopupCallbackSet = false;

		//걍 던져!
		Singleton<CEO>.Instance.ShowLoadingIndicator(true);

		WAS_GET_END_JOB_REWARD dp = new WAS_GET_END_JOB_REWARD();
		dp.reqData.job_slot_master_id = _curData.job_slot_master_id;
		// Called once per named field of the reply; each handled case reads its value with
		// JsonMapper, and unknown names still report success.
		dp.resReadWasCustomDataFn += (_reader, _str) =>
		{
			switch (_str)
			{
				case "job_reward_gold":
					{
						uint getGold = LitJson.JsonMapper.ToObject<uint>(_reader);
                        // Gold and exp are stored with id 0 and shown only once the notice is
                        // pushed.
                        _rewardList.Add(new MasterData.BaseReward(DefsReward.RewardType.GOLD, 0, getGold));
					}
					break;
				case "job_reward_exp":
					{
                        rewardExpAmount = LitJson.JsonMapper.ToObject<uint>(_reader);
                        _rewardList.Add(new MasterData.BaseReward(DefsReward.RewardType.JOB_EXP, 0, rewardExpAmount));
					}
					break;
				case "job_reward_bingo_card_master_ids":
					{
						BingoFlyEffect lastCreatedBingoFlyEffect = null;
						uint[] getIDArr = LitJson.JsonMapper.ToObject<uint[]>(_reader);
						for (int i = 0; i < getIDArr.Length; ++i)
						{
                            // Each effect starts at this panel's position and flies toward the
                            // bingo button.
                            lastCreatedBingoFlyEffect = _CreateFlyBingo(getIDArr[i], bingoButton, this.transform.position);
							// If pooling fails for the last card, no callback is set and the
							// reward notice is shown once the reply has been handled.
							if (lastCreatedBingoFlyEffect != null)
							{
								//자랑할게 아니라 풍선이 모두 내린 후 보상창 띄워줌
								if (i == getIDArr.Length - 1)
								{
									//마지막 항목을 셋팅하며 콜백 생성
									lastCreatedBingoFlyEffect.onEndCallback = _ShowRewardPopup;
									// Earlier effects have their callback cleared because pooled
									// elements may carry an onEndCallback from a previous use.
									rewardPopupCallbackSet = true;
								}
								else
								{
									//마지막 항목이 아니면 초기화 해줌 (당연한자리)
									lastCreatedBingoFlyEffect.onEndCallback = null;
								}
							}
						}
					}
					break;
			}
			return WasDataResult.Success;
		};
		dp.resWasDataSuccessFn += (_packet) =>
		{
			MafiaDebug.Debug.Log("[Indicator]", "_WaitForJobReward post_update");
			// Covers replies with no bingo ids, or where the last effect could not be spawned.
			if (!rewardPopupCallbackSet)
			{
				_ShowRewardPopup();
			}
		};
		dp.resWasDataErrorFn += (_packet) =>
		{
			RadioStation.SetStopCurrencyUpdate(false);
		};
		dp.resNetErrorFn += (_packet) =>
		{
			RadioStation.SetStopCurrencyUpdate(false);
		};
		// The reward popup waits for the last bingo card to fly in; with no bingo ids in the reply,
		// the notice is shown when the reply succeeds.
		dp.Send(false);
	}

    BingoFlyEffect _CreateFlyBingo(uint bingoMasterID, UIScaleAnimation target, Vector3 position)
	{
		// The pool may return null; the caller then treats that card as having no effect.
		mfObjectPoolElement bingoTemp = Singleton<mfObjectPoolManager>.Instance.Spawn(bingoPrefab);
		if (bingoTemp == null)
		{
			return null;
		}
		// The local reset comes before the world position is set, since resetting afterwards would
		// move the effect back to its parent's origin.
		PluginUtil.InitLocalTransform(bingoTemp.transform);

		bingoTemp.transform.position = position;

		var bingoFlyEffect = bingoTemp.GetComponent<BingoFlyEffect>();
        bingoFlyEffect.Init(bingoMasterID);
        bingoFlyEffect.SetStatus(MAFIA.Bingo.BingoElementStatus.Not_Found);
		bingoFlyEffect.SetDestination(target);

		return bingoFlyEffect;
	}

	void _ShowRewardPopup()
    {
        // ToArray copies the rewards into the notification, so clearing the list afterwards does
        // not empty the notice and the next collection starts fresh.
        Singleton<NotificationManager>.Instance.PushNotification(new NotificationRewardData(NotificationRewardCategory.Category_MissionBoard, _rewardList.ToArray()), endJobReward);

        _rewardList.Clear();
    }
}
