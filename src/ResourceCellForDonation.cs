/*
 * Grid cell for picking how many units of one resource amount to donate. It shows a reward card
 * for the resource type and grays it out when the data marks the resource unavailable or the gauge
 * refuses. It also shows the picked count with a minus button. Unlike the gun cells it has no
 * hold-to-repeat and no warnings, and it adds no family points.
 */
using UnityEngine;

public class ResourceCellForDonation : GridCellBase
{
    public DonationResourceList resourceList;
    public RewardCard prefabRewardCard;
    public UILabel donationCountLabel;
    public UIButton minusButton;
    public GameObject selected;

    [HideInInspector]
    public uint donationCount = 0;

    RewardCard _loadedCard;
    ResourceCellForDonationData _cellData;

    public uint FamilyPoint
    {
        get
        {
            // Always 0, so the gauge is always asked about zero points.
            return 0u;
        }
    }

    public DonationResourceList.ResourceType ResourceType
    {
        get
        {
            if(null != _cellData)
            {
                return _cellData.resourceType;
            }
            // Reports None until data has been set.
            return DonationResourceList.ResourceType.None;
        }
    }

    protected override void UpdateCellData(object data)
    {
        _cellData = data as ResourceCellForDonationData;
        if(null == _loadedCard)
        {
            _loadedCard = PluginUtil.Instantiate(prefabRewardCard, transform);
        }

        // Each handled type passes its own fixed first argument to SetReward; other types leave
        // the card as it was.
        switch(_cellData.resourceType)
        {
            case DonationResourceList.ResourceType.DM:
                _loadedCard.SetReward(1, 0, _cellData.resourceAmount);
                break;
            case DonationResourceList.ResourceType.Gold:
                _loadedCard.SetReward(2, 0, _cellData.resourceAmount);
                break;
            case DonationResourceList.ResourceType.Gem:
                _loadedCard.SetReward(3, 0, _cellData.resourceAmount);
                break;
        }

        // Gray unless both the gauge and the data's availability flag allow a pick.
        if(resourceList.familyPointGauge.IsAbleToDonation(FamilyPoint) && _cellData.availableDonation)
        {
            _loadedCard.rewardIcon.SetGrayScale(false);
            _loadedCard.gradeBack.Texture.SetGrayScale(false);
        }
        else
        {
            _loadedCard.rewardIcon.SetGrayScale(true);
            _loadedCard.gradeBack.Texture.SetGrayScale(true);
        }

        if(0 < donationCount)
        {
            donationCountLabel.gameObject.SetActive(true);
            donationCountLabel.text = donationCount.ToString();
            minusButton.gameObject.SetActive(true);
            selected.SetActive(true);
        }
        else
        {
            donationCountLabel.gameObject.SetActive(false);
            minusButton.gameObject.SetActive(false);
            selected.SetActive(false);
        }
    }


    public void OnSelectCell()
    {
        // A refused pick is ignored silently; nothing caps the count here besides these two
        // checks.
        if(resourceList.familyPointGauge.IsAbleToDonation(FamilyPoint) && _cellData.availableDonation)
        {
            ++donationCount;
            resourceList.SetDonationInfo(this);
        }
    }

    public void OnDiselectCell()
    {
        // The count never goes below zero.
        if(0 < donationCount)
        {
            --donationCount;
            resourceList.SetDonationInfo(this);
        }
    }
}

public class ResourceCellForDonationData
{
    public DonationResourceList.ResourceType resourceType;
    public uint resourceAmount;
    /// <summary>
    /// The constructor always overwrites this default.
    /// </summary>
    public bool availableDonation = true;

    public ResourceCellForDonationData(DonationResourceList.ResourceType type, uint amount, bool avaliable)
    {
        resourceType = type;
        resourceAmount = amount;
        availableDonation = avaliable;
    }
}
