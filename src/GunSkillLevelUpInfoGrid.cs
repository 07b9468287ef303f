/*
 * Builds a scrolling list of skill-level milestones for one gun. It reads the ordered level list
 * for the master ID and finds the last milestone at or below the player's gun level. It tags each
 * entry Old, Current or NotYet, adds the cells, and scrolls toward the current one. UpdateGunSkill
 * sets currentIdx and totalCount, and ResetPosition reads them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GunSkillLevelUpInfoGrid : GridBase 
{
    int totalCount = 0;
    int currentIdx = 0;

    // 테이블에 데이터가 Level 순이라는 전제 하에 작업.
    public void UpdateGunSkill(uint gunMasterID)
    {
        // Clears first, so an unknown ID leaves an empty grid.
        ClearChilds();
        if (!MasterTableClassified.Instance.player_gun_skillLevel_classified.ContainsKey(gunMasterID))
        {
            Debug.LogErrorFormat("GunSkillLevelUpInfoGrid Invalid Master ID : {0}", gunMasterID);
            return;
        }

        // Expects the player to own this gun; the lookup result is used directly.
        uint currentLevel = Singleton<LocalUserData>.Instance.GetGunInfo(gunMasterID).gun_level;
        List<uint> levelList = MasterTableClassified.Instance.player_gun_skillLevel_classified[gunMasterID];
        List<GunSkillLevelUpInfoGridCellData> dataList = new List<GunSkillLevelUpInfoGridCellData>();
        // Folds the list down to the last milestone at or below currentLevel. With levels [1,5,10]
        // and level 7, (1,5) gives 5 and (5,10) gives 5. A level below the first milestone gives
        // 0, so no entry is Current. A single-item list returns that item, and an empty list
        // throws InvalidOperationException.
        uint currentCellLevel = levelList.Aggregate((x, y) =>
        {
            if (x > currentLevel)
                return 0;
            if ((x <= currentLevel) && (currentLevel < y))
                return x;
            if (currentLevel >= y)
                return y;
            return 0;
        });
        totalCount = levelList.Count;
        currentIdx = 0;
        for (int i = 0; i < totalCount; i++)
        {
            // Only the matched milestone is Current. Others below the player's level are Old, and
            // the rest, including one equal to the level but unmatched, are NotYet.
            if (currentCellLevel == levelList[i])
            {
                dataList.Add(new GunSkillLevelUpInfoGridCellData(gunMasterID, levelList[i], GunSkillLevelUpInfoGridCellData.GunSkillLevelType.Current));
                currentIdx = i;
            }
            else
                dataList.Add(new GunSkillLevelUpInfoGridCellData(gunMasterID, levelList[i], levelList[i] < currentLevel ? GunSkillLevelUpInfoGridCellData.GunSkillLevelType.Old : GunSkillLevelUpInfoGridCellData.GunSkillLevelType.NotYet));
        }

        AddCells<GunSkillLevelUpInfoGridCellData>(dataList);
        ResetPosition();
    }

    public override void ResetPosition()
    {
        if (Panel != null)
        {
            Panel.clipOffset = new Vector2(0f, 0f);
            PluginUtil.InitLocalTransform(Panel.transform);
        }

        if (scrollView != null)
        {
            Vector2 po = NGUIMath.GetPivotOffset(scrollView.contentPivot);

            // The horizontal drag amount is index over count, so index 2 of 5 gives 0.4. It is set
            // once with the last flag false and then with it true.
            scrollView.SetDragAmount((float)currentIdx / (float)totalCount, po.y, false);
            scrollView.SetDragAmount((float)currentIdx / (float)totalCount, po.y, true);
        }

        if (alignScrollView != null)
        {
            alignScrollView.ResetPosition();
        }
    }
}
