/*
 * Grid that lists the three skill lines of one accessory. It clears its cells before adding new
 * ones, so no rows from an earlier accessory remain.
 */
using UnityEngine;
using MasterData;

public class CharacterAccessoryStatInfo : GridBase {

	public void UpdateCharacterAccessoryStat(uint accID, bool isMyCard = true)
    {
        ClearChilds();

        AddCells(new[] { new CharacterAccessoryStatInfoCellData(accID, CharacterAccessorySkillNumber.Skill1,isMyCard), new CharacterAccessoryStatInfoCellData(accID, CharacterAccessorySkillNumber.Skill2,isMyCard), 
            new CharacterAccessoryStatInfoCellData(accID, CharacterAccessorySkillNumber.Skill3,isMyCard) });

    }
}
