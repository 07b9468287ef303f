/*
 * Shows the gun tier through the localized "Label_Gun_Skill_Tier" format.
 */
using UnityEngine;

public class GunSkillTier : MonoBehaviour 
{
    public UILabel labelTier;

    public void UpdateSkillTier(uint gunTier) 
    {
        labelTier.text = Localization.Format("Label_Gun_Skill_Tier",
            gunTier);
    }
}
