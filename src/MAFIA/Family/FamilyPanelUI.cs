/*
 * Shows one family's details and lets the user join it or leave their own family.
 * SetFamilyInfoData fills the labels, stores the record in _curData and chooses between the leave
 * and join buttons. For each case that blocks joining, it attaches a warning shown when the
 * disabled button is clicked. While enabled, the panel listens for updates to the user's own
 * family and for leaving it, and redraws only when the shown family is that one. Join and leave
 * requests notify the chat server, run the optional callbacks and broadcast the change.
 */
using UnityEngine;
using LitJson;

namespace MAFIA.Family {
	public class FamilyPanelUI : MonoBehaviour {
		public GameObject familyInfo;

		public FamilyMemberList memberList;

		public FamilyMark familyMark;
		public UILabel familyName;
		public UILabel familyFame;
		public UILabel description;
		public UILabel region;
		public UILabel memberCount;
		public UILabel openType;
		public UILabel requiredFame;
		public UILabel level;
		public UILabel familyTag;
		public GrayScaleButton joinButton;
		public UIButton leaveButton;

		public System.Action leaveCallback = null;
		public System.Action joinCallback = null;

		const int _maxMemberCount = 50;
		/// <summary>
		/// Last shown family. The update handlers and JoinFamily read it, so SetFamilyInfoData must
		/// run before they fire.
		/// </summary>
		MasterData.WASObject_Family _curData = null;

		public void OnDisable() {
			// Unsubscribes exactly the four handlers that OnEnable adds, so repeated enabling
			// never stacks duplicates.
			RadioStation.OnUpdateMyFamilyInfo -= OnUpdateFamilyInfo;
			RadioStation.OnUpdateMyFamilyMember -= OnUpdateFamilyMember;
			ChatServerClient.Instance.onUpdateOnlineMember -= OnUpdateFamilyMember;
			MAFIA.Chat.ChatManager.Instance.onLeaveFromFamily -= _OnUpdateFamily;
		}

		public void OnEnable() {
			RadioStation.OnUpdateMyFamilyInfo += OnUpdateFamilyInfo;
			RadioStation.OnUpdateMyFamilyMember += OnUpdateFamilyMember;
			ChatServerClient.Instance.onUpdateOnlineMember += OnUpdateFamilyMember;
			MAFIA.Chat.ChatManager.Instance.onLeaveFromFamily += _OnUpdateFamily;
		}

		public void SetFamilyInfoData(MasterData.WASObject_Family info) {
			_curData = info;
			familyInfo.SetActive(true);
			familyName.text = info.family_name;
			familyFame.text = info.family_fame.ToString();
			description.text = info.family_desc;
			// Example: 12 members with a global maximum of 30 shows "12/30".
			memberCount.text = info.family_member_count.ToString() + "/" + GlobalValue.Instance.family_max_member_count.ToString();

			MasterData.MasterFamilyRegion region_table = MasterTable.Instance.GetMasterFamilyRegion(info.family_local);
			region.text = region_table.Name;

			requiredFame.text = info.family_join_fame.ToString();
			level.text = info.family_level.ToString();
			familyTag.text = "#" + info.family_tag;

			familyMark.SetFamilyMark(info.family_mark_master_id);

			// Join type values outside these three cases leave the previous text in place.
			switch((FamilyJoinType)info.family_join_type) {
				case FamilyJoinType.Public : {
					openType.text = Localization.Get("Label_Family_Public");
					break;
				}
				case FamilyJoinType.Closed : {
					openType.text = Localization.Get("Label_Family_Close");
					break;
				}
				case FamilyJoinType.Limit_Local: {
					openType.text = Localization.Get("Label_Family_Local");
					break;
				}
			}

			if(LocalUserData.Instance.IsMyFamily(info.family_idx)) {
				leaveButton.gameObject.SetActive(true);
				joinButton.gameObject.SetActive(false);

				MasterData.WASObject_FamilyMember myInfo = LocalUserData.Instance.GetMyFamilyMemberInfo(LocalUserData.Instance.account_idx);
			}
			else {
				leaveButton.gameObject.SetActive(false);
				joinButton.gameObject.SetActive(true);
				// Old warnings are removed first so that only the handler for the current blocking
				// reason runs.
				joinButton.onDisableClick.Clear();

				// The checks run in order and the first match wins: already in a family, too
				// little fame, closed, local-only for another country, then full. Only after all
				// of these come the level gate and the rejoin cooldown.
				if(LocalUserData.Instance.family != null) {
					joinButton.isEnabled = false;
					joinButton.onDisableClick.Add(new EventDelegate(() => {
						SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Code_Already_Family"), SimpleInfoPopupData.SimpleInfoType.Warning);
					}));
				}
				else if(info.family_join_fame > LocalUserData.Instance.league.user_fame) {
					joinButton.isEnabled = false;
					joinButton.onDisableClick.Add(new EventDelegate(() => {
						SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Code_Low_Fame"), SimpleInfoPopupData.SimpleInfoType.Warning);
					}));
				}
				else if(info.IsClosedFamily) {
					joinButton.isEnabled = false;
					joinButton.onDisableClick.Add(new EventDelegate(() => {
						SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Code_Close_Family"), SimpleInfoPopupData.SimpleInfoType.Warning);
					}));
				}
				else if(info.IsLocalFamily && NativeManager.Instance.nativeController.NativeLocale.CountryCode != info.family_local) {
					joinButton.isEnabled = false;
					joinButton.onDisableClick.Add(new EventDelegate(() => {
						SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Code_Close_Family_Other_Region"), SimpleInfoPopupData.SimpleInfoType.Warning);
					}));
				}
				else if(info.family_member_count >= GlobalValue.Instance.family_max_member_count) {
					joinButton.isEnabled = false;
					joinButton.onDisableClick.Add(new EventDelegate(() => {
						SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Code_Full_Member"), SimpleInfoPopupData.SimpleInfoType.Warning);
					}));
				}
				else {
					// Tutorial guide 15 supplies the minimum user level for joining; if no such
					// entry exists, isEnabled is not changed here.
					var joinGuide = MasterTable.Instance.GetMasterContentGuide("Tutorial", 15u);
					if(joinGuide != null) {
						if(joinGuide.Value <= LocalUserData.Instance.user_level) {
							if(LocalUserData.Instance.AvailableRejoinFamily)
								joinButton.isEnabled = true;
							else {
								joinButton.isEnabled = false;
								joinButton.onDisableClick.Clear();
								joinButton.onDisableClick.Add(new EventDelegate(() => {
									// Computed at click time, so the message shows the live
									// remainder of one day after leaving. For example, leaving at
									// 10:00 and clicking at 08:00 the next day gives 2 hours.
									System.TimeSpan remainTime = LocalUserData.Instance.family_leave_datetime.AddDays(1.0f) - Util.GetServerTime();
									string remainedTime = BeaconTool.DurationIndicator.SecondsToString(remainTime, BeaconTool.DurationIndicator.TimeType.Default);
									SimpleInfoPopup.ShowSimpleInfo(Localization.Format("Label_Family_24h", remainedTime), SimpleInfoPopupData.SimpleInfoType.Warning);
								}));
							}
						}
						else {
							joinButton.isEnabled = false;
							joinButton.onDisableClick.Clear();
							joinButton.onDisableClick.Add(new EventDelegate(() => {
								SimpleInfoPopup.ShowSimpleInfo(Localization.Format("Code_Low_level", joinGuide.Value.ToString()), SimpleInfoPopupData.SimpleInfoType.Warning);
							}));
						}
					}
				}
			}
		}

		/// <summary>
		/// Used for a normal draw, with the flag set from whether the family is the user's own.
		/// Pushed member updates use ForceUpdateMemberList instead.
		/// </summary>
		public void UpdateMemberList(MasterData.WASObject_FamilyMember[] members, bool isMyFamily = false) {
			memberList.gameObject.SetActive(true);
			memberList.UpdateMemberList(members, isMyFamily);
		}

		public void ForceUpdateMemberList(MasterData.WASObject_FamilyMember[] members) {
			memberList.gameObject.SetActive(true);
			memberList.ForceUpdateMemberList(members);
		}

		public void OnUpdateFamilyInfo() {
			// Pushed updates only concern the user's own family, so another family's panel is left
			// as it is.
			if(LocalUserData.Instance.IsMyFamily(_curData.family_idx)) {
				SetFamilyInfoData(LocalUserData.Instance.family);
			}
		}

		public void OnUpdateFamilyMember() {
			if(LocalUserData.Instance.IsMyFamily(_curData.family_idx)) {
				ForceUpdateMemberList(LocalUserData.Instance.family_member);
			}
		}

		public void JoinFamily() {
			if(_curData != null) {
				// Nothing is sent for family_join_type 2; otherwise the request carries a
				// single-space message.
				if(_curData.family_join_type != 2u) {
					SendRequestJoinFamily(" ");
				}
			}
		}

		public void _OnUpdateFamily(MasterData.WASObject_Family info, MasterData.WASObject_FamilyMember[] members) {
			// This is also the onLeaveFromFamily handler; a null family hides the info and member
			// list instead of drawing them.
			if(info == null) {
				familyInfo.SetActive(false);
				memberList.gameObject.SetActive(false);
				return;
			}
			SetFamilyInfoData(info);
			UpdateMemberList(members, LocalUserData.Instance.IsMyFamily(info.family_idx));
		}

		public void SendRequestJoinFamily(string text) {
			if(_curData != null) {
				var request_join_family = new WAS_JOIN_FAMILY_REQUEST();
				request_join_family.reqData.family_idx = _curData.family_idx;
				request_join_family.reqData.request_msg = text;

				// Custom data blocks in the reply arrive by key. A family_chat block is parsed and
				// its chat index acknowledged to the chat server; any other key is ignored but
				// still reported as Success.
				request_join_family.resReadWasCustomDataFn += (JsonReader _reader, string _str) => {
					switch(_str) {
						case "family_chat":
							MasterData.WASObject_FamilyChat info = JsonMapper.ToObject<MasterData.WASObject_FamilyChat>(_reader);
							ChatServerClient.Instance.SendWASUpdateDone(info.family_chat_idx);
							break;
					}

					return WasDataResult.Success;
				};

				request_join_family.resWasDataSuccessFn += _packet => {
					if(null != joinCallback)
						joinCallback();

					// After joining, the client enters the family chat channel and asks for fresh
					// guild info. RadioStation.UserDataUpdated then tells listeners that the user
					// data changed.
					MAFIA.Chat.ChatManager.Instance.isUpdatingMessage = true;
					ChatServerClient.Instance.SendEnterGuildChanel(true);
					ChatServerClient.Instance.SendGuildInfoUpdate();

					RadioStation.UserDataUpdated();
					SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Family_JoinedMessage"), SimpleInfoPopupData.SimpleInfoType.Info);
				};

				request_join_family.resWasDataErrorFn += _packet => {
					// On failure the family is fetched again and redrawn, so the join rules are
					// re-checked against current data.
					MAFIA.Chat.ChatManager.Instance.GetFamilyInfo(_curData.family_idx, (info, members) => {
						SetFamilyInfoData(info);
						UpdateMemberList(members, LocalUserData.Instance.IsMyFamily(info.family_idx));
					});
				};

				request_join_family.Send(true);
			}
		}

		public void SendLeave() {
			// Nothing is sent until the user confirms the dialog.
			PopupManager.InfoYesOrNo("Info_Msg_leaveFamily", () => {
				var request_leave_family = new WAS_LEAVE_FAMILY();
				request_leave_family.resReadWasCustomDataFn += (JsonReader _reader, string _str) => {
					switch(_str) {
						// Leaving clears chat state here in order: guild info update, leaving the
						// channel, acknowledging the chat index, then storing family index 0 for
						// this account.
						case "family_chat":
							ChatServerClient.Instance.SendGuildInfoUpdate();
							ChatServerClient.Instance.SendOutGuildChanel();
							MasterData.WASObject_FamilyChat info = JsonMapper.ToObject<MasterData.WASObject_FamilyChat>(_reader);
							ChatServerClient.Instance.SendWASUpdateDone(info.family_chat_idx);
							MafiaPlayerPrefs.SaveUserFamilyIndex(Singleton.Singleton<LocalUserData>.Instance.account_idx, 0ul);
							break;
					}

					return WasDataResult.Success;
				};

				request_leave_family.resWasDataSuccessFn += _packet => {
					if(null != leaveCallback)
						leaveCallback();

					MAFIA.Chat.ChatManager.Instance.LeaveFromFamily();
					SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Family_LeftMessage"), SimpleInfoPopupData.SimpleInfoType.Info);
				};
				request_leave_family.Send(true);
			});
		}
	}
}
