/*
 * Shows a player profile popup, either the local user's or another player's. OnOpenEnter or
 * OnUpdateData passes an account index to _RequestForUserInfo, whose custom-data callback fills
 * the private fields from named JSON sections; on success _UpdateUI writes them into labels, the
 * family panel, the gun slots and the league stand. Fog is saved and turned off on open and
 * restored in OnCloseEnter. While the popup is enabled, family-member, online-member and
 * leave-family events redraw it or request the profile again. Kick, promote and demote first ask
 * for confirmation, then send a server request and notify the chat server.
 */
using System;
using System.Globalization;
using LitJson;
using MAFIA;
using MAFIA.Chat;
using MAFIA.Family;
using Singleton;
using UnityEngine;

public class UserProfilePopup : PopupBase
{
	public GameObject targetUserData;

	public GameObject userInfo;

	public UITexture textureRenderTarget;

	public LeagueUserInfoStand prefabLeagueStand;

	public Transform pivotLeagueStand;

	public GameObject objectMyInfo;

	public FamilyMarkButton familyMark;

	public UILabel familyMemberGrade;

	public ObjectSelector onlineSelector;

	public EquippedGuns equipedGuns;

	public UIButton familyInviteButton;

	public UIButton familyKickButton;

	public UILabel familyPromoteLabel;

	public UIButton familyPromoteButton;

	public UIButton familyDemoteButton;

	public UIGrid buttonGrid;

	public UILabel labelHightFame;

	public UILabel labelWinCount;

	public UILabel labelWinCountNormal;

	public UILabel labelChallengeWinCount;

	public UILabel labelGodfatherChallengeWinCount;

	public UILabel labelName;

	public UILabel labelFame;

	public UILabel labelDonateCount;

	public LeagueInsigniaCreator spriteLeagueIcon;

	public UILabel labelLevel;

	public UILabel labelExp;

	public UIProgressBar progressExp;

	public GameObject ChangeNameUI;

	/// <summary>
	/// UserData component that receives the "target_user" section; OnOpenEnter adds it to
	/// targetUserData the first time the popup opens.
	/// </summary>
	private UserData _targetUserData;

	private MasterData.WAS_GunInfo _gunInfo1;

	private MasterData.WAS_GunInfo _gunInfo2;

	/// <summary>
	/// Filled from the "target_driver_gun" section and passed as the third gun slot.
	/// </summary>
	private MasterData.WAS_GunInfo _gunInfo3;

	/// <summary>
	/// These three arrays are read only by UpdateGunIcon, which scores another player's guns.
	/// </summary>
	private MasterData.WAS_GunAddOn[] gun_addon;

	private MasterData.GunCompanyFriendshipInfo[] gun_company_friendship;

	private MasterData.WASObject_Talent[] talent;

	private MasterData.WASObject_CharacterInfo _charInfo;

	private MasterData.WAS_CarInfo _carInfo;

	private MasterData.WASObjectLeague _leagueInfo;

	private uint _donationCount;

	/// <summary>
	/// Time elapsed between the last login and the current server time, computed when the response
	/// is parsed.
	/// </summary>
	private TimeSpan _lastLoginTime;

	private MasterData.WASObject_Family _familyInfo;

	private MasterData.WASObject_FamilyMember[] _familyMemberInfo;

	private bool _isMyInfo;

	private LeagueUserInfoStand _leagueStand;

	/// <summary>
	/// The target's entry in the local user's family, or null when the target is not in that
	/// family; the kick, promote and demote actions do nothing while it is null.
	/// </summary>
	private MasterData.WASObject_FamilyMember _curMemberInfo;

	/// <summary>
	/// Account index of the profile being shown; OnUpdateData compares against it to skip
	/// requesting the same profile again.
	/// </summary>
	private ulong _curUserIndex;

	private bool _lastFog;

	/// <summary>
	/// The same handler serves both family-member and online-member updates, so a change in online
	/// status also redraws the family panel. OnDisable removes each subscription made here.
	/// </summary>
	private void OnEnable()
	{
		RadioStation.OnUpdateMyFamilyMember += _UpdateMyFamilyMember;
		Singleton<ChatServerClient>.Instance.onUpdateOnlineMember += _UpdateMyFamilyMember;
		Singleton<ChatManager>.Instance.onLeaveFromFamily += _OnLeaveFromFamily;
	}

	private void OnDisable()
	{
		RadioStation.OnUpdateMyFamilyMember -= _UpdateMyFamilyMember;
		Singleton<ChatServerClient>.Instance.onUpdateOnlineMember -= _UpdateMyFamilyMember;
		Singleton<ChatManager>.Instance.onLeaveFromFamily -= _OnLeaveFromFamily;
	}

	public override void OnUpdateData(object data)
	{
		// The data passed to this popup must be a boxed ulong account index, or the cast throws.
		ulong userIndex = (ulong)data;
		_isMyInfo = userIndex == Singleton<LocalUserData>.Instance.account_idx;
		// A new request is sent only when the index changes; the name-change UI is toggled either
		// way.
		if (_curUserIndex != userIndex)
		{
			_curUserIndex = userIndex;
			_RequestForUserInfo(_curUserIndex);
		}
		ChangeNameUI.SetActive(_isMyInfo);
	}

	public override void OnOpenEnter(object data, Action callback)
	{
		if (null == _targetUserData)
		{
			_targetUserData = targetUserData.AddComponent<UserData>();
		}
		// The fog setting is saved before it is turned off, so OnCloseEnter can restore the value
		// that was in use.
		_lastFog = RenderSettings.fog;
		RenderSettings.fog = false;
		buttonGrid.Reposition();
		_InitStand();
		// The info panel stays hidden until the request succeeds and _UpdateUI has filled it.
		userInfo.SetActive(false);
		_curUserIndex = (ulong)data;
		_isMyInfo = _curUserIndex == Singleton<LocalUserData>.Instance.account_idx;
		ChangeNameUI.SetActive(_isMyInfo);
		_RequestForUserInfo(_curUserIndex);
		base.OnOpenEnter(data, callback);
	}

	public void OnChangeNickName()
	{
		// With free name changes left, a confirmation opens the name input popup, and
		// _ChangeNickName redraws after it closes.
		if (Singleton<LocalUserData>.Instance.account.nickname_change_count > 0)
		{
			InfoPopupData data = new InfoPopupData(DefsEnum.InfoPopupType.YES_NO, Localization.Get("Label_NameChange_Have"), delegate
			{
				PopupManager.Open<UserNameInputPopup>(null, null, _ChangeNickName);
			});
			PopupManager.Open<InfoPopup>(data);
			return;
		}
		// Otherwise the name change must be bought as shop package 6. A missing package shows a
		// not-on-sale notice; a sold-out package shows an OK-only notice; otherwise a yes/no
		// prompt switches to the shop and closes this popup and UserFamilyPopup if it is open.
		MasterData.MasterShopPackageBase masterShopPackage = Singleton<CashShopManager>.Instance.GetMasterShopPackage(6u);
		if (masterShopPackage == null)
		{
			InfoPopupData notOnSaleData = new InfoPopupData(DefsEnum.InfoPopupType.OK, Localization.Get("Label_NameChange_Not_On_Sale"));
			PopupManager.Open<InfoPopup>(notOnSaleData);
			return;
		}
		string message = string.Empty;
		DefsEnum.InfoPopupType popupType = DefsEnum.InfoPopupType.YES_NO;
		Action okCallback = null;
		if (masterShopPackage.IsSoldOut)
		{
			popupType = DefsEnum.InfoPopupType.OK;
			message = Localization.Get("Label_NameChange_AlreadyBuy");
			okCallback = null;
		}
		else
		{
			popupType = DefsEnum.InfoPopupType.YES_NO;
			message = Localization.Get("Label_NameChange_No");
			okCallback = delegate
			{
				Singleton<mfSceneManager>.Instance.ChangeGameZone(GAME_ZONE_TYPE.Shop, null, DefsShop.CASH_SHOP_TYPE.master_shop_package2);
				if (PopupManager.IsOpendPopup("UserFamilyPopup"))
				{
					PopupManager.Close("UserFamilyPopup");
				}
				Close();
			};
		}
		InfoPopupData shopData = new InfoPopupData(popupType, message, okCallback);
		PopupManager.Open<InfoPopup>(shopData);
	}

	private void _ChangeNickName(PopupBase popup)
	{
		// labelName is read from _leagueInfo, so the local league data is read again to pick up
		// the new nickname.
		_leagueInfo = Singleton<LocalUserData>.Instance.league;
		_UpdateUI();
	}

	private void _UpdateMyFamilyMember()
	{
		// Only reacts when the shown player's family is the local user's family.
		if (_familyInfo != null && Singleton<LocalUserData>.Instance.IsMyFamily(_familyInfo.family_idx))
		{
			// The target is no longer in that family, for example after a kick, so the whole
			// profile is requested again instead of redrawing from stale family data.
			if (Singleton<LocalUserData>.Instance.GetMyFamilyMemberInfo(_curUserIndex) == null)
			{
				_isMyInfo = _curUserIndex == Singleton<LocalUserData>.Instance.account_idx;
				_RequestForUserInfo(_curUserIndex);
				return;
			}
			_familyInfo = Singleton<LocalUserData>.Instance.family;
			_familyMemberInfo = Singleton<LocalUserData>.Instance.family_member;
			_UpdateUI();
		}
	}

	public void _OnLeaveFromFamily(MasterData.WASObject_Family info, MasterData.WASObject_FamilyMember[] members)
	{
		// Leaving a family changes only the local user's membership, so family data is cleared
		// only on the user's own profile.
		if (_isMyInfo)
		{
			_familyInfo = null;
			_familyMemberInfo = null;
			_UpdateUI();
		}
	}

	private void _UpdateUI()
	{
		if (_isMyInfo)
		{
			objectMyInfo.SetActive(true);
		}
		else
		{
			objectMyInfo.SetActive(false);
		}
		// "N0" adds group separators and no decimals; in an English culture 12345 shows as
		// "12,345", followed by the league name when the league id is found.
		labelHightFame.text = _targetUserData.user_highest_fame.ToString("N0");
		MasterData.MasterLeagueInfo masterLeagueInfo = MasterTable.Instance.GetMasterLeagueInfo(_targetUserData.user_highest_league_master_id);
		if (masterLeagueInfo != null)
		{
			labelHightFame.text = labelHightFame.text + " (" + masterLeagueInfo.LocalLeagueName + ")";
		}
		labelWinCount.text = _targetUserData.user_win.ToString("N0");
		labelWinCountNormal.text = _targetUserData.normal_win.ToString("N0");
		labelChallengeWinCount.text = _targetUserData.challenge_victory.ToString("N0");
		// Your own godfather win count comes from the local league data; for other players it
		// comes from the fetched league section.
		if (_isMyInfo)
		{
			labelGodfatherChallengeWinCount.text = Singleton<LocalUserData>.Instance.league.godfather_win_count.ToString("N0");
		}
		else if (_leagueInfo != null)
		{
			labelGodfatherChallengeWinCount.text = _leagueInfo.godfather_win_count.ToString("N0");
		}
		labelFame.text = _leagueInfo.user_fame.ToString("N0");
		labelName.text = _leagueInfo.user_nickname;
		spriteLeagueIcon.Set(_leagueInfo.MasterLeague.Icon, _leagueInfo.godfather_win_count);
		// Buttons and member info are reset first so that nothing from a previously shown player
		// carries over when the branches below do not set them.
		_EnableFamilyButtons(false);
		_curMemberInfo = null;
		familyMark.Init(_familyInfo);
		onlineSelector.gameObject.SetActive(false);
		familyInviteButton.gameObject.SetActive(false);
		if (_familyInfo != null)
		{
			if (Singleton<LocalUserData>.Instance.IsMyFamily(_familyInfo.family_idx))
			{
				onlineSelector.gameObject.SetActive(true);
				// The selector's slot 0 holds the last-login label used for offline players, and
				// slot 1 is the online indicator.
				if (!Singleton<ChatServerClient>.Instance.IsOnlineUser(_targetUserData.account_idx))
				{
					UILabel lastLoginLabel = onlineSelector.Select<UILabel>(0);
					lastLoginLabel.text = GetLastLoginTime(_lastLoginTime);
				}
				else
				{
					onlineSelector.Select(1);
				}
				MasterData.WASObject_FamilyMember myFamilyMemberInfo = Singleton<LocalUserData>.Instance.GetMyFamilyMemberInfo(Singleton<LocalUserData>.Instance.account_idx);
				_curMemberInfo = Singleton<LocalUserData>.Instance.GetMyFamilyMemberInfo(_curUserIndex);
				if (_curMemberInfo != null)
				{
					familyMemberGrade.text = _curMemberInfo.LocalGrade;
					// Management buttons appear only on another member's profile and only when the
					// local grade is at least CoLeader. A Leader always gets them; anyone else
					// gets them only when their grade is above the grade the target would be
					// promoted to.
					if (!_isMyInfo && myFamilyMemberInfo.Grade >= FamilyGrade.CoLeader)
					{
						if (myFamilyMemberInfo.Grade == FamilyGrade.Leader)
						{
							_EnableFamilyButtons(true);
						}
						else if (myFamilyMemberInfo.Grade > _curMemberInfo.PromoteGrade)
						{
							_EnableFamilyButtons(true);
						}
					}
				}
				else
				{
					familyMemberGrade.text = string.Empty;
				}
			}
			else
			{
				// For a player in another family, the grade text is looked up by account index in
				// the fetched member list.
				for (int i = 0; i < _familyMemberInfo.Length; i++)
				{
					if (_familyMemberInfo[i].account_idx == _curUserIndex)
					{
						familyMemberGrade.text = _familyMemberInfo[i].LocalGrade;
					}
				}
			}
		}
		else
		{
			familyMemberGrade.text = string.Empty;
		}
		buttonGrid.Reposition();
		labelDonateCount.text = _donationCount.ToString("N0");
		labelLevel.text = DefsString.ToLevelString(_targetUserData.user_level);
		if (_targetUserData.IsMaxLevel)
		{
			labelExp.text = Localization.Get("MaxUpgrade");
			progressExp.value = 1f;
		}
		else
		{
			labelExp.text = Localization.Format("CODE_VALUE_PER_MAXVALUE", _targetUserData.user_exp, _targetUserData.user_max_exp);
			// Progress is the exp ratio; for example, 30 of 120 gives 0.25.
			progressExp.value = (float)_targetUserData.user_exp / (float)_targetUserData.user_max_exp;
		}
		if (_isMyInfo)
		{
			equipedGuns.UpdateGuns(_gunInfo1, _gunInfo2, _gunInfo3);
		}
		else
		{
			// Other players' guns are shown with a score from UpdateGunIcon that uses their
			// fetched add-ons, friendship, talents and family.
			equipedGuns.UpdateGuns(_gunInfo1, _gunInfo2, _gunInfo3, delegate(MasterData.WAS_GunInfo gunInfo)
			{
				return UpdateGunIcon(gunInfo, gun_addon, gun_company_friendship, talent, _familyInfo);
			});
		}
		// The stand shows the fetched character, car and first gun.
		_leagueStand.SetInfo(_charInfo, _carInfo, _gunInfo1);
	}

	/// <summary>
	/// Builds a gun's score text from the fetched data. Each of the three add-on levels is found by
	/// master id, and a missing add-on counts as 0. The friendship level is matched by gun company
	/// id. Attack-type talent points on the target's active talent page are summed, so points 3 and
	/// 5 give 8. The family level counts as 0 without a family. The score from GetGunScore is
	/// formatted with no decimals.
	/// </summary>
	public string UpdateGunIcon(MasterData.WAS_GunInfo gunInfo, MasterData.WAS_GunAddOn[] addon, MasterData.GunCompanyFriendshipInfo[] company, MasterData.WASObject_Talent[] talent, MasterData.WASObject_Family family)
	{
		MasterData.WAS_GunAddOn addOn1 = Array.Find(addon, (MasterData.WAS_GunAddOn x) => x.gun_addon_master_id == gunInfo.gun_addon_master_id1);
		MasterData.WAS_GunAddOn addOn2 = Array.Find(addon, (MasterData.WAS_GunAddOn x) => x.gun_addon_master_id == gunInfo.gun_addon_master_id2);
		MasterData.WAS_GunAddOn addOn3 = Array.Find(addon, (MasterData.WAS_GunAddOn x) => x.gun_addon_master_id == gunInfo.gun_addon_master_id3);
		MasterData.GunCompanyFriendshipInfo friendshipInfo = Array.Find(company, (MasterData.GunCompanyFriendshipInfo x) => x.gun_company_master_id == gunInfo.gun_company_master_id);
		uint attackTalentPoint = 0u;
		for (int i = 0; i < talent.Length; i++)
		{
			if (talent[i].talent_page == _targetUserData.user_talent_page && talent[i].CheckTalentType(MasterData.WASObject_Talent.TalentType.AttackType))
			{
				attackTalentPoint += talent[i].talent_point;
			}
		}
		return MasterData.WAS_GunInfo.GetGunScore(gunInfo.gun_master_id, gunInfo.gun_level, addOn1?.gun_addon_level ?? 0, addOn2?.gun_addon_level ?? 0, addOn3?.gun_addon_level ?? 0, friendshipInfo.gun_company_friendship_level, attackTalentPoint, family?.family_level ?? 0).ToString("F0");
	}

	/// <summary>
	/// Shows or hides all three buttons; when they are shown, the promote label and the enabled
	/// state follow the target's grade. A Member cannot be demoted. A CoLeader's promote button is
	/// labelled as delegation, matching the delegation prompt in SendPromote.
	/// </summary>
	private void _EnableFamilyButtons(bool enable)
	{
		familyKickButton.gameObject.SetActive(enable);
		familyPromoteButton.gameObject.SetActive(enable);
		familyDemoteButton.gameObject.SetActive(enable);
		if (!enable || _curMemberInfo == null)
		{
			return;
		}
		switch (_curMemberInfo.Grade)
		{
		case FamilyGrade.Member:
			familyPromoteLabel.text = Localization.Get("Label_Promote");
			familyPromoteButton.isEnabled = true;
			familyDemoteButton.isEnabled = false;
			break;
		case FamilyGrade.CoLeader:
			familyPromoteLabel.text = Localization.Get("Label_Delegate");
			familyPromoteButton.isEnabled = true;
			familyDemoteButton.isEnabled = true;
			break;
		default:
			familyPromoteLabel.text = Localization.Get("Label_Promote");
			familyPromoteButton.isEnabled = true;
			familyDemoteButton.isEnabled = true;
			break;
		}
	}

	private void _InitStand()
	{
		// Each open replaces the stand: the old one is restored and destroyed before a fresh
		// instance is created under the pivot and drawn into the render texture.
		if (_leagueStand != null)
		{
			_leagueStand.Restore();
			UnityEngine.Object.Destroy(_leagueStand.gameObject);
		}
		_leagueStand = PluginUtil.Instantiate(prefabLeagueStand, pivotLeagueStand);
		_leagueStand.SetTargetTexture(textureRenderTarget);
	}

	public override void OnCloseEnter()
	{
		RenderSettings.fog = _lastFog;
	}

	/// <summary>
	/// Picks the largest whole unit that applies. Over 7 days gives a fixed label; exactly 7 days
	/// still takes the day branch because that check is strict. For example, 3 h 20 min takes the
	/// hour branch, and anything under a minute shows an "almost 1 min" text. Each result except
	/// the over-7-days label is wrapped in the "ago" format.
	/// </summary>
	private string GetLastLoginTime(TimeSpan ts)
	{
		if (7.0 < ts.TotalDays)
		{
			return Localization.Get("CODE_7dayOver");
		}
		string text = string.Empty;
		if (1.0 <= ts.TotalDays)
		{
			text = BeaconTool.DurationIndicator.SecondsToString(ts, BeaconTool.DurationIndicator.TimeType.Day);
		}
		else if (1.0 <= ts.TotalHours)
		{
			text = BeaconTool.DurationIndicator.SecondsToString(ts, BeaconTool.DurationIndicator.TimeType.Hour);
		}
		else if (1.0 <= ts.TotalMinutes)
		{
			text = BeaconTool.DurationIndicator.SecondsToString(ts, BeaconTool.DurationIndicator.TimeType.Min);
		}
		else
		{
			text = Localization.Get("CODE_Almost") + string.Format(" {0}{1}", 1, Localization.Get("CODE_MIN"));
		}
		return Localization.Format("CODE_Ago", text);
	}

	public void SendKick()
	{
		if (_curMemberInfo == null)
		{
			return;
		}
		InfoPopupData data = new InfoPopupData(DefsEnum.InfoPopupType.YES_NO, Localization.Format("CODE_Family_Kick", _curMemberInfo.user_nickname), delegate
		{
			WAS_KICK_FAMILY_MEMBER request = new WAS_KICK_FAMILY_MEMBER();
			// The target account is taken from the fetched league section.
			request.reqData.family_account_idx = _leagueInfo.account_idx;
			request.resReadWasCustomDataFn += delegate(JsonReader _reader, string _str)
			{
				switch (_str)
				{
				// When the response has a "family_chat" entry, that chat index is acknowledged and
				// the chat server is told to kick the user.
				case "family_chat":
				{
					MasterData.WASObject_FamilyChat familyChat = JsonMapper.ToObject<MasterData.WASObject_FamilyChat>(_reader);
					Singleton<ChatServerClient>.Instance.SendWASUpdateDone(familyChat.family_chat_idx);
					Singleton<ChatServerClient>.Instance.SendKickUser(_leagueInfo.account_idx);
					break;
				}
				}
				return WasDataResult.Success;
			};
			request.resWasDataSuccessFn += delegate
			{
				Singleton<ChatServerClient>.Instance.SendGuildInfoUpdate();
				SimpleInfoPopup.ShowSimpleInfo(Localization.Format("Family_Kick", _curMemberInfo.user_nickname), SimpleInfoPopupData.SimpleInfoType.Info);
				_WaitRequestManagerMemberSuccess();
			};
			request.Send();
		});
		PopupManager.Open<InfoPopup>(data);
	}

	public void SendDemote()
	{
		if (_curMemberInfo == null)
		{
			return;
		}
		// The prompt names the grade the member would drop to, found through the
		// "Label_Family_{grade}" key.
		InfoPopupData data = new InfoPopupData(DefsEnum.InfoPopupType.YES_NO, Localization.Format("CODE_Family_Demote", _curMemberInfo.user_nickname, Localization.Get(string.Format("Label_Family_{0}", _curMemberInfo.DemoteGrade))), delegate
		{
			// The button stays disabled until a later redraw turns it back on through
			// _EnableFamilyButtons.
			familyDemoteButton.isEnabled = false;
			WAS_DEMOTE_FAMILY_MEMBER request = new WAS_DEMOTE_FAMILY_MEMBER();
			request.reqData.family_account_idx = _leagueInfo.account_idx;
			request.resReadWasCustomDataFn += (JsonReader _reader, string _str) => _WaitRequestManageMemberCustom(_reader, request.API_ID, _str);
			request.resWasDataSuccessFn += delegate
			{
				SimpleInfoPopup.ShowSimpleInfo(Localization.Format("Family_Demote", _curMemberInfo.user_nickname), SimpleInfoPopupData.SimpleInfoType.Info);
				_WaitRequestManagerMemberSuccess();
				// Redraws from the local family data, or requests the profile again if the member
				// is gone.
				_UpdateMyFamilyMember();
			};
			request.Send();
		});
		PopupManager.Open<InfoPopup>(data);
	}

	public void SendPromote()
	{
		if (_curMemberInfo == null)
		{
			return;
		}
		// A CoLeader is offered the delegation prompt and other grades the promote prompt; both
		// send the same promote request.
		if (_curMemberInfo.Grade == FamilyGrade.CoLeader)
		{
			InfoPopupData data = new InfoPopupData(DefsEnum.InfoPopupType.YES_NO, Localization.Format("Family_Delegate_UI_Guide_Text", _curMemberInfo.user_nickname, Localization.Get(string.Format("Label_Family_{0}", _curMemberInfo.PromoteGrade))), delegate
			{
				familyPromoteButton.isEnabled = false;
				WAS_PRMOTE_FAMILY_MEMBER request = new WAS_PRMOTE_FAMILY_MEMBER();
				request.reqData.family_account_idx = _leagueInfo.account_idx;
				request.resReadWasCustomDataFn += (JsonReader _reader, string _str) => _WaitRequestManageMemberCustom(_reader, request.API_ID, _str);
				request.resWasDataSuccessFn += delegate
				{
					SimpleInfoPopup.ShowSimpleInfo(Localization.Format("Family_Promote", _curMemberInfo.user_nickname), SimpleInfoPopupData.SimpleInfoType.Info);
					_WaitRequestManagerMemberSuccess();
					_UpdateMyFamilyMember();
				};
				request.Send();
			});
			PopupManager.Open<InfoPopup>(data);
		}
		else
		{
			InfoPopupData promoteData = new InfoPopupData(DefsEnum.InfoPopupType.YES_NO, Localization.Format("CODE_Family_Promote", _curMemberInfo.user_nickname, Localization.Get(string.Format("Label_Family_{0}", _curMemberInfo.PromoteGrade))), delegate
			{
				familyPromoteButton.isEnabled = false;
				WAS_PRMOTE_FAMILY_MEMBER request = new WAS_PRMOTE_FAMILY_MEMBER();
				request.reqData.family_account_idx = _leagueInfo.account_idx;
				request.resReadWasCustomDataFn += (JsonReader _reader, string _str) => _WaitRequestManageMemberCustom(_reader, request.API_ID, _str);
				request.resWasDataSuccessFn += delegate
				{
					SimpleInfoPopup.ShowSimpleInfo(Localization.Format("Family_Promote", _curMemberInfo.user_nickname), SimpleInfoPopupData.SimpleInfoType.Info);
					_WaitRequestManagerMemberSuccess();
					_UpdateMyFamilyMember();
				};
				request.Send();
			});
			PopupManager.Open<InfoPopup>(promoteData);
		}
	}

	public void SendInvite()
	{
	}

	private WasDataResult _WaitRequestManageMemberCustom(JsonReader reader, WASPacket.WASAPI api_id, string v)
	{
		// Both the "family_chat" and "family_chat1" sections are acknowledged to the chat server;
		// any other section is ignored, and the result is always Success.
		switch (v)
		{
		case "family_chat":
		{
			MasterData.WASObject_FamilyChat familyChat = JsonMapper.ToObject<MasterData.WASObject_FamilyChat>(reader);
			if (familyChat != null)
			{
				Singleton<ChatServerClient>.Instance.SendWASUpdateDone(familyChat.family_chat_idx);
			}
			break;
		}
		case "family_chat1":
		{
			MasterData.WASObject_FamilyChat familyChat = JsonMapper.ToObject<MasterData.WASObject_FamilyChat>(reader);
			if (familyChat != null)
			{
				Singleton<ChatServerClient>.Instance.SendWASUpdateDone(familyChat.family_chat_idx);
			}
			break;
		}
		}
		return WasDataResult.Success;
	}

	private void _WaitRequestManagerMemberSuccess()
	{
		// Tells the chat server that family information has changed.
		Singleton<ChatServerClient>.Instance.SendGuildInfoUpdate();
	}

	public void _RequestForUserInfo(ulong userIndex)
	{
		WAS_GET_USER_INFO request = new WAS_GET_USER_INFO();
		request.reqData.target_account_idx = userIndex;
		request.resReadWasCustomDataFn += delegate(JsonReader _reader, string _str)
		{
			// Each response section name fills one field, and "target_account" is ignored.
			// _UpdateUI runs only in the success callback, after all sections have been read.
			switch (_str)
			{
			case "target_user":
				_targetUserData.ParseJson(_reader);
				break;
			case "target_account":
				break;
			case "target_gun1":
				_gunInfo1 = JsonMapper.ToObject<MasterData.WAS_GunInfo>(_reader);
				break;
			case "target_gun2":
				_gunInfo2 = JsonMapper.ToObject<MasterData.WAS_GunInfo>(_reader);
				break;
			case "target_driver_gun":
				_gunInfo3 = JsonMapper.ToObject<MasterData.WAS_GunInfo>(_reader);
				break;
			case "target_character":
				_charInfo = JsonMapper.ToObject<MasterData.WASObject_CharacterInfo>(_reader);
				break;
			case "target_car":
				_carInfo = JsonMapper.ToObject<MasterData.WAS_CarInfo>(_reader);
				break;
			case "target_league":
				_leagueInfo = JsonMapper.ToObject<MasterData.WASObjectLeague>(_reader);
				break;
			case "target_donation_count":
				_donationCount = JsonMapper.ToObject<uint>(_reader);
				break;
			case "target_family":
				_familyInfo = JsonMapper.ToObject<MasterData.WASObject_Family>(_reader);
				break;
			case "target_family_member":
				_familyMemberInfo = JsonMapper.ToObject<MasterData.WASObject_FamilyMember[]>(_reader);
				break;
			case "last_login_datetime":
			{
				string text = JsonMapper.ToObject<string>(_reader);
				// The login time is parsed with the invariant culture and subtracted from server
				// time, giving the elapsed span that GetLastLoginTime formats.
				_lastLoginTime = Util.GetServerTime() - DateTime.Parse(text, CultureInfo.InvariantCulture);
				break;
			}
			case "target_gun_addon":
				gun_addon = JsonMapper.ToObject<MasterData.WAS_GunAddOn[]>(_reader);
				break;
			case "target_gun_company_friendship":
				gun_company_friendship = JsonMapper.ToObject<MasterData.GunCompanyFriendshipInfo[]>(_reader);
				break;
			case "target_talent":
				talent = JsonMapper.ToObject<MasterData.WASObject_Talent[]>(_reader);
				break;
			}
			return WasDataResult.Success;
		};
		request.resWasDataSuccessFn += delegate
		{
			_UpdateUI();
			userInfo.SetActive(true);
		};
		// A network error or a server data error closes the popup.
		request.resNetErrorFn += delegate
		{
			Close();
		};
		request.resWasDataErrorFn += delegate
		{
			Close();
		};
		request.Send();
	}
}
