/*
 * Holds two skill cooldown modifiers, with the time ratio defaulting to 1.
 */
using UnityEngine;

public class mfSkillAddStat
{
    public float coolReduceRatio;
    public float coolTimeRatio = 1.0f;
}
