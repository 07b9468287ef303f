/*
 * Draws one skill-tier row. Sprites and label colours are picked by the tier and the cell state,
 * and the lock overlay shows only in LockState.
 */
using UnityEngine;

public class GunSkillTierCell : GridCellBase {

    public SpriteGradeArray spriteGradeSkillTier;

    public SpriteGradeColorArray spriteGradeBack;
    public LabelGradeArray labelGradeDesc;

    public LabelGradeArray labelUnlockLevel;
    public LabelGradeArray labelTierLevel;

    public GameObject Locked;

    protected override void UpdateCellData(object data) 
    {
        GunSkillTierCellData cell = data as GunSkillTierCellData;
        spriteGradeSkillTier.SetGrade((uint)cell.Tier);

        spriteGradeBack.SetGrade((uint)cell.State);
        labelGradeDesc.SetLabel(Localization.Get(cell.LocalKey), (uint)cell.State);

        // Shows the tier enum value plus one, so value 0 is shown as 1.
        labelTierLevel.SetLabel(Localization.Format("Label_Gun_Skill_Tier", (uint)cell.Tier + 1), (uint)cell.State);
        labelUnlockLevel.SetLabel(DefsString.ToLevelString(cell.UnlockLevel), (uint)cell.State);

        // CurState and UnlockState come before LockState in the enum, so only LockState passes
        // this test and shows the overlay.
        if ((uint)cell.State < (uint)GunSkillTierCellData.GunSkillTierCellState.LockState) 
        {
            Locked.SetActive(false);
        }
        else 
        {
            Locked.SetActive(true);
        }
    }
}
