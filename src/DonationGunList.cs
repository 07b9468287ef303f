/*
 * Lists the player's guns that may be donated to the family, tracks the cells given a count, and
 * sends the chosen guns to the WAS server. InitDonationInfo fills the grade-to-points grid, and
 * InitDonationList and OutDateDonationList build or refresh the gun grid. SetDonationInfo totals
 * FamilyPoint times count over _gunDonations into the gauge and button state, then Donate sends
 * one request. Unlike the add-on list, SetDonationInfo drops a tracked cell whose count is back at
 * zero, and Donate pauses currency updates before sending.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using MasterData;
using LitJson;
using Singleton;

public class DonationGunList : DonationList
{
    /// <summary>
    /// Selected gun cells; a tracked cell is removed once it comes back with count 0, though a cell
    /// first passed in with 0 is still added.
    /// </summary>
    private List<GunCellForDonation> _gunDonations = new List<GunCellForDonation>();

    public override void InitDonationInfo()
    {
        donationInfoPanel.SetActive(false);

        donationInfoGrid.ClearChilds();
        // Grades up to and including family_donatable_gun_grade, minus the Count member; Legendary
        // is not excluded by name here. A delay of 0 shows the rows without the slide-in.
        donationInfoGrid.AddCells((from v in Enum.GetValues(typeof(GunGrade)).Cast<GunGrade>()
                                   where (uint)v <= Singleton<GlobalValue>.Instance.family_donatable_gun_grade &&
                                   v != GunGrade.Count
                                   select new DonationInfoCellData(Localization.Get(string.Format("Donation_{0}", v.ToString())), GunCellForDonation.GetFamilyPoint(v), 0f)).ToArray());
    }

    public override void InitDonationList()
    {
        base.InitDonationList();

        donationGridList.ClearChilds();
        // Guns at or below the donatable grade, ordered by grade; LINQ OrderBy is stable, so guns
        // of one grade keep their inventory order.
        MasterData.WAS_GunInfo[] gun_ary = Singleton<LocalUserData>.Instance.gun.Where(x => (uint)x.GunGrade <= Singleton<GlobalValue>.Instance.family_donatable_gun_grade).OrderBy(x => x.GunGrade).ToArray();
        donationGridList.AddCells(gun_ary);

        donateButton.isEnabled = false;
        donateLabel.text = Localization.Get("Family_Donation_Gun");
        donateButton.onDisableClick.Clear();
        donateButton.onDisableClick.Add(new EventDelegate(() =>
        {// 전송할 Gun 없음
            SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Simple_info_Msg_No_Select_Gun"), SimpleInfoPopupData.SimpleInfoType.Warning);
        }));
    }

    public override void OutDateDonationList()
    {
        base.OutDateDonationList();

        MasterData.WAS_GunInfo[] gun_ary = Singleton<LocalUserData>.Instance.gun.Where(x => (uint)x.GunGrade <= Singleton<GlobalValue>.Instance.family_donatable_gun_grade).OrderBy(x => x.GunGrade).ToArray();
        // Refreshes the existing grid with the same filter and order; the button and its
        // disabled-click message are not touched.
        donationGridList.UpdateCells(gun_ary);
    }

    protected override void _UpdateCell()
    {
        donationGridList.UpdateCells(Singleton<LocalUserData>.Instance.gun.Where(x => (uint)x.GunGrade <= Singleton<GlobalValue>.Instance.family_donatable_gun_grade).OrderBy(x => x.GunGrade).ToArray());
    }

    // WAS 무기 수령에 사용될 데이터 설정
    public void SetDonationInfo(GunCellForDonation gunDonation)
    {
        // A cell's first call adds it even with count 0; a later call with count 0 removes it, and
        // any other count keeps it.
        if (!_gunDonations.Contains(gunDonation))
        {
            _gunDonations.Add(gunDonation);
        }
        else if(gunDonation.donationCount == 0)
        {
            _gunDonations.Remove(gunDonation);
        }

        // Full total over all tracked cells, e.g. 4 × 3 + 6 × 1 = 18, passed whole to
        // AddDonationGauge and enabling the button only when above 0.
        uint increasingFamilyPoint = 0;
        for (int i = 0, count = _gunDonations.Count; i < count; i++)
        {
            increasingFamilyPoint += _gunDonations[i].FamilyPoint * _gunDonations[i].donationCount;
        }

        if (0 < increasingFamilyPoint)
            donateButton.isEnabled = true;
        else
            donateButton.isEnabled = false;

        familyPointGauge.AddDonationGauge(increasingFamilyPoint);

        _UpdateCell();
    }

    public override void ClearDonationInfo()
    {
        // Leaves cell counts untouched; _ClearDonatedCell also resets them.
        donateButton.isEnabled = false;
        _gunDonations.Clear();
    }

    protected override void _ClearDonatedCell()
    {
        for (int i = 0, count = _gunDonations.Count; i < count; i++)
        {
            _gunDonations[i].donationCount = 0;
        }

        _gunDonations.Clear();
    }

    public override void Donate()
    {
        if (0 >= _gunDonations.Count)
            return;

        List<GunSelectInfo> sendList = new List<GunSelectInfo>();
        for (int i = 0, count = _gunDonations.Count; i < count; i++)
        {
            // The count is cast to int for GunSelectInfo.
            sendList.Add(new GunSelectInfo(_gunDonations[i].GunID, (int)_gunDonations[i].donationCount));
        }

        // Currency updates are paused for this request; the error and network-error handlers
        // resume them.
        RadioStation.SetStopCurrencyUpdate(true);
        // WAS 요청 패킷 설정
        WAS_DONATE_GUN_TO_FAMILY _pakcet = new WAS_DONATE_GUN_TO_FAMILY();
        _pakcet.reqData.donate_guns = sendList.ToArray();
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
        // The button stays disabled in both branches; only the disabled-click warning differs,
        // full daily points or no gun selected.
        if (Singleton<LocalUserData>.Instance.daily_fp >= Singleton<LocalUserData>.Instance.daily_max_fp)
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
                    SimpleInfoPopup.ShowSimpleInfo(Localization.Get("Label_Simple_info_Msg_No_Select_Gun"), SimpleInfoPopupData.SimpleInfoType.Warning);
                }));
        }
    }
}
