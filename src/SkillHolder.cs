/*
 * Keeps skills keyed by skillData.skillID and passes Update, Enable and EnableSpeedCharge on to
 * each one.
 */
using System.Collections.Generic;

public class SkillHolder
{
    public Dictionary<int, SkillBase> skills = new Dictionary<int, SkillBase>();

    public void Update(float dt)
    {
        foreach (var v in skills)
        {
            v.Value.Update(dt);
        }
    }

    public void AddSkill(SkillBase skill)
    {
        // Dictionary.Add throws if a skill with the same ID is already held.
        skills.Add(skill.skillData.skillID, skill);
    }

    public void EraseSkill(int skillID)
    {
        skills.Remove(skillID);
    }

    public SkillBase GetSkill(int skillID)
    {
        // The indexer throws KeyNotFoundException for an unknown ID, while EraseSkill on a missing
        // ID does nothing.
        return skills[skillID];
    }

    public void EnableAll(bool Enable)
    {
        foreach( var v in skills )
        {
            v.Value.Enable(Enable);
        }
    }

    public void EnableSpeedChargeAll(float time)
    {
        foreach (var v in skills )
        {
            v.Value.EnableSpeedCharge(time);
        }
    }
}
