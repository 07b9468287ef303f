/*
 * Data for one cell of the level-up grid: gun master ID, milestone level, and whether that
 * milestone is passed, current or ahead.
 */
using UnityEngine;

public class GunSkillLevelUpInfoGridCellData
{
    public enum GunSkillLevelType
    {
        Old, Current, NotYet
    }
    
    public uint gunMasterID;
    public uint gunLevel;
    public GunSkillLevelType levelType;

    public GunSkillLevelUpInfoGridCellData(uint id, uint level, GunSkillLevelType type)
    {
        gunMasterID = id;
        gunLevel = level;
        levelType = type;
    }
}
