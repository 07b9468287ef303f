using System.Collections;
using System.Collections.Generic;
using BeaconTool;
using LitJson;
using MAFIA;
using MAFIA.Chat;
using MAFIA.Family;
using MafiaDebug;
using UnityEngine;

public class ChatTab : FamilyTabBase
{
	/// <summary> 패밀리 탭 컨트롤러 </summary>
	public FamilyTabController tabController;
	/// <summary> 채팅 스크롤뷰 </summary>
	public UIScrollView scrollView;
	/// <summary> 채팅 관리 </summary>
	public ChatListController controller;
	/// <summary> 온라인 맴버수 </summary>
	public UILabel onlineMemberCount;
	/// <summary> 총 맴버수 </summary>
	public UILabel memberTotalCount;
	/// <summary> 기부 요청 NEW 아이콘 </summary>
	public GameObject requestNewIcon;
	/// <summary> 기부 요청 버튼 </summary>
	public UIButton requestButton;
	/// <summary> 기부 요청 버튼 라벨 </summary>
	public UILabel requestLabel;
	/// <summary> 채팅 입력 버튼 </summary>
	public UIButton chatButton;
	/// <summary> 기부 요청 가능 시간 표시 </summary>
	public DurationIndicator requestCoolTimer;
	/// <summary> 패밀리 마크 버튼 </summary>
	public FamilyMarkButton familyMark;
	/// <summary> 소속 인원 레벨 평균 합산 </summary>
	public UILabel familyFameScore;
	/// <summary> 경험치 표시 게이지 </summary>
	public UISlider familyLevelGauge;
	/// <summary> 패밀리 레벨 표시 라벨 </summary>
	public UILabel familyLevelLabel;
	/// <summary> 경험치 표시 라벨 </summary>
	public UILabel familyExpLabel;
	/// <summary> 패밀저 레벨 만렙 여부 표시 셀렉터 </summary>
	public ObjectSelector familymaxLevelStateSelector;
	/// <summary> 공지사항 버튼 </summary>
	public UIButton noticeButton;
	/// <summary> 공지사항 알람 표시 </summary>
	public UISprite noticeAlarm;
	/// <summary> 최근 공지사항 타이틀 표시 </summary>
	public UILabel noticeTitleLabel;
	/// <summary> 패밀리 세팅 버튼 </summary>
	public UIButton settingButton;
	/// <summary> 패밀리 기부 통계 버튼 </summary>
	public UIButton familyDonationButton;
	/// <summary> 패밀리 버프 패널 </summary>
	public FamilyBuffPanel buffPanel;
	/// <summary> 버프 툴팁 버튼 </summary>
	public GameObject buffTooltipButton;

	/// <summary> 마지막 갱신 패밀리 레벨 - 레벨업 트위닝 연출용 임시값 </summary>
	private uint _lastUpdatedFamilyLevel = 0;
	/// <summary> 우호전 이벤트 응답 대기중 - 멀티 팝업 생성 방지 </summary>
	private bool _isWaitForFriendlyBattle = false;
	/// <summary> 공지사항 내용 </summary>
	private MasterData.WASObject_FamilyNotice _familyNotices = null;

	//==============================================================================
	// Init
	//==============================================================================
	/// <summary> 초기화 </summary>
	public void OnEnable()
	{
		// Cleared on every enable so a flag left set while the tab was hidden cannot keep blocking
		// the friendly battle popup.
		_isWaitForFriendlyBattle = false;

		requestNewIcon.SetActive(false);
		// The cool timer is shown again only by _UpdateReqestDonationButton, and only when a
		// request is still pending.
		requestCoolTimer.gameObject.SetActive(false);

		// 리로드와 RadioStation 처리 순서에 의해 최신 데이터가 보장되지 않는 문제로 인하여 별도로 패밀리 정보 핸들
		_InitMyFamilyInfo();
		// 기부 요청 버튼 활성화 처리
		_UpdateReqestDonationButton(LocalUserData.it.family_donation_request_datetime);

		// Each handler added here is removed in OnDisable, so repeated enable and disable cycles
		// never stack duplicate subscriptions.
		ChatServerClient.it.onReconnect += OnReconnectChatServer;
		ChatServerClient.it.onUpdateOnlineMember += _UpdateOnlineMember;
		RadioStation.OnUpdateMyFamilyInfo += OnUpdateFamilyInfo;
	}

	/// <summary> 이벤트 해제 </summary>
	public void OnDisable()
	{
		ChatServerClient.it.onReconnect -= OnReconnectChatServer;
		ChatServerClient.it.onUpdateOnlineMember -= _UpdateOnlineMember;
		RadioStation.OnUpdateMyFamilyInfo -= OnUpdateFamilyInfo;
	}

	private void _InitMyFamilyInfo()
	{
		if (LocalUserData.it.family != null)
		{
			familyFameScore.text = LocalUserData.it.family.family_fame.ToString();
			// 채팅 맨 처음 방에 들어와서 패밀리 정보를 보여줄때에는 게이지바를 보여주지 않는다.
			familyLevelGauge.value = (float)LocalUserData.it.family.family_exp / (float)LocalUserData.it.family.family_max_exp;
			familyLevelLabel.text = LocalUserData.it.family.family_level.ToString();

			// Baseline for the level-up check in _UpdateMyFamilyInfo; a higher level later means
			// the gauge must wrap past full.
			_lastUpdatedFamilyLevel = LocalUserData.it.family.family_level;

			if (LocalUserData.it.family.IsMaxLevel == true)
			{
				familymaxLevelStateSelector.Select((int)MaxLevelState.MaxLevel);
			}
			else
			{
				familymaxLevelStateSelector.Select((int)MaxLevelState.CommonLevel);
				familyExpLabel.text = LocalUserData.it.family.family_exp.ToString() + "/" + LocalUserData.it.family.family_max_exp.ToString();
			}

			// Only CoLeader and ranks ordered at or above it see the settings button.
			if (_IsFamilyManager(LocalUserData.it.account_idx) == true)
			{
				settingButton.gameObject.SetActive(true);
			}
			else
			{
				settingButton.gameObject.SetActive(false);
			}
		}
	}

	/// <summary> 타입 별 UI 타겟 셋업 </summary>
	public override void InitTab()
	{
		// The callback refreshes the tab set and moves to the Search tab.
		familyMark.Init(LocalUserData.it.family, null, () => 
		{ 
			tabController.UpdateTab(); 
			tabController.SelectTab(FamilyTab.Search); 
		} );

		ChatManager.it.GetFamilyInfo(LocalUserData.it.family.family_idx, null); 
		_UpdateOnlineMember();
		// Sent without force, so it only fetches; the donation list popup opens only after a tap
		// while a request is pending.
		_SendRequestRecvDonationList();
		controller.Init();
		buffPanel.Init();

		tabController.HideTabGuide();
		noticeAlarm.gameObject.SetActive(false);

		// Shows the notice cached from the last fetch. The first time, before any notice is
		// loaded, the generic notice label is used.
		if (_familyNotices != null)
		{
			noticeTitleLabel.text = _familyNotices.family_notice_subject;
		}
		else
		{
			noticeTitleLabel.text = Localization.Get("LABEL_FAMILY_NOTICE");
		}
	}

	//==============================================================================
	// Update controller
	//==============================================================================
	private void OnUpdateFamilyInfo()
	{
		if (LocalUserData.it.family != null)
		{
			// The notice fetch completes asynchronously; its success callback updates the title
			// and alarm later.
			_SendRequestFamilyNotice();
			_UpdateMyFamilyInfo();
		}
	}

	/// <summary> 패밀리 정보 </summary>
	private void _UpdateMyFamilyInfo()
	{
		if (_IsFamilyManager(LocalUserData.it.account_idx) == true)
		{
			settingButton.gameObject.SetActive(true);
		}
		else
		{
			settingButton.gameObject.SetActive(false);
		}

		familyFameScore.text = LocalUserData.it.family.family_fame.ToString();
		// Unlike the other dividers, this is computed before the gauge check, so the animation
		// start and end share the same fraction.
		var newExp = (float)LocalUserData.it.family.family_exp/(float)LocalUserData.it.family.family_max_exp;
		// The tween runs only when the gauge is not full and the change exceeds 3 percent.
		// Example: 0.50 to 0.52 is set at once, while 0.50 to 0.60 is animated.
		if (familyLevelGauge.value < 1f && 0.03f < Mathf.Abs(newExp - familyLevelGauge.value))
		{
			familyExpLabel.text = string.Empty;
			// The exp label is blanked above and filled in again when the coroutine finishes.
			StartCoroutine(_UpdateFamilyLevel(familyLevelGauge.value, newExp, _lastUpdatedFamilyLevel < LocalUserData.it.family.family_level));
		}
		else
		{
			familyLevelGauge.value = newExp;
			familyLevelLabel.text = LocalUserData.it.family.family_level.ToString();

			if (LocalUserData.it.family.IsMaxLevel == true)
			{
				familymaxLevelStateSelector.Select((int)MaxLevelState.MaxLevel);
			}
			else
			{
				familymaxLevelStateSelector.Select((int)MaxLevelState.CommonLevel);
				familyExpLabel.text = string.Format("{0}/{1}", LocalUserData.it.family.family_exp.ToString(), LocalUserData.it.family.family_max_exp.ToString());
			}
		}

		// Updated before the coroutine finishes, so a second update during the tween compares
		// against the new level.
		_lastUpdatedFamilyLevel = LocalUserData.it.family.family_level;
		familyMark.UpdateMark(LocalUserData.it.family);
    }

	/// <summary>
	/// 패밀리 경험치, 패밀리 레벨
	/// </summary>
	private IEnumerator _UpdateFamilyLevel(float from, float to, bool isLevelUp)
	{
		var duration = 0.0f;
		var durationTo = 0.4f;
		
		// On level-up the gauge travels to full and then on to the new value. Example: from 0.8 to
		// 0.2 gives 1 − 0.8 + 0.2 = 0.4.
		var changeExp = isLevelUp ? 1f - from+to : to - from;

		while (duration <= durationTo)
		{
			duration += Time.deltaTime;
			// 경험치 게이지
			familyLevelGauge.value = LeanTween.easeOutQuart(from, from+changeExp, Mathf.Clamp01(duration/durationTo)) % 1.0f;

			yield return null;
		}
		//gauge animation done
		familyLevelGauge.value = to;
		
		//Level
		familyLevelLabel.text = LocalUserData.it.family.family_level.ToString();

		//Exp
		if (LocalUserData.it.family.IsMaxLevel == true)
		{
			familymaxLevelStateSelector.Select((int)MaxLevelState.MaxLevel);
		}
		else
		{
			familymaxLevelStateSelector.Select((int)MaxLevelState.CommonLevel);
			familyExpLabel.text = LocalUserData.it.family.family_exp.ToString() + "/" + LocalUserData.it.family.family_max_exp.ToString();
		}

		// Both labels start at 1.2 scale and ease back to 1 as a small pop effect.
		familyLevelLabel.transform.localScale = familyExpLabel.transform.localScale = new Vector3(1.2f, 1.2f, 1f);

		Hashtable hash = new Hashtable();
		hash.Add("ease", LeanTweenType.easeOutBack);
		hash.Add("useEstimatedTime", true);

		// Cancelling first stops an earlier scale tween from fighting this one when updates arrive
		// close together.
		LeanTween.cancel(familyLevelLabel.gameObject);
		LeanTween.scale(familyLevelLabel.gameObject, Vector3.one, 0.2f, hash);
		
		LeanTween.cancel(familyExpLabel.gameObject);
		LeanTween.scale(familyExpLabel.gameObject, Vector3.one, 0.2f, hash);

		familyLevelLabel.alpha = 0f;
		TweenAlpha.Begin(familyLevelLabel.gameObject, 0.1f, 1f);
		familyExpLabel.alpha = 0f;
		TweenAlpha.Begin(familyExpLabel.gameObject, 0.1f, 1f);

		if (isLevelUp == true)
		{
			buffPanel.UpdateFamilyLevel(LocalUserData.it.family.family_level);
		}
	}

	/// <summary> 온라인 멤버 </summary>
	private void _UpdateOnlineMember()
	{
		// Shown as online count over total members.
		onlineMemberCount.text = string.Format("{0}/{1}", ChatServerClient.it.OnlineMemberCount.ToString(), LocalUserData.it.family.family_member_count.ToString());
	}

	/// <summary> 패밀리 기부 내역 팝업 오픈 </summary>
	public void OpenFamilyDonationPopup()
	{
		PopupManager.Open<FamilyDonationPopup>();
	}

	/// <summary> 기부 요청 정보 팝업 오픈 </summary>
	public void OpenDonationPopup()
	{
		PopupManager.Open<GunSelectPopup>(new GunSelectPopupData(GUN_SELECT_POPUP_TYPE.DONATE) { callBackConfirm = SendRequestDonation });
	}

	public void SendRequestDonation(List<GunSelectInfo> list)
	{
		// Only the first selected gun is sent; a null or empty list sends nothing.
		if (list != null && 0 < list.Count)
		{
			requestNewIcon.SetActive(false);
			var packet = new WAS_DONATION_REQUEST();
			packet.reqData.gun_master_id = list[0].gun_master_id;
			packet.resReadWasCustomDataFn += (_reader, _str) =>
			{
				switch (_str)
				{
					case "family_chat":
						{
							var fc = JsonMapper.ToObject<MasterData.WASObject_FamilyChat>(_reader);
							// Tells the chat server that the server-side update for this chat
							// entry is complete, then refreshes the button using the stored
							// request time.
							ChatServerClient.it.SendWASUpdateDone(fc.family_chat_idx);
							_UpdateReqestDonationButton(LocalUserData.it.family_donation_request_datetime);
						}
						break;
				}
				return WasDataResult.Success;
			};
			packet.Send(true);
		}
	}

	/// <summary> 우호전 팝업 오픈 </summary>
	public void OpenFriendlyBattlePopup()
	{
		if (_isWaitForFriendlyBattle == false)
		{
			PopupManager.Open<RequestFriendlyBattlePopup>(new RequestFriendlyBattlePopupData(FRIENDLY_BATTLE_TYPE.FAMILY));
		}
	}

	/// <summary> 채팅 입력 팝업 오픈 </summary>
	public void OpenChatInputPopup()
	{
		//채팅 입력 팝업 생성전 현재 채팅 메시지의 위치를 게시판의 가장 아래로 내린다.
		controller.ScrollDown();

		PopupManager.Open<ChatInputPopup>(new ChatInputPopupData() { summitCallback = _SendChatMessage });
	}

	/// <summary> 채팅 메시지 전송 요청 </summary>
	private void _SendChatMessage(string message)
	{
		ChatManager.it.SendChatMessage(message);
	}

	/// <summary> 기부 요청 정보 표시 </summary>
	private void _UpdateReqestDonationButton(System.DateTime nextRequestDonationTime)
	{
		System.TimeSpan timeSpan = Util.GetTimeDiffFromServer(nextRequestDonationTime);
		if (timeSpan.TotalSeconds > 0)
		{
			// 요청중
			requestNewIcon.SetActive(false);
			requestLabel.text = Localization.Get("Label_REQUESTING");
			requestButton.onClick.Clear();
			// While a request is pending, the button opens the received-donation list instead of
			// the gun selection.
			requestButton.onClick.Add(new EventDelegate(()=>
			{
				_SendRequestRecvDonationList(true);
			}));
			// 내부적으로 active 해제해서 쿨타임 종료 시 다시 active 해주어야함
			requestCoolTimer.gameObject.SetActive(true);
			requestCoolTimer.SetTime(nextRequestDonationTime);
			requestCoolTimer.StartTime();
			// When the cooldown ends, the button switches back to the request state.
			requestCoolTimer.OnTimeEnd = AvailableRequestDonation;
		}
		else
		{
			// 요청 가능
			AvailableRequestDonation();
		}
	}

	/// <summary> 기부 요청 가능 처리 </summary>
	public void AvailableRequestDonation()
	{
		// Clearing the handlers first means that only one click action is ever registered.
		requestNewIcon.SetActive(true);
		requestLabel.text = Localization.Get("Family_Request");
		requestButton.onClick.Clear();
		requestButton.onClick.Add(new EventDelegate(()=>
		{
			OpenDonationPopup();
		}));
		requestButton.SetState(UIButtonColor.State.Normal, true);
		requestCoolTimer.gameObject.SetActive(false);
	}

	/// <summary>
	/// 채팅 서버 리커넥트
	/// </summary>
	public void OnReconnectChatServer()
	{
		MafiaDebug.Debug.Log("[Donation]", "OnReconnectChatServer");
		// The list is cleared before it is reloaded, so messages from before the reconnect are not
		// shown twice.
		ChatManager.it.EraseMessageList();
		ChatManager.it.RefreshMessageList();
	}

	/// <summary> 기부 상황 갱신 요청 </summary>
	private void _SendRequestRecvDonationList(bool force = false)
	{
		int newCount = 0;
		MasterData.WASObject_FamilyChat request = null;
		DonationListPopupData popupData = new DonationListPopupData();

		var packet = new WAS_GET_DONATION_RECV_INFO();
		packet.resReadWasCustomDataFn += (_reader, _str) =>
		{
			switch (_str)
			{
				case "family_chat":
				{
					request = JsonMapper.ToObject<MasterData.WASObject_FamilyChat>(_reader);
					if (request != null)
					{
						popupData.gunMasterID = request.family_chat_gun_master_id;
						popupData.recvCount = request.family_chat_gun_recv_cnt;
						popupData.maxCount = request.family_chat_gun_request_cnt;

						popupData.endTime = LocalUserData.it.family_donation_request_datetime;
					}
				}
				break;
				case "donation_recv_list":
				{
					var tempList = JsonMapper.ToObject<MasterData.WasObject_DonationRecvInfo[]>(_reader);
					for (int i = 0, cnt = tempList.Length; i < cnt; ++i)
					{
						popupData.Add(tempList[i].user_nickname, tempList[i].count, tempList[i].isNew);
						if (tempList[i].isNew)
						{
							newCount++;
						}
					}

					// The popup depends on "family_chat" having been read before
					// "donation_recv_list" in the same response. If there is no active request,
					// nothing opens.
					if (request != null && force)
					{
						CEO.Instance.ShowLoadingIndicator(true);
						PopupManager.Open<DonationListPopup>(popupData, (x)=>
						{
							CEO.Instance.ShowLoadingIndicator(false);
						});
					}
				}
				break;
			}
			return WasDataResult.Success;
		};
		packet.Send(false);
	}

	private void _SendRequestFamilyNotice()
	{
		// Cleared first, so a response with no "family_notice" entry leaves no stale notice.
		_familyNotices = null;
		var packet = new WAS_GET_FAMILY_NOTICE();
		packet.resReadWasCustomDataFn += (_reader, _str) =>
		{
			if (_str.Equals("family_notice"))
			{
				_familyNotices = JsonMapper.ToObject<MasterData.WASObject_FamilyNotice>(_reader);
			}
			return WasDataResult.Success;
		};
		packet.resWasDataSuccessFn += _packet =>
		{
			if (_familyNotices != null)
			{
				noticeTitleLabel.text = _familyNotices.family_notice_subject;
				var svrNoticeTime = System.DateTime.Parse(_familyNotices.family_notice_datetime, System.Globalization.CultureInfo.InvariantCulture);
				var clientNoticeTime = MafiaPlayerPrefs.GetString("updatedNoticeTime");

				noticeAlarm.gameObject.SetActive(false);
				// When no time is stored, as on the first run or after prefs are reset, the alarm
				// always shows.
				if (string.IsNullOrEmpty(clientNoticeTime))
				{
					// Client time이 없을때에만 처리 -> 최초 실행일시 또는 PlayerPrefs가 리셋됬을 때
					noticeAlarm.gameObject.SetActive(true);
					noticeAlarm.alpha = 0.0f;
					TweenAlpha.Begin(noticeAlarm.gameObject, 0.5f, 1f);
				}
				else
				{
					var cTime = System.DateTime.Parse(clientNoticeTime, System.Globalization.CultureInfo.InvariantCulture);
					if (svrNoticeTime > cTime)
					{
						noticeAlarm.gameObject.SetActive(true);
						noticeAlarm.alpha = 0.0f;
						TweenAlpha.Begin(noticeAlarm.gameObject, 0.5f, 1f);

					}
				}
				// The server time is stored even when it is older, so the alarm fires only once
				// for each newer notice.
				MafiaPlayerPrefs.SetString("updatedNoticeTime", _familyNotices.family_notice_datetime);
			}
		};
		packet.Send(false);
	}

	private bool _IsFamilyManager(ulong index)
	{
		var member = LocalUserData.it.GetMyFamilyMemberInfo(index);

		// Grade ranks are compared by their integer order. A member not found returns false.
		if (member != null && (int)(FamilyGrade.CoLeader) <= (int)member.Grade)
		{
			return true;
		}

		return false;
	}

	/// <summary> 패밀리 세팅 팝업 오픈 </summary>
	public void OpenSettingPopup()
	{
		PopupManager.Open<FamilyInfoPopup>(new FamilyInfoPopupData() { info = LocalUserData.it.family });
	}

	/// <summary> 공지사항 팝업 오픈 </summary>
	public void OpenNoticeBoard()
	{
		PopupManager.Open<FamilyNoticePopup>(_familyNotices);
		noticeAlarm.gameObject.SetActive(false);
	}

	/// <summary> 패밀리 버프 툴팁 오픈 </summary>
	public void OpenFamilyBuffTooltip()
	{
		PopupManager.Open<TooltipPopup>(new TooltipPopupData(Localization.Get("Label_FamilyBuff_Tooltip"), buffTooltipButton, NGUIText.Alignment.Center));
	}

	/// <summary> 패밀리 버프 툴팁 닫기 </summary>
	public void CloseFamilyBuffTooltip()
	{
		PopupManager.Close<TooltipPopup>();
	}
}
