/*
 * Tab button for one donation category: it shows the localized category name and, when pressed,
 * asks its owning grid to select it, which disables this button and enables the rest.
 */
using UnityEngine;

public class DonationTabButtonGridCell : GridCellBase
{
    public UILabel categoryLabel;
    public UIButton categoryButton;

    DonationTabButtonGridCellData _cellData;

    public MAFIA.Family.DonationCategory Category
    {
        get
        {
            return _cellData.familyCategory;
        }
    }

    protected override void UpdateCellData(object data)
    {
        _cellData = data as DonationTabButtonGridCellData;
        // The key is built from the enum name: for a category named X the key is
        // DonationCategory_X.
        categoryLabel.text = Localization.Get(string.Format("DonationCategory_{0}", _cellData.familyCategory.ToString()));
        ButtonEnable(true);
    }

    public void OnSelectTab()
    {
        _cellData.tabButtonGrid.OnSelectTab(this);
    }

    public void ButtonEnable(bool value)
    {
        categoryButton.isEnabled = value;
    }
}

/// <summary>
/// Pairs a category with the grid that owns its tab.
/// </summary>
public class DonationTabButtonGridCellData
{
    public MAFIA.Family.DonationCategory familyCategory;
    public DonationTabButtonGrid tabButtonGrid;

    public DonationTabButtonGridCellData(MAFIA.Family.DonationCategory category, DonationTabButtonGrid grid)
    {
        familyCategory = category;
        tabButtonGrid = grid;
    }
}
