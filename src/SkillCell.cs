/*
 * Grid cell that creates one SkillInfo child from the prefab on its first data update and reuses
 * it afterwards, showing the skill ID and lock state taken from a SkillCellData.
 */
using UnityEngine;

public class SkillCell : GridCellBase
{
    public SkillInfo prefabSkillInfo;

    private SkillInfo _loadedSkillInfo;
	
    protected override void UpdateCellData(object data)
    {
        if (_loadedSkillInfo == null)
        {
            _loadedSkillInfo = PluginUtil.Instantiate(prefabSkillInfo, transform);
        }

        // The as cast gives null for any other type, and the field reads below then throw, so
        // callers must pass a SkillCellData.
        var _data = data as SkillCellData;
        _loadedSkillInfo.UpdateSkill(_data.skillID);
        _loadedSkillInfo.SetLock(_data.isLocked);
    }
}

public class SkillCellData
{
    public uint skillID;
    public bool isLocked;

    public SkillCellData(uint skill, bool isLock)
    {
        skillID = skill;
        isLocked = isLock;
    }
}
