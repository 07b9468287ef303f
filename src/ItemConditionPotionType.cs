/*
 * Item condition that allows use once the owner's HP ratio drops below a random threshold. The
 * threshold is drawn between the min and max ratios on Init and redrawn on ReSet.
 */
using System;
using UnityEngine;

public class ItemConditionPotionType : ItemConditionBase
{
    private float maxHPRatio = 0f;
    private float minHPRatio = 0f;
    private float goalHp = 0f;
    public ItemConditionPotionType()
    {
    }

    public void Init(float conditionMaxHPRatio, float conditionMinHPRatio)
    {
        maxHPRatio = conditionMaxHPRatio;
        minHPRatio = conditionMinHPRatio;
        goalHp = UnityEngine.Random.Range(minHPRatio, maxHPRatio);
    }

    public void ReSet()
    {
        goalHp = UnityEngine.Random.Range(minHPRatio, maxHPRatio);
    }

    public override bool IsCanUse()
    {
        float calHp = 1f;
        // A missing owner or health, or an HP ratio of zero or less, reports not usable. Example:
        // with goalHp 0.4, an HP ratio of 0.3 returns true and 0.5 returns false.
        if (Onwer != null && Onwer.health != null && Onwer.health.currentHPRatio > 0f)
        {
            calHp = Onwer.health.currentHPRatio;
        }
        else
            return false;

        if (goalHp > Onwer.health.currentHPRatio)
            return true;
        else
            return false;
    }


}
