/*
 * Shows one donation entry in a grid cell as a count-prefixed name, and shows or hides the
 * new-marker icon from the entry's flag.
 */
using UnityEngine;
using MasterData;

public class DonationInfoGridCell : GridCellBase
{
    public UILabel info;
    public GameObject newIcon;

    protected override void UpdateCellData(object data)
    {
        var donationData = data as DonationListPopupData.DonationInfo;
        // Data of any other type leaves the cell as it was.
        if(null != donationData)
        {
            info.text = string.Format("x{0} {1}", donationData.count, donationData.name);
            if(donationData.isNew)
            {
                newIcon.SetActive(true);
            }
            else
            {
                newIcon.SetActive(false);
            }
        }
    }
}
