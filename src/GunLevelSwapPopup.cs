/*
 * Runs the screen where the player swaps levels between two guns of the same grade. The popup
 * opens with the left gun. The player picks the right gun through GunSelectPopup in
 * SELECT_GUN_SWAP mode, and OnSelectChangeGun stores it and switches the view to the ready state
 * with the cost shown. The cost comes from the master table, looked up by the left gun's grade and
 * the level gap, and the swap button is enabled only when user level, currency and coupons allow.
 * OnSwap asks for confirmation, sends the swap request, and on success refreshes shared data and
 * starts GunLevelSwapEffect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LabelAndSprite
{
    public UILabel Label;
    public UISprite Spirte;

    /// <summary>
    /// A null text or sprite name leaves that part as it was, so a caller can update just one of
    /// the two.
    /// </summary>
    public void SetData(string text, string spriteName)
    {
        if (Label != null && text != null)
        {
            Label.text = text;
        }

        if (Spirte != null && spriteName != null)
        {
            Spirte.spriteName = spriteName;
        }
    }
}

public class GunLevelSwapPopup : PopupBase
{
    [Serializable]
    public class SwapStateUI
    {
        public LabelAndSprite UI;
        public string Select_Label_Str;
        public string Select_Sprite_Str;
        public string Ready_Label_Str;
        public string Ready_Sprite_Str;

        /// <summary>
        /// Any state other than Select_Wait uses the Ready strings.
        /// </summary>
        public void SetUI(LevelSwapState state)
        {
            if (state == LevelSwapState.Select_Wait)
            {
                UI.SetData(Localization.Get(Select_Label_Str), Select_Sprite_Str);
            }
            else
            {
                UI.SetData(Localization.Get(Ready_Label_Str), Ready_Sprite_Str);
            }
        }
    }
    
    public ObjectSelector SwapUISelector;

    public GunIcon LeftGun;
    public GunIcon RightGun;

    public SwapStateUI[] SwapUI;

    public UILabel RemainCouponLabel;
    public UILabelAnimation DirtyMoneyLabel;

    public UILabelAnimation SwapCostLabel;

    public GrayScaleButton SwapBtn;

    public ObjectSelector SwapGunSelector;

    public GunLevelSwapEffect SwapEffect;

    /// <summary>
    /// _LeftGun comes from the open data. _RightGun stays null until a gun is picked, and every
    /// cost calculation below dereferences both.
    /// </summary>
    private MasterData.WAS_GunInfo _LeftGun = null;
    private MasterData.WAS_GunInfo _RightGun = null;

    public enum LevelSwapState : int
    {
        Select_Wait = 0,
        Swap_Ready = 1
    }

    public override void OnOpenEnter(object data, Action callback)
    {
        base.OnOpenEnter(data, callback);
        // The open data must be a WAS_GunInfo or null; any other type makes this cast throw.
        InitUI((MasterData.WAS_GunInfo)data);
    }

    private void InitUI(MasterData.WAS_GunInfo data)
    {
        _LeftGun = data;
        _RightGun = null;

        // With no gun given, the popup keeps whatever it showed before.
        if (_LeftGun == null)
        {
            return;
        }

        LeftGun.UpdateGunIcon(_LeftGun);
        SwapBtn.isEnabled = false;

        DirtyMoneyLabel.SetValue(Singleton.Singleton<LocalUserData>.Instance.user_dm, false);

        SetUI(LevelSwapState.Select_Wait);

        // Index 0 of both selectors is the view with no second gun. OnSelectChangeGun switches the
        // gun selector to 1, and a successful swap switches the UI selector to 1.
        SwapGunSelector.Select(0);
        SwapUISelector.Select(0);

    }

    private void SetUI(LevelSwapState State)
    {
        for (int i = 0; i < SwapUI.Length; i++)
        {
            SwapUI[i].SetUI(State);
        }

        switch (State)
        {
            case LevelSwapState.Select_Wait:
                SwapBtn.isEnabled = false;
                SwapCostLabel.SetValue(0, true);
                break;
            // Swap_Ready is reached only from OnSelectChangeGun, after _RightGun is set, which
            // this price calculation needs.
            case LevelSwapState.Swap_Ready:
                // The level gap is computed as the larger level minus the smaller one, because the
                // levels are unsigned and a plain subtraction could wrap. Left 7 and right 3 give
                // 4 either way round. Only the left gun's grade is passed, since both guns share a
                // grade.
                uint _price = MasterTable.Instance.GetGunLevelSwapDM((uint)_LeftGun.GunGrade, _LeftGun.gun_level > _RightGun.gun_level ? _LeftGun.gun_level - _RightGun.gun_level : _RightGun.gun_level - _LeftGun.gun_level);
                SwapCostLabel.SetValue(_price, true);
                SwapBtn.isEnabled = IsAvailableSwapState();
                break;
        }

        DirtyMoneyLabel.SetValue(Singleton.Singleton<LocalUserData>.Instance.user_dm, true);

        RemainCouponLabel.text = Singleton.Singleton<LocalUserData>.Instance.gun_level_swap_coupon.ToString();
    }

    /// <summary>
    /// 스왑 가능한 상태인지 확인한다.
    /// </summary>
    private bool IsAvailableSwapState ()
    {
        uint _price = MasterTable.Instance.GetGunLevelSwapDM((uint)_LeftGun.GunGrade, _LeftGun.gun_level > _RightGun.gun_level ? _LeftGun.gun_level - _RightGun.gun_level : _RightGun.gun_level - _LeftGun.gun_level);
        // All three must hold: the user level is at least the global threshold, there is enough
        // currency for the price, and at least one swap coupon is left.
        return (Singleton.Singleton<LocalUserData>.Instance.user_level >= Singleton.Singleton<GlobalValue>.Instance.gun_level_swap_level_condition
         && Singleton.Singleton<LocalUserData>.Instance.IsEnoughDM(_price)
         && Singleton.Singleton<LocalUserData>.Instance.gun_level_swap_coupon != 0);
    }

    public override void OnCloseEnd()
    {
        base.OnCloseEnd();
    }

    public void OnSelectSwapGun ()
    {
        // The picker is given _LeftGun as its base, so it lists only guns of the same grade at a
        // different level, and it reports back to OnSelectChangeGun.
        PopupManager.Open<GunSelectPopup>(new GunSelectPopupData(GUN_SELECT_POPUP_TYPE.SELECT_GUN_SWAP, _LeftGun, OnSelectChangeGun, true));
    }

    protected void OnSelectChangeGun(System.Collections.Generic.List<GunSelectInfo> selectList)
    {
        // Only the first entry is read, since the swap picker keeps at most one selection.
        if (selectList == null || selectList[0] == null)
        {
            return;
        }

        SwapGunSelector.Select(1);
        // The gun is looked up again in LocalUserData by master id, not taken from the selection
        // entry.
        _RightGun = Singleton.Singleton<LocalUserData>.Instance.GetGunInfo(selectList[0].gun_master_id);
        RightGun.UpdateGunIcon(_RightGun);

        SetUI(LevelSwapState.Swap_Ready);
    }

    public void OnSwap ()
    {
        uint _price = MasterTable.Instance.GetGunLevelSwapDM((uint)_LeftGun.GunGrade, _LeftGun.gun_level > _RightGun.gun_level ? _LeftGun.gun_level - _RightGun.gun_level : _RightGun.gun_level - _LeftGun.gun_level);
		// The second callback given to the YES_NO popup does nothing; the request is built and
		// sent only from the first.
		PopupManager.Open<InfoPopup>(new InfoPopupData(DefsEnum.InfoPopupType.YES_NO,  Localization.Format("Label_LevelSwap_Popup_Confirm_Info", _price), () =>
        {
			var _req = new WAS_SWAP_GUN_LEVEL();
			_req.reqData.gun_master_id1 = _LeftGun.gun_master_id;
			_req.reqData.gun_master_id2 = _RightGun.gun_master_id;
			// On success, the shared-data notifications fire first. The effect data is then built
			// from the same _LeftGun and _RightGun used for the request.
			_req.resWasDataSuccessFn += (_packet) =>
            {
				RadioStation.UserDataUpdated();
				RadioStation.MyATKChanged ();
                RadioStation.GunLevelUp(_LeftGun.gun_master_id);
				SwapUISelector.Select (1);

				// 건 스왑 이펙트 재생 작업
                SwapEffect.InitEffect(new GunSwapEffectData(_LeftGun, _RightGun));
			};
			_req.Send ();

		}), (popupbase) => { });
    }

    /// <summary>
    /// Shows one warning for the first failed check, in this order: no coupons, no second gun, not
    /// enough currency, either gun not swappable.
    /// </summary>
    public void OnImpossibleSwapState ()
    {
        if (Singleton.Singleton<LocalUserData>.Instance.gun_level_swap_coupon == 0)
        {
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_SwapGunLevel_Not_Enough_Ticket_Resource"), SimpleInfoPopupData.SimpleInfoType.Warning);
            return;
        }

        if (_RightGun == null)
        {
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_SwapGun_Not_Selected"), SimpleInfoPopupData.SimpleInfoType.Warning);
            return;
        }

        uint _price = MasterTable.Instance.GetGunLevelSwapDM((uint)_LeftGun.GunGrade, _LeftGun.gun_level > _RightGun.gun_level ? _LeftGun.gun_level - _RightGun.gun_level : _RightGun.gun_level - _LeftGun.gun_level);
        if (!Singleton.Singleton<LocalUserData>.Instance.IsEnoughDM(_price))
        {
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_SwapGunLevel_Not_Enough_DM_Resource"), SimpleInfoPopupData.SimpleInfoType.Warning);
            return;
        }
        if (!_RightGun.IsSwapPossible || !_LeftGun.IsSwapPossible)
        {
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_SwapGun_Fail_Selected"), SimpleInfoPopupData.SimpleInfoType.Warning);
            return;
        }
    }
    public void OnLevelSwapHelp ()
    {

        PopupManager.Open<GunLevelSwapHelpPopup>();
    }
}
