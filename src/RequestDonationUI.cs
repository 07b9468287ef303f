/*
 * Shows one gun donation request in the family chat and sends the player's donation for it.
 * UpdateMessage stores the RequestDonation, fills the labels, gauge and gun icon, and enables the
 * donate button only when the request can take a donation. Holding the button calls Donate again
 * and again. Each Donate sends a WAS_DONATE request, and on success reward effects fly from the
 * button. A coroutine works out the request's end time from its sent time plus a global cooldown.
 * At that time it hides the message, and Donate does the same if it finds the request has already
 * expired.
 */
using UnityEngine;
using System.Collections;
using MAFIA.Chat;
using MAFIA.Family;
using MasterData;

public class RequestDonationUI : BaseChatUI
{
	public GameObject					familyPointRewardPrefab;
	public GameObject					familyExpRewardPrefab;
	public GameObject					userExpRewardPrefab;

	public UILabel						nickName;
	public UILabel						familyGrade;
	public UILabel						gunName;

	public UITexture					textureGunImage;
	public UISprite						gunBackground;
	public UISprite						spriteCompanyIcon;

	public UILabel						totalCount;
	public UILabel						levelUpCount;

	public UISlider						gauge;
	public UILabel						donatedCount;
	public UILabel						dotatedFromMe;
	public UIButton						donationButton;

	public GameObject					donationCapacity;

	public GameObject					dailyLimitCheck;

    /// <summary>
    /// The request now on screen. Donate, the expiry coroutine and _GetLeftTime all read it.
    /// OnDisable clears it.
    /// </summary>
    private RequestDonation				_curData;
	/// <summary>
	/// The nearest parent panel, found in UpdateMessage. The Fly* reward methods parent their
	/// effects to it, so they need UpdateMessage to have run first.
	/// </summary>
	private UIPanel						_panel;
	private Coroutine					_expireRoutine;


	public void OnDisable()
	{
		_curData = null;


		// This also ends the expiry coroutine, so a hidden view never hides its message later.
		StopAllCoroutines();
	}

	public void OnEnable()
	{
		// OnDisable clears _curData. After a disable and enable, this branch is skipped until
		// UpdateMessage supplies new data.
		if (_curData != null)
			_UpdateData(_curData);
	}

	public override void UpdateMessage(MessageData message)
    {
        if ((message is RequestDonation))
        {
			// The panel is looked up again on every update because pooled views can be moved
			// between panels.
			_panel			= NGUITools.FindInParents<UIPanel>(gameObject);

            _curData = (RequestDonation)message;

			if (message.IsMyMessage)
				nickName.text = Localization.Get("Label_Family_You");
			else
				nickName.text = _curData.userName;

			MasterData.WASObject_FamilyMember requestUser = Singleton<LocalUserData>.Instance.GetMyFamilyMemberInfo(message.userIndex);
			
			if (requestUser != null)
				familyGrade.text = requestUser.LocalGrade;
			else	
				familyGrade.text = string.Empty;

			MasterGunInfo gunData = MasterTable.Instance.GetMasterGunInfo(_curData.gunMasterIndex);
			gunName.text	= gunData.GetLocalName();

			MasterData.MasterGunCompany company = MasterTable.Instance.GetMasterGunCompany(gunData.Company_TGunCompany_ID);

			if ((null != company) && (null != spriteCompanyIcon) )
				spriteCompanyIcon.spriteName = company.IconNameSmall_RSprite;

			// This is the local player's own copy of the requested gun, not the requester's. The
			// labels show how many the player owns against that gun's max count.
			MasterData.WAS_GunInfo gunInfo = Singleton<LocalUserData>.Instance.GetGunInfo(_curData.gunMasterIndex);

			if (gunInfo != null)
			{
				totalCount.text			= gunInfo.gun_count.ToString();
				levelUpCount.text		= "/" + gunInfo.gun_max_count.ToString();
			}
			else
			{
				// With no owned copy, the labels fall back to the fixed text "0" and "/2".
				totalCount.text			= "0";
				levelUpCount.text		= "/2";
			}

			// The gauge shows the fraction already given. For example, 3 received of 5 gives 0.6,
			// and the label below reads "3/5".
			gauge.value				= ((float)_curData.recvDonationCount / (float)_curData.totalDonationCount);

			donatedCount.text		= string.Format("{0}/{1}", _curData.recvDonationCount, _curData.totalDonationCount);

			// 현재 접속한 아이디로 기부한 총 개수
			if (0 < _curData.donatedCountFromMe)
			{
				dotatedFromMe.gameObject.SetActive(true);
				dotatedFromMe.text	= string.Format(Localization.Get("Label_Donated"), _curData.donatedCountFromMe.ToString());
			}
			else
				dotatedFromMe.gameObject.SetActive(false);

			// The view is reset to hidden on every update so a reused view doesn't keep an old
			// daily-limit mark. Only the DailyDonationLimit case below turns it on again.
			dailyLimitCheck.SetActive(false);
			
			DonationAvailableType availableDonation = _curData.IsDonationable();

			textureGunImage.mainTexture	= Singleton<ResourceManager>.Instance.LoadAsset<Texture>(gunData.Icon_AssetBundleName, gunData.Icon, LoadedAssetType.GunIcon);

			// When a donation is possible, the icon is shown in full colour and the button is
			// enabled. Any other result greys the icon, sets it to 0.7 alpha and disables the
			// button.
			if (availableDonation == DonationAvailableType.Donationable)
			{
				textureGunImage.SetGrayScale(false);
				gunBackground.color		= Color.white;
				textureGunImage.alpha	= 1;
				donationButton.isEnabled = true;
			}
			else
			{
				textureGunImage.SetGrayScale(true);
				gunBackground.color		= donationButton.disabledColor;
				textureGunImage.alpha	= 0.7f;
				donationButton.isEnabled = false;

				switch(availableDonation)
				{
					case DonationAvailableType.DailyDonationLimit:			dailyLimitCheck.SetActive(true);						break;
				}
			}

			// Starts the expiry timer. Each update replaces the previous one; OnDisable stops them all.
			if (_expireRoutine != null)
				StopCoroutine(_expireRoutine);
			_expireRoutine = StartCoroutine(_CheckExpiredTime());
		}
        else
            MafiaDebug.Debug.LogError("Can't set message data");
    }

	/// <summary>
	/// Explains why a disabled donate button can't be used, with one warning per reason. Results
	/// not listed here, such as Donationable, show nothing.
	/// </summary>
	public void OnDonateDisable()
    {
		if (_curData != null)
    	{
    		switch(_curData.IsDonationable())
    		{
    			case DonationAvailableType.LeastOwned:
    				SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Simple_Info_Msg_LeastOwned"), SimpleInfoPopupData.SimpleInfoType.Warning);
    				break;
    			case DonationAvailableType.AlreadyFullDonated:
    				SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Simple_Info_Msg_AlreadyFullDonated"), SimpleInfoPopupData.SimpleInfoType.Warning);
    				break;
    			case DonationAvailableType.DailyDonationLimit:
					// The rarity shown in the message comes from the player's own copy of the
					// requested gun.
					MasterData.WAS_GunInfo gunInfo = Singleton<LocalUserData>.Instance.GetGunInfo(_curData.gunMasterIndex);
					string gunRarityLoc = Localization.Get(string.Format("Label_Gun_Rarity_{0}", gunInfo.MasterGun.Rarity_TGunRarity_ID)); // 희귀도 표시
    				SimpleInfoPopup.ShowSimpleInfo(string.Format(Localization.Get("Label_Simple_Info_Msg_ReachDailyLimit"), gunRarityLoc), SimpleInfoPopupData.SimpleInfoType.Warning);
    				break;
    			case DonationAvailableType.LackOfGunCount:
    				SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Simple_Info_Msg_LackOfGun"), SimpleInfoPopupData.SimpleInfoType.Warning);
    				break;
    			case DonationAvailableType.MyRequest:
    				SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Simple_Info_Msg_MyRequest"), SimpleInfoPopupData.SimpleInfoType.Warning);
    				break;
    		}
    	}
    }

	/// <summary>
	/// Runs on each repeat while the button is held. Because the button is disabled below, repeats
	/// stop while a request is waiting for its reply.
	/// </summary>
	public void Donate()
	{
		if (_curData == null || !donationButton.isEnabled)
			return;

		System.TimeSpan leftTime = _GetLeftTime();

		// 요청 기한이 지난 경우엔 요청을 날리지 않는다.
		if (leftTime.TotalSeconds <= 0)
		{
			Singleton<MAFIA.Chat.ChatManager>.Instance.InvisibleRequestDonationMessage(_curData.chatIndex);
			return;
		}

		// Currency display updates stay paused until the reward animation plays, or until a
		// network or server error resumes them.
		RadioStation.SetStopCurrencyUpdate(true);
		// Disabling the button here blocks the next repeated call from sending a second donation
		// before the server answers.
		donationButton.isEnabled = false;

		// These are filled while the reply is read and used later by the success handler. Any key
		// missing from the reply leaves its amount at 0.
		uint userExpAmount = 0;
		uint familyExpAmount = 0;
		uint familyPointAmount = 0;
		MasterData.WASObject_FamilyChat forceUpdateMessage = null;

		WAS_DONATE donate = new WAS_DONATE();
		donate.reqData.family_chat_idx = _curData.chatIndex;
		// Picks the reward amounts and the updated chat message out of the reply by key. Unknown
		// keys are skipped, and every key reports Success.
		donate.resReadWasCustomDataFn += (jsonReader, _str) =>
		{
            switch (_str)
			{
				case "reward_family_point":
					familyPointAmount = LitJson.JsonMapper.ToObject<uint>(jsonReader);
					break;

				case "reward_family_exp":
					familyExpAmount = LitJson.JsonMapper.ToObject<uint>(jsonReader);
					break;

				case "reward_exp":
					userExpAmount = LitJson.JsonMapper.ToObject<uint>(jsonReader);
					break;

				case "family_chat":
					forceUpdateMessage = LitJson.JsonMapper.ToObject<MasterData.WASObject_FamilyChat>(jsonReader);
					break;
			}

			return WasDataResult.Success;
		};

		donate.resWasDataSuccessFn += (_packet) =>
		{
			// All three effects start at once with no delay, from the donate button's position.
			FlyDonationFamilyPointReward(familyPointAmount, 0f);
			FlyDonationFamilyExpReward(familyExpAmount, 0f);
			FlyDonationUserExpReward(userExpAmount, 0f);

			if (forceUpdateMessage != null)
			{
				Singleton<MAFIA.Chat.ChatManager>.Instance.ForceUpdateMessage(forceUpdateMessage);

				// Tells the chat server about the updated message: a count of 1 donated by this
				// player's nickname.
				Singleton<ChatServerClient>.Instance.SendDonatedWASUpdateDone(forceUpdateMessage.family_chat_idx,
																		      forceUpdateMessage.account_idx,
																			  forceUpdateMessage.family_chat_gun_master_id,
																			  (uint)1,
																			  Singleton<LocalUserData>.Instance.user_nickname, 1f);
			}
			
			// 마필 장터의 혈맹 정보 갱신
			Singleton<ChatServerClient>.Instance.SendGuildInfoUpdate();
			RadioStation.DoCurrencyAnimation();
		};

		// Uses assignment, not +=, so any earlier error handler is replaced. Currency updates are
		// resumed on this path.
		donate.resWasDataErrorFn		= (_packet) =>
		{
            RadioStation.SetStopCurrencyUpdate(false);
            // The button is enabled again only if the request still accepts donations after the
            // failure.
            donationButton.isEnabled = (_curData != null && _curData.IsDonationable() == DonationAvailableType.Donationable);
            SimpleInfoPopup.ShowSimpleInfo(_packet.errmessage, SimpleInfoPopupData.SimpleInfoType.Warning);
		};

		donate.resNetErrorFn			+= (_packet) =>
		{
            // A network error only resumes currency updates.
            RadioStation.SetStopCurrencyUpdate(false);			
		};

		donate.Send();
	}

	/// <summary>
	/// Takes a pooled reward effect and sends it flying with the given amount. If the pool returns
	/// nothing, it does nothing. The two methods below follow the same steps with different
	/// prefabs.
	/// </summary>
	public void FlyDonationFamilyPointReward(uint amount, float delay)
	{
		mfObjectPoolElement element = Singleton<mfObjectPoolManager>.Instance.Spawn(familyPointRewardPrefab);
		if (element == null)
			return;

		element.transform.parent = _panel.transform;

		// The local transform is reset after parenting to the panel. The world position is set
		// after that, so the reset doesn't overwrite it.
		PluginUtil.InitLocalTransform(element.transform);
		element.transform.position = donationButton.transform.position;

		DonationReward reward = element.gameObject.GetComponent<DonationReward>();
		// The uint amount is cast to int for the effect.
		reward.FlyAway((int)amount, delay);
	}

	public void FlyDonationFamilyExpReward(uint amount, float delay)
	{
		mfObjectPoolElement element = Singleton<mfObjectPoolManager>.Instance.Spawn(familyExpRewardPrefab);
		if (element == null)
			return;

		element.transform.parent = _panel.transform;

		PluginUtil.InitLocalTransform(element.transform);
		element.transform.position = donationButton.transform.position;

		DonationReward reward = element.gameObject.GetComponent<DonationReward>();
		reward.FlyAway((int)amount, delay);
	}

	public void FlyDonationUserExpReward(uint amount, float delay)
	{
		mfObjectPoolElement element = Singleton<mfObjectPoolManager>.Instance.Spawn(userExpRewardPrefab);
		if (element == null)
			return;

		element.transform.parent = _panel.transform;

		PluginUtil.InitLocalTransform(element.transform);
		element.transform.position = donationButton.transform.position;

		DonationReward reward = element.gameObject.GetComponent<DonationReward>();
		reward.FlyAway((int)amount, delay);
	}

	public void ShowDonationCapacity()
	{
		// The popup is anchored at the world position of the donationCapacity object.
		owner.ShowDonationCapacity(donationCapacity.transform.position);
	}

	public void HideDonationCapacity()
	{
		owner.HideDonationCapacity();
	}

	public void OnPressDonateButton()
	{
		// Calls Donate by its name string, first after 0.5 s and then every 0.5 s, until the
		// button is released. Renaming Donate breaks this call without any compile error.
		InvokeRepeating("Donate", 0.5f, 0.5f);
	}

	public void OnReleaseDonateButton()
	{
		CancelInvoke("Donate");
	}

    public void ShowGunInfo()
    {
        if (_curData != null)
            PopupManager.Open<GunInfoPopup>(new GunInfoPopupData(_curData.gunMasterIndex));
    }

	/// <summary>
	/// Waits until the request expires, then hides its chat message.
	/// </summary>
	private IEnumerator _CheckExpiredTime()
	{
		if (_curData != null)
		{
			System.TimeSpan remainTIme = _GetLeftTime();

			// 요청 기한이 지난 경우.
			if (remainTIme.TotalSeconds > 0)
				yield return new WaitForSecondsRealtime((float)remainTIme.TotalSeconds);

			// The extra frame means even an already-expired request is hidden one frame later, not
			// during the update that started this routine.
			yield return null;

			Singleton<MAFIA.Chat.ChatManager>.Instance.InvisibleRequestDonationMessage(_curData.chatIndex);
		}

		yield break;
	}

	/// <summary>
	/// Gives the time left before the request expires: its sent time plus
	/// family_gun_request_cooltime seconds, minus the server time. A negative result means it has
	/// expired. Needs _curData to be set.
	/// </summary>
	private System.TimeSpan _GetLeftTime()
	{
		System.DateTime endTime		= _curData.sentTime.AddSeconds(Singleton<GlobalValue>.Instance.family_gun_request_cooltime);

		return endTime - Util.GetServerTime();
	}
}
