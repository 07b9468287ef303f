/*
 * Drives the panel for a job still in progress: it lays out up to three member cards, counts down
 * to the job's end time, prices the gem cost of finishing early, and alternates between a member
 * view and a reward view. InitData and UpdateData take the server's job info, parse the end time,
 * start the timer, schedule cost refreshes on 300-second steps, and rebind the click to Toggle.
 * While enabled, Toggle reschedules itself every 60 seconds; OnDisable cancels both invokes and
 * the tutorial subscription. When the timer ends, forceJobUpdate is raised with the end status,
 * and FinishNow confirms any gem cost before sending the end-now request.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;
using LitJson;
using MAFIA.Member;
using MAFIA.Job;
using BeaconTool;
using MafiaDebug;
using Singleton;

public class DoingJob : BaseJob
{
	public DurationIndicator timer;
	public UILabel finishNowCashCount;
	public UITexture CashIconTexture;

	public GameObject memberParent;
	public GameObject rewardParent;

	public UILabel goldAmount;
	public UILabel bingoAmount;

	public System.Action<WASJobStatus, MasterData.WASObject_JobInfo> forceJobUpdate;
	public MemberCard prefabMemberCard;
	public GameObject memberCardPivot1;
	public GameObject memberCardPivot2;
	public GameObject memberCardPivot3;

	DateTime _jobCompleteTime;
	uint _finishNowCash = 0;
	bool _rewardToggle;

	/// <summary>
	/// One card per pivot, created in Awake; ShowInfo and _SetMembers use them without null checks,
	/// so every pivot a layout needs must be assigned.
	/// </summary>
	MemberCard _loadedMemberCard1 = null;
	MemberCard _loadedMemberCard2 = null;
	MemberCard _loadedMemberCard3 = null;

	public void Awake()
	{
		// The integer overload excludes its upper bound, so this yields 0 or 1 and the panel
		// starts on either view with equal chance.
		if (UnityEngine.Random.Range(0, 2) == 1)
		{
			_rewardToggle = false;
			memberParent.SetActive(true);
			rewardParent.SetActive(false);
		}
		else
		{
			_rewardToggle = true;
			memberParent.SetActive(false);
			rewardParent.SetActive(true);
		}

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
	}

	public void OnEnable()
	{
		// The first swap comes 60 seconds after enabling; each Toggle call then schedules the next
		// one.
		Invoke("Toggle", 60f);
		// Paired with the removal in OnDisable, so only enabled panels react to tutorial
		// refreshes.
		RadioStation.OnTutorialRefresh += TutorialCostUpdate;
	}

	public void OnDisable()
	{
		CancelInvoke("Toggle");
		CancelInvoke("InvokeRepeatingCheckCost");
		RadioStation.OnTutorialRefresh -= TutorialCostUpdate;
	}

	public override void InitData(MasterData.WASObject_JobInfo info)
	{
		UpdateData(info);
		bingoAmount.text = "x 1";
		// "N0" adds group separators from the current culture, so 12345 shows as "12,345" under an
		// English culture.
		goldAmount.text = info.job_reward_gold.ToString("N0");
	}

	public override void UpdateData(MasterData.WASObject_JobInfo info)
	{
		base.UpdateData(info);

		_SetMembers(info.job_member_master_id1
			, info.job_member_master_id2
			, info.job_member_master_id3);

		// The invariant culture keeps parsing of the server's date string independent of the
		// device locale.
		_jobCompleteTime = DateTime.Parse(info.job_end_datetime
			, CultureInfo.InvariantCulture);

		// Both SetTimer and CheckCost read _jobCompleteTime, so they must run after it is parsed.
		SetTimer();
		CheckCost();
		ShowInfo(_rewardToggle);

		// Cleared first so repeated UpdateData calls leave one click handler instead of stacking
		// them.
		clickButton.onClick.Clear();
		clickButton.onClick.Add(new EventDelegate(() =>
		{
			Toggle();
		}));
	}

	public void SetTimer()
	{
		timer.SetTime(_jobCompleteTime);
		timer.StartTime(DurationIndicator.TimeType.Default);
		timer.OnTimeEnd = OnCompleteJob;
	}

	public void TutorialCostUpdate()
	{
		// CheckCost adds a new repeating schedule, so the old one is cancelled first to keep a
		// single refresh cycle.
		CancelInvoke("InvokeRepeatingCheckCost");
		CheckCost();
	}

	public void CheckCost()
	{
		var time = Util.GetTimeDiffFromServer(_jobCompleteTime);

		// An immediate refresh sets the price label now; the repeating schedule only covers later
		// steps.
		InvokeRepeatingCheckCost();

		if (300 < time.TotalSeconds)
		{
			// The first repeat fires at the remainder, so later refreshes land on whole 300-second
			// steps before the end; with 1000 seconds left, mod is 100 and refreshes come at 900,
			// 600 and 300 seconds left.
			var mod = (float)time.TotalSeconds % 300f;
			InvokeRepeating("InvokeRepeatingCheckCost", mod, 300f);
		}
	}

	public void InvokeRepeatingCheckCost()
	{
		var time = Util.GetTimeDiffFromServer(_jobCompleteTime);

		var seconds = Mathf.Round((float)time.TotalSeconds);
		// Price is rounded seconds over 300, times the per-5-minute gem rate, rounded up; 450
		// seconds at 2 gems gives 1.5 × 2 = 3, and 301 seconds at 1 gem gives 2.
		int amountCash = Mathf.CeilToInt((float)seconds / 300f * (float)GlobalValue.Instance.job_end_gem_per_5min);
		// The floor of 1 also covers zero or negative time once the end is reached.
		amountCash = Math.Max(1, amountCash);

		// During the tutorial the cost is zero and shown as free, which makes FinishNow skip the
		// confirmation popup.
		if (TutorialManager.Instance.isPlaying)
		{
			_finishNowCash = 0;
			finishNowCashCount.text = Localization.Get("Label_This_Free");
			CashIconTexture.gameObject.SetActive(false);
		}
		else
		{
			_finishNowCash = (uint)amountCash;
			finishNowCashCount.text = _finishNowCash.ToString();
			CashIconTexture.gameObject.SetActive(true);
		}
	}

	public void OnCompleteJob()
	{
		if (forceJobUpdate != null)
		{
			forceJobUpdate(WASJobStatus.JOB_STATUS_END, _curData);
		}
	}

	public void Toggle()
	{
		// Cancelling before rescheduling means a manual click restarts the 60-second wait instead
		// of adding a second pending call.
		CancelInvoke("Toggle");
		Invoke("Toggle", 60f);

		// Before any data is loaded _curData is null, and ShowInfo would read its member ids.
		if (null != _curData)
			ShowInfo(!_rewardToggle);
	}

	public void ShowInfo(bool toggle)
	{
		// Asking for the view already shown does nothing, so the card flip is not replayed.
		if (_rewardToggle == toggle)
		{
			return;
		}

		//보상 보여줌
		if (toggle)
		{
			rewardParent.SetActive(true);
			memberParent.SetActive(false);
		}
		//멤버 보여줌
		else
		{
			Hashtable trans = new Hashtable();
			trans.Add("ease", LeanTweenType.easeOutBack);
			trans.Add("useEstimatedTime", true);

			rewardParent.SetActive(false);
			memberParent.SetActive(true);

			// A zero id marks an empty slot, whose card is left untouched.
			if (0 != _curData.job_member_master_id1)
			{
				_loadedMemberCard1.gameObject.SetActive(true);
				// Each card is turned 50 degrees on Y and tweened back to 0 over half a second,
				// which plays as a flip-in; cancelling first stops an unfinished earlier tween
				// from fighting the new one.
				_loadedMemberCard1.transform.Rotate(new Vector3(0f, -50f, 0f), Space.Self);
				LeanTween.cancel(_loadedMemberCard1.gameObject);
				LeanTween.rotateY(_loadedMemberCard1.gameObject, 0f, 0.5f, trans);
			}

			if (0 != _curData.job_member_master_id2)
			{
				_loadedMemberCard2.gameObject.SetActive(true);
				_loadedMemberCard2.transform.Rotate(new Vector3(0f, -50f, 0f), Space.Self);
				LeanTween.cancel(_loadedMemberCard2.gameObject);
				LeanTween.rotateY(_loadedMemberCard2.gameObject, 0f, 0.5f, trans);
			}

			if (0 != _curData.job_member_master_id3)
			{
				_loadedMemberCard3.gameObject.SetActive(true);
				_loadedMemberCard3.transform.Rotate(new Vector3(0f, -50f, 0f), Space.Self);
				LeanTween.cancel(_loadedMemberCard3.gameObject);
				LeanTween.rotateY(_loadedMemberCard3.gameObject, 0f, 0.5f, trans);
			}
		}

		// Stored only after the switch, so the next Toggle asks for the opposite view.
		_rewardToggle = toggle;
	}

	void _SetMembers(uint m1, uint m2, uint m3)
	{
		// The layout is picked from the filled slots in order: three spread the pivots at -136, 0
		// and 136, two at ±68, one centered, each card with a fixed Z tilt. Other combinations,
		// such as an empty first slot, match no branch and leave the cards as they were.
		if (m1 != 0 && m2 != 0 && m3 != 0)
		{
			memberCardPivot1.transform.localPosition = new Vector3(-136, 0, 0);
			memberCardPivot2.transform.localPosition = new Vector3(0, 0, 0);
			memberCardPivot3.transform.localPosition = new Vector3(136, 0, 0);

			var member = Singleton<LocalUserData>.Instance.GetMemberInfo(m1);
			_loadedMemberCard1.gameObject.SetActive(true);
			_loadedMemberCard1.Init(member);
			_loadedMemberCard1.transform.localRotation = Quaternion.Euler(0f, 0f, 11f);

			member = Singleton<LocalUserData>.Instance.GetMemberInfo(m2);
			_loadedMemberCard2.gameObject.SetActive(true);
			_loadedMemberCard2.Init(member);
			_loadedMemberCard2.transform.localRotation = Quaternion.Euler(0f, 0f, -1f);

			member = Singleton<LocalUserData>.Instance.GetMemberInfo(m3);
			_loadedMemberCard3.gameObject.SetActive(true);
			_loadedMemberCard3.Init(member);
			_loadedMemberCard3.transform.localRotation = Quaternion.Euler(0f, 0f, -4f);
		}
		else if (m1 != 0 && m2 != 0)
		{
			memberCardPivot1.transform.localPosition = new Vector3(-68, 0, 0);
			memberCardPivot2.transform.localPosition = new Vector3(68, 0, 0);

			var member = Singleton<LocalUserData>.Instance.GetMemberInfo(m1);
			_loadedMemberCard1.gameObject.SetActive(true);
			_loadedMemberCard1.Init(member);
			_loadedMemberCard1.transform.localRotation = Quaternion.Euler(0f, 0f, 11f);

			member = Singleton<LocalUserData>.Instance.GetMemberInfo(m2);
			_loadedMemberCard2.gameObject.SetActive(true);
			_loadedMemberCard2.Init(member);
			_loadedMemberCard2.transform.localRotation = Quaternion.Euler(0f, 0f, -4f);

			_loadedMemberCard3.gameObject.SetActive(false);
		}
		else if (m1 != 0)
		{
			memberCardPivot1.transform.localPosition = new Vector3(0f, 0, 0);

			var member = Singleton<LocalUserData>.Instance.GetMemberInfo(m1);
			_loadedMemberCard1.gameObject.SetActive(true);
			_loadedMemberCard1.Init(member);
			_loadedMemberCard1.transform.localRotation = Quaternion.Euler(0f, 0f, -2f);

			_loadedMemberCard2.gameObject.SetActive(false);
			_loadedMemberCard3.gameObject.SetActive(false);
		}
	}

	public void FinishNow()
	{
		// A zero cost, as set during the tutorial, sends the request without asking.
		if (0 < _finishNowCash)
		{
			PopupManager.Open<InfoPopup>(InfoPopupData.MakeCurrencyUseInfo(DefsShop.CURRENCY_TYPE.PRICE_TYPE_GEM, _finishNowCash,
					Localization.Get("Label_Job_Immediately_Desc"),
					Localization.Get("Label_JobFinishNow_Title"),
					Localization.Get("Label_FinishNow"),
					() =>
					{
						_SendFinishNow();
					}));
		}
		else
		{
			_SendFinishNow();
		}
	}

	public void _SendFinishNow()
	{
		// Currency updates pause while the request is in flight; both failure handlers lift the
		// pause, while success runs the currency animation.
		RadioStation.SetStopCurrencyUpdate(true);

		WAS_END_JOB_NOW dp = new WAS_END_JOB_NOW();
		// The job is identified by its slot id from _curData, so data must be loaded before this
		// is called.
		dp.reqData.job_slot_master_id = _curData.job_slot_master_id;
		dp.resWasDataSuccessFn += (_packet) =>
		{
			MafiaAnswer.Log("Job Flow", _curData.job_slot_master_id.ToString());
			RadioStation.DoCurrencyAnimation();
		};
		dp.resWasDataErrorFn += (_packet) =>
		{
			RadioStation.SetStopCurrencyUpdate(false);
		};
		dp.resNetErrorFn += (_packet) =>
		{
			RadioStation.SetStopCurrencyUpdate(false);
		};
		dp.Send(true);
	}
}
