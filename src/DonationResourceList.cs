/*
 * A resource donation list whose info grid and cell grid are both filled from empty lists, so no
 * resource rows are shown. SetDonationInfo still tracks cells in _resourceDonations, totals
 * FamilyPoint times count into the gauge, toggles the button, and then refreshes the grid with
 * another empty list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using MasterData;
using LitJson;

public class DonationResourceList : DonationList
{
    /// <summary>
    /// None is -1, so DM, Gold and Gem take 0, 1 and 2.
    /// </summary>
    public enum ResourceType
    {
        None = -1,
        DM,
        Gold,
        Gem,
    }

    private List<ResourceCellForDonation> _resourceDonations = new List<ResourceCellForDonation>();

    public override void InitDonationInfo()
    {
        donationInfoGrid.ClearChilds();
        donationInfoGrid.AddCells(new List<DonationInfoCellData>());

        donateButton.isEnabled = false;
        donateLabel.text = Localization.Get("Family_Donation_RESOURCE");
    }

    public override void InitDonationList()
    {
        base.InitDonationList();

        donationGridList.ClearChilds();
        donationGridList.AddCells(new List<ResourceCellForDonationData>());

        donateButton.isEnabled = false;
    }

    public void SetDonationInfo(ResourceCellForDonation resourceDonation)
    {
        // Cells are only ever added here; one whose count is back at zero stays and adds nothing
        // to the total.
        if (!_resourceDonations.Contains(resourceDonation))
        {
            _resourceDonations.Add(resourceDonation);
        }
                
        UInt32 increasingFamilyPoint = 0;
        for (int i = 0, count = _resourceDonations.Count; i < count; i++)
        {
            increasingFamilyPoint += _resourceDonations[i].FamilyPoint * _resourceDonations[i].donationCount;
        }

        if (0 < increasingFamilyPoint)
            donateButton.isEnabled = true;
        else
            donateButton.isEnabled = false;
                
        familyPointGauge.AddDonationGauge(increasingFamilyPoint);
        
        _UpdateCell();
    }

    protected override void _UpdateCell()
    {
        donationGridList.UpdateCells(new List<ResourceCellForDonationData>());
    }

    public override void ClearDonationInfo()
    {
        // Unlike the gun and add-on lists, the button state is left as it is.
        _resourceDonations.Clear();
    }

    protected override void _ClearDonatedCell()
    {
        // Counts are zeroed before Clear, while the list still refers to those cells.
        for (int i = 0, count = _resourceDonations.Count; i < count; i++)
        {
            _resourceDonations[i].donationCount = 0;
        }

        _resourceDonations.Clear();
    }

    public override void Donate()
    {
    }

    public override void CheckDonatable()
    {
    }
}
