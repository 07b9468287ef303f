/*
 * Drives the PvP free box slot. On enable it subscribes UpdateUI to the total-reward event and
 * asks the server for the free box state; a successful reply raises that event, so the slot
 * redraws. UpdateUI switches between the waiting and ready looks, loads a gray or normal box icon,
 * and runs a cooldown timer that redraws the slot when it ends. Opening the box while waiting only
 * shows an info popup; otherwise the server's reward list is saved and shown in a gacha popup.
 */
using UnityEngine;
public class PvpFreeBoxSlotInfo : MonoBehaviour {
	public ObjectSelector selectorUI;
	public UITexture frontBox;
	public Cooltimer cooltimer;

	private void OnEnable() {
		// The subscription is made before the request is sent, so the reply's UpdateTotalReward
		// call reaches UpdateUI.
		RadioStation.OnUpdateTotalReward += UpdateUI;

		WAS_GET_FREEBOX getFreeBox = new WAS_GET_FREEBOX();

		getFreeBox.resWasDataSuccessFn += (WASPacketBase _packet) => {
			RadioStation.UpdateTotalReward();
			RadioStation.ActionGuideRefresh();
		};

		getFreeBox.Send();
	}

	private void OnDisable() {
		RadioStation.OnUpdateTotalReward -= UpdateUI;
		cooltimer.Stop();
	}

	void UpdateUI() {
		bool isWaitingFreeBox = Singleton<LocalUserData>.Instance.IsWaitingFreeBox();

		// Selector index 0 is the waiting look and 1 the ready look.
		selectorUI.Select(isWaitingFreeBox ? 0 : 1);
		MasterData.MasterLeaguePvPBox leaguePvBox = MasterTable.Instance.GetMasterLeaguePvPBoxByLeagueAndGrade(Singleton<LocalUserData>.Instance.league.league_master_id, 8);
		MasterData.MasterRewardTable rewardInfo = MasterTable.Instance.GetMasterRewardInfo((uint)DefsReward.RewardType.PVP_BOX, leaguePvBox.ID);
	
		// While waiting, the icon name gets _Gray appended, so box_a loads box_a_Gray; once ready
		// it loads box_a.
		frontBox.mainTexture = GetBoxIcon(rewardInfo.Icon_Rtexture, !isWaitingFreeBox);

		if (Singleton<LocalUserData>.Instance.league_free_box != null) {
			if(isWaitingFreeBox) {
				// When the timer ends, the callback redraws from the current state and refreshes
				// the action guide.
				cooltimer.StartCoolTime(Singleton<LocalUserData>.Instance.league_free_box.end_cooltimes, () => {
					UpdateUI();
					RadioStation.ActionGuideRefresh();
				});
			}
		}
	}

	Texture GetBoxIcon(string textureName, bool isUnLock) {
		return Singleton<ResourceManager>.Instance.LoadAsset<Texture>("ui__texture__reward__rewardicons", isUnLock == false ? string.Format("{0}_Gray", textureName) : textureName, LoadedAssetType.Temp);
	}

	public void OnOpenFreeBox() {
		if(Singleton<LocalUserData>.Instance.IsWaitingFreeBox()) {
			PopupManager.Open<SimpleInfoPopup>(new SimpleInfoPopupData(SimpleInfoPopupData.SimpleInfoType.Info, Localization.Get("Label_Freebox_Desc")));
			return;
		}

		WAS_OPEN_FREEBOX openFreeBox = new WAS_OPEN_FREEBOX();

		// Only the freebox_rewards field is read; the handler returns Success for every field
		// name.
		openFreeBox.resReadWasCustomDataFn += (LitJson.JsonReader _reader, string _str) => {
			if(_str == "freebox_rewards") {
				var data = LitJson.JsonMapper.ToObject<MasterData.BaseReward[]>(_reader);
				SLUD.SaveNewRewardData(data);
				// UpdateUI is handed to the gacha popup as its callback.
				GachaPopup.ShowGachaPopup(data, DefsBox.BoxType.FreeBox, 0, -1, UpdateUI);
			}

			return WasDataResult.Success;
		};

		openFreeBox.resWasDataSuccessFn += (WASPacketBase _packet) => {
			RadioStation.ActionGuideRefresh();
			RadioStation.UpdateTotalReward();
		};

		openFreeBox.Send();
	}
}
