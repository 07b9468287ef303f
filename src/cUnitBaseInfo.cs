/*
 * Holds a unit ID and its skills keyed by int. Clone copies the ID and builds a new map with each
 * skill cloned, leaving an empty map when the source has none.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class cUnitBaseInfo
{
    public int nUnitId;

    public Dictionary<int, cSkillInfo> skills;

    public cUnitBaseInfo()
    {
    }

    protected cUnitBaseInfo(cUnitBaseInfo that)
    {
        this.nUnitId = that.nUnitId;
        this.skills = new Dictionary<int, cSkillInfo>();
        if (that.skills != null)
        {
            foreach (KeyValuePair<int, cSkillInfo> kv in that.skills)
            {
                this.skills.Add(kv.Key, kv.Value.Clone());
            }
        }
    }

    public virtual cUnitBaseInfo Clone()
    {
        return new cUnitBaseInfo(this);
    }
}
