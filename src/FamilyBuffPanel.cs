/*
 * Fills a grid with family buff cells for one family level, either the local user's current level
 * or a given level.
 */
using UnityEngine;

using System.Linq;

public class FamilyBuffPanel : MonoBehaviour
{
    public UIScrollView buffScrollView;
    public GridBase buffGrid;

	public void Init()
	{
        // Clearing first keeps cells from an earlier level from staying in the grid.
        buffGrid.ClearChilds();

        MasterData.MasterFamilyBuff[] datas = MasterTable.Instance.GetMasterFamilyBuff(Singleton.Singleton<LocalUserData>.Instance.family.family_level);
        buffGrid.AddCells<FamilyBuffCellData>(datas.Select(x => new FamilyBuffCellData(x, -1f)).ToArray());
    }

    public void UpdateFamilyLevel(uint toLevel)
    {
        buffGrid.ClearChilds();

        MasterData.MasterFamilyBuff[] datas = MasterTable.Instance.GetMasterFamilyBuff(toLevel);
        // Each cell gets 0.2 times its index (0, 0.2, 0.4…), whereas Init passes -1 to every cell.
        buffGrid.AddCells<FamilyBuffCellData>(datas.Select((x, index) => new FamilyBuffCellData(x, 0.2f * index)).ToArray());
    }
}
