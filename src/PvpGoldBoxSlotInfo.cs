/*
 * Shows the PvP gold box slot. The box state picks a look through the selector, the icon is dimmed
 * at idle and during cooldown, and a bar shows progress toward MaxCount. On enable it reads
 * needAction, then asks the server for the gold box state; on success it either plays a bar
 * animation or raises the total-reward event that UpdateUI listens to. Buying opens a box info
 * popup. Opening sends a request whose reward list is saved and shown in a gacha popup. resetTime
 * is set on enable and is used as the cooldown end.
 */
using System.Collections;
using UnityEngine;

public class PvpGoldBoxSlotInfo : MonoBehaviour {
	public ObjectSelector selectorUI;
	public UITexture frontBox;
	public Cooltimer cooltimer;
	public UILabel price;
	public UITexture priceIcon;

	public UIProgressBar progressBar;
	public UILabel progressLabel;

	public GameObject EffectParent;
	
	public System.DateTime resetTime;

	private void OnEnable() {
		// The effect stays hidden until the progress animation finishes.
		EffectParent.SetActive(false);
		 
		RadioStation.OnUpdateTotalReward += UpdateUI;
		// The flag is read before the request is sent, and the success callback uses this copy.
		bool needAction = Singleton<LocalUserData>.Instance.gold_box.needAction;

		WAS_GET_GOLD_BOX getGoldBox = new WAS_GET_GOLD_BOX();

        getGoldBox.resWasDataSuccessFn += (WASPacketBase _packet) => {
            if(needAction)
                StartProgressBarAction();
            else 
                RadioStation.UpdateTotalReward();

			RadioStation.ActionGuideRefresh();
		};

		getGoldBox.Send();

        resetTime = Util.GetServerContentsResetTime(1);
	}

	private void OnDisable() {
		cooltimer.Stop();
		RadioStation.OnUpdateTotalReward -= UpdateUI;
	}

	public void UpdateUI() {
		UpdateUI(Singleton<LocalUserData>.Instance.gold_box.State);
	}

	void UpdateUI(GoldBoxState state) {
		// The state's numeric value is used directly as the selector index.
		selectorUI.Select((int)state);

		MasterData.MasterGoldBox tableInfo = MasterTable.Instance.GetGoldBoxInfo(Singleton<LocalUserData>.Instance.league.league_master_id);
		if (null != tableInfo) {
			price.text = tableInfo.NeedGem.ToString("N0");
		}
		
		MasterData.MasterRewardTable rewardInfo = MasterTable.Instance.GetMasterRewardInfo((uint)DefsReward.RewardType.GOLD_BOX, Singleton<LocalUserData>.Instance.gold_box.BoxID);
		frontBox.mainTexture = GetBoxIcon(rewardInfo.Icon_Rtexture);

		// Idle and cooldown draw the box at half alpha; every other state draws it fully opaque.
		frontBox.alpha = (state == GoldBoxState.IDLE || state == GoldBoxState.COOLTIME) ? 0.5f : 1.0f;
        
		if (Singleton<LocalUserData>.Instance.gold_box != null && state == GoldBoxState.COOLTIME) {
			// When the cooldown reaches resetTime, the slot redraws from the stored state and
			// refreshes the action guide.
			cooltimer.StartCoolTime(resetTime, () => {
				UpdateUI(Singleton<LocalUserData>.Instance.gold_box.State);
				RadioStation.ActionGuideRefresh();
			});
		}

		SetSlider(Singleton<LocalUserData>.Instance.gold_box.MaxCount, Singleton<LocalUserData>.Instance.gold_box.ProgressCount);
	}

    Texture GetBoxIcon(string textureName) {
        return Singleton<ResourceManager>.Instance.LoadAsset<Texture>("ui__texture__reward__rewardicons", textureName, LoadedAssetType.Temp);
    }

	public void OnBuyGoldBox() {
		PopupManager.Open<BoxInfoPopup>(new DefsBox.GoldBoxObject(Singleton<LocalUserData>.Instance.gold_box, () => {
			RadioStation.UpdateTotalReward();
		}));
	}

	public void OnOpenGoldBox() {
		WAS_OPEN_GOLD_BOX OpenGoldbox = new WAS_OPEN_GOLD_BOX();

		OpenGoldbox.resReadWasCustomDataFn += (LitJson.JsonReader _reader, string _str) => {
			if(_str == "gold_box_rewards") {
				MasterData.BaseReward[] rewards = LitJson.JsonMapper.ToObject<MasterData.BaseReward[]>(_reader);
                SLUD.SaveNewRewardData(rewards);
                GachaPopup.ShowGachaPopup(rewards, DefsBox.BoxType.GoldBox, Singleton<LocalUserData>.Instance.gold_box.BoxID);
			}

			return WasDataResult.Success;
		};

		OpenGoldbox.resWasDataSuccessFn += (WASPacketBase _packet) => {
			RadioStation.ActionGuideRefresh();
			RadioStation.UpdateTotalReward();
		};

		OpenGoldbox.Send();
	}
	
	private void SetSlider(float max, float progress) {
		// The bar is filled to progress divided by max, so 2 of 5 gives 0.4.
		progressBar.value = progress / max;
		// The label shows rounded progress over max, so 2.6 of 5 is shown with 3 and 5.
		progressLabel.text = Localization.Format("CODE_VALUE_PER_MAXVALUE", Mathf.RoundToInt(progress), max);
	}

	public void StartProgressBarAction() {
		StartCoroutine(ProgressBarAction());
	}

	private IEnumerator ProgressBarAction() {
        // The animation starts one count below the current progress so the bar can grow up to it.
        float startValue = Singleton<LocalUserData>.Instance.gold_box.ProgressCount - 1;
        // Forces the progress look whatever state is stored.
        UpdateUI (GoldBoxState.PROGRESS);
        SetSlider(Singleton<LocalUserData>.Instance.gold_box.MaxCount, startValue);

        yield return new WaitForSeconds (1);

        // Each frame adds its frame time, so the bar climbs about one count per second; with a
        // ProgressCount of 3 it runs from 2 until just past 3.
        while(startValue <= Singleton<LocalUserData>.Instance.gold_box.ProgressCount) {
            float delta = Time.deltaTime;
			startValue += delta;
			SetSlider(Singleton<LocalUserData>.Instance.gold_box.MaxCount, startValue);
			
			yield return new WaitForEndOfFrame();
		}
        
        // After the animation, the total-reward event redraws the slot from the stored state, and
        // then the effect is shown.
        RadioStation.UpdateTotalReward();

        EffectParent.SetActive(true);
    }
}
