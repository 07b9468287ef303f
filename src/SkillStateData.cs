/*
 * Skill state record that adds the owning skill, hidden in the Inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class SkillStateData : StateDataBase
{
    [HideInInspector]
    public mfSkillBase skill;
}
