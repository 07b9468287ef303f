/*
 * Shows the gun add-ons a player can donate to the family, tracks which add-on cells have a chosen
 * count, and sends that selection to the WAS server. InitDonationInfo fills a grade-to-points info
 * grid, while InitDonationList and OutDateDonationList build or refresh the add-on grid from
 * LocalUserData. SetDonationInfo takes a cell whose count changed, totals family points over every
 * tracked cell, feeds that total to the gauge and button state, and rebuilds the cells.
 * _addonDonations holds the selected cells between calls and is emptied by ClearDonationInfo or
 * _ClearDonatedCell. Donate turns that list into one request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using MasterData;
using LitJson;
using Singleton;

public class DonationAddonList : DonationList
{
    /// <summary>
    /// Shown only when the player owns no add-ons at all; an inventory whose add-ons are all
    /// filtered out by rarity still hides it and leaves the grid empty.
    /// </summary>
    public GameObject noAddon;
    /// <summary>
    /// Cells the player has given a count; SetDonationInfo only adds to it, so a cell stays here
    /// even after its count goes back to zero.
    /// </summary>
    private List<GunAddOnCellForDonation> _addonDonations = new List<GunAddOnCellForDonation>();

    public override void InitDonationInfo()
    {
        donationInfoPanel.SetActive(false);

        donationInfoGrid.ClearChilds();
        // One info row per grade at or above family_donatable_gun_addon_grade, skipping Legendary
        // and the Count member; points come from GunAddOnCellForDonation.GetFamilyPoint, and a
        // delay of 0 means DonationInfoCell shows the row without its slide-in.
        donationInfoGrid.AddCells((from v in Enum.GetValues(typeof(GunGrade)).Cast<GunGrade>()
                                   where (uint)v >= Singleton<GlobalValue>.Instance.family_donatable_gun_addon_grade &&
                                   v != GunGrade.Legendary && v != GunGrade.Count
                                   select new DonationInfoCellData(Localization.Get(string.Format("Donation_{0}", v.ToString())), GunAddOnCellForDonation.GetFamilyPoint((uint)v), 0f)).ToArray());
    }

    public override void InitDonationList()
    {
        base.InitDonationList();

        // Children are cleared before AddCells so cells from an earlier opening do not stay in the
        // grid.
        donationGridList.ClearChilds();

        if (0 < Singleton<LocalUserData>.Instance.gun_addon.Length)
        {
            noAddon.SetActive(false);

            UInt32 addonId = 0;
            UInt32 rarity = 0;
            MasterGunAddOn addonInfo = null;
            List<GunAddOnCellForDonationData> list = new List<GunAddOnCellForDonationData>();
            for (int i = 0, count = Singleton<LocalUserData>.Instance.gun_addon.Length; i < count; i++)
            {
                // 추가 옵션 정보 접근에 사용할 ID
                addonId = Singleton<LocalUserData>.Instance.gun_addon[i].gun_addon_master_id;
                addonInfo = MasterTable.Instance.GetMasterGunAddOn(addonId, 1);
                // 전달 가능한 Rarity에 해당하지 않으면 제외
                rarity = addonInfo.Rarity_TGunAddonRarity_ID;
                // Keeps add-ons whose rarity is at most the global donatable grade: with a grade
                // of 2, rarities 0, 1 and 2 are listed and 3 is skipped.
                if (rarity > Singleton<GlobalValue>.Instance.family_donatable_gun_addon_grade)
                    continue;

                list.Add(new GunAddOnCellForDonationData(Singleton<LocalUserData>.Instance.gun_addon[i], rarity));
            }

            // List.Sort is not stable, so add-ons of equal rarity may change places between
            // rebuilds.
            list.Sort((x1, x2) =>
            {
                // x1이 뒤(-1을 반환하면 앞)
                return x1.addonRarity.CompareTo(x2.addonRarity);
            });

            donationGridList.AddCells(list);
        }
        else
        {
            noAddon.SetActive(true);
        }

        // The button starts disabled because nothing is selected yet; a click while disabled shows
        // the no-add-on-selected warning instead of sending.
        donateButton.isEnabled = false;
        donateLabel.text = Localization.Get("Family_Donation_Addon");
        // Cleared before adding so repeated openings do not stack several warning handlers.
        donateButton.onDisableClick.Clear();
        donateButton.onDisableClick.Add(new EventDelegate(() =>
        {// 전송할 Gun Addon 없음
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Simple_info_Msg_No_Select_Addon"), SimpleInfoPopupData.SimpleInfoType.Warning);
        }));
    }

    public override void OutDateDonationList()
    {
        base.OutDateDonationList();

        // Same filter and order as InitDonationList, but UpdateCells refreshes the existing grid
        // in place, and the button state and label are left as they are.
        if (0 < Singleton<LocalUserData>.Instance.gun_addon.Length)
        {
            noAddon.SetActive(false);

            UInt32 addonId = 0;
            UInt32 rarity = 0;
            MasterGunAddOn addonInfo = null;
            List<GunAddOnCellForDonationData> list = new List<GunAddOnCellForDonationData>();
            for (int i = 0, count = Singleton<LocalUserData>.Instance.gun_addon.Length; i < count; i++)
            {
                // 추가 옵션 정보 접근에 사용할 ID
                addonId = Singleton<LocalUserData>.Instance.gun_addon[i].gun_addon_master_id;
                addonInfo = MasterTable.Instance.GetMasterGunAddOn(addonId, 1);
                // 전달 가능한 Rarity에 해당하지 않으면 제외
                rarity = addonInfo.Rarity_TGunAddonRarity_ID;
                if (rarity > Singleton<GlobalValue>.Instance.family_donatable_gun_addon_grade)
                    continue;

                list.Add(new GunAddOnCellForDonationData(Singleton<LocalUserData>.Instance.gun_addon[i], rarity));
            }

            list.Sort((x1, x2) =>
            {
                // x1이 뒤(-1을 반환하면 앞)
                return x1.addonRarity.CompareTo(x2.addonRarity);
            });

            donationGridList.UpdateCells(list);
        }
        else
        {
            noAddon.SetActive(true);
        }
    }

    // WAS 추가옵션 수령에 사용될 데이터 설정
    public void SetDonationInfo(GunAddOnCellForDonation addonDonation)
    {
        // A cell is added once; a later call with the same cell only recomputes the total from its
        // new count.
        if (!_addonDonations.Contains(addonDonation))
        {
            _addonDonations.Add(addonDonation);
        }

        // The total is rebuilt on every call: FamilyPoint 10 with count 2 plus FamilyPoint 5 with
        // count 1 gives 25, and that whole total, not a delta, goes to AddDonationGauge.
        uint increasingFamilyPoint = 0;
        for (int i = 0, count = _addonDonations.Count; i < count; i++)
        {
            increasingFamilyPoint += _addonDonations[i].FamilyPoint * _addonDonations[i].donationCount;
        }

        if (0 < increasingFamilyPoint)
            donateButton.isEnabled = true;
        else
            donateButton.isEnabled = false;

        familyPointGauge.AddDonationGauge(increasingFamilyPoint);

        // Rebuilds the grid from LocalUserData so every cell redraws with current data after a
        // selection change.
        _UpdateCell();
    }

    /// <summary>
    /// Same list as OutDateDonationList but without the empty-inventory branch, so noAddon is not
    /// toggled here.
    /// </summary>
    protected override void _UpdateCell()
    {
        UInt32 addonId = 0;
        UInt32 rarity = 0;
        MasterGunAddOn addonInfo = null;
        List<GunAddOnCellForDonationData> list = new List<GunAddOnCellForDonationData>();
        for (int i = 0, count = Singleton<LocalUserData>.Instance.gun_addon.Length; i < count; i++)
        {
            // 추가 옵션 정보 접근에 사용할 ID
            addonId = Singleton<LocalUserData>.Instance.gun_addon[i].gun_addon_master_id;
            addonInfo = MasterTable.Instance.GetMasterGunAddOn(addonId, 1);
            // 전달 가능한 Rarity에 해당하지 않으면 제외
            rarity = addonInfo.Rarity_TGunAddonRarity_ID;
            if (rarity > Singleton<GlobalValue>.Instance.family_donatable_gun_addon_grade)
                continue;

            list.Add(new GunAddOnCellForDonationData(Singleton<LocalUserData>.Instance.gun_addon[i], rarity));
        }

        list.Sort((x1, x2) =>
        {
            // x1이 뒤(-1을 반환하면 앞)
            return x1.addonRarity.CompareTo(x2.addonRarity);
        });

        donationGridList.UpdateCells(list);
    }

    public override void ClearDonationInfo()
    {
        // Forgets the selection but leaves each cell's donationCount as it was; _ClearDonatedCell
        // is the variant that also zeroes the counts.
        donateButton.isEnabled = false;
        _addonDonations.Clear();
    }

    protected override void _ClearDonatedCell()
    {
        // Counts are zeroed before Clear, since after it nothing here still refers to those cells.
        for (int i = 0, count = _addonDonations.Count; i < count; i++)
        {
            _addonDonations[i].donationCount = 0;
        }

        _addonDonations.Clear();
    }

    public override void Donate()
    {
        // Nothing is sent when no cell is tracked.
        if (0 >= _addonDonations.Count)
            return;

        List<GunAddonSelectInfo> sendList = new List<GunAddonSelectInfo>();
        for (int i = 0, count = _addonDonations.Count; i < count; i++)
        {
            // One entry per tracked cell, pairing its AddonID with its chosen count.
            sendList.Add(new GunAddonSelectInfo(_addonDonations[i].AddonID, _addonDonations[i].donationCount));
        }

        // WAS 요청 패킷 설정
        WAS_DONATE_GUN_ADDON_TO_FAMILY _pakcet = new WAS_DONATE_GUN_ADDON_TO_FAMILY();
        _pakcet.reqData.donate_gun_addons = sendList.ToArray();
        // Custom response data is read by _WaitForDonationResponseCustom and success goes to
        // _WaitForDonationResponseSuccess; WAS and network errors call
        // SetStopCurrencyUpdate(false) so currency updates run again.
        _pakcet.resReadWasCustomDataFn += _WaitForDonationResponseCustom;
        _pakcet.resWasDataSuccessFn += _packet =>
        {
            _WaitForDonationResponseSuccess();
        };
        _pakcet.resWasDataErrorFn += _packet =>
        {
            RadioStation.SetStopCurrencyUpdate(false);
        };
        _pakcet.resNetErrorFn += _packet =>
        {
            RadioStation.SetStopCurrencyUpdate(false);
        };
        _pakcet.Send(true);
    }

    public override void CheckDonatable()
    {
        // Both branches leave the button disabled and differ only in the disabled-click warning:
        // full daily points once daily_fp reaches daily_max_fp, otherwise the no-selection
        // message. SetDonationInfo enables it once the selected total is above zero.
        if(Singleton<LocalUserData>.Instance.daily_fp >= Singleton<LocalUserData>.Instance.daily_max_fp)
        {
            donateButton.isEnabled = false;
            donateButton.onDisableClick.Clear();
            donateButton.onDisableClick.Add(new EventDelegate(() =>
                { //"오늘의 패밀리 포인트를 모두 채웠습니다."

                    SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Simple_Info_Msg_Already_Full_Fp"), SimpleInfoPopupData.SimpleInfoType.Warning);
                }));
        }
        else
        {
            donateButton.isEnabled = false; // 바로 도네이트 되지 않도록
            donateButton.onDisableClick.Clear();
            donateButton.onDisableClick.Add(new EventDelegate(() =>
                { //"0 개의 무기를 선택해 주세요.."
                    SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Simple_info_Msg_No_Select_Addon"), SimpleInfoPopupData.SimpleInfoType.Warning);
                }));
        }
    }
}
