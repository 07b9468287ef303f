/*
 * Binds one milestone cell: writes the level text to both labels and turns on exactly the one
 * state object that matches levelType.
 */
using UnityEngine;

public class GunSkillLevelUpInfoGridCell : GridCellBase 
{
    public UILabel labelLevel;
    public UILabel labelLevelNotYet;
    public GameObject objectOld;
    public GameObject objectCurrent;
    public GameObject objectNotYet;

    GunSkillLevelUpInfoGridCellData _cellData;

    protected override void UpdateCellData(object data)
    {
        _cellData = data as GunSkillLevelUpInfoGridCellData;
        string LVString = DefsString.ToLevelString(_cellData.gunLevel);
        labelLevel.text = labelLevelNotYet.text = LVString;
        objectOld.SetActive(_cellData.levelType == GunSkillLevelUpInfoGridCellData.GunSkillLevelType.Old);
        objectCurrent.SetActive(_cellData.levelType == GunSkillLevelUpInfoGridCellData.GunSkillLevelType.Current);
        objectNotYet.SetActive(_cellData.levelType == GunSkillLevelUpInfoGridCellData.GunSkillLevelType.NotYet);
    }
}
