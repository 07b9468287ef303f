using MasterData;
using UnityEngine;

public class RegionCell : MonoBehaviour
{
    public UILabel regionName;
    [HideInInspector]
    public MasterFamilyRegion familyRegion;

    /// <summary>
    /// Keeps the region so selection code can read it back from the cell.
    /// </summary>
    public void UpdateUI(MasterFamilyRegion region)
    {
        familyRegion = region;
        regionName.text = region.Name;
    }
}
