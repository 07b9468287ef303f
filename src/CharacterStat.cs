/*
 * Fills the level, HP, armour and regeneration labels from a character master record, with group
 * separators in the numbers.
 */
using UnityEngine;

public class CharacterStat : MonoBehaviour
{
    public UILabel labelLevel;
    public UILabel labelHP;
    public UILabel labelArmor;
    public UILabel labelRegen;

    public void UpdateCharacter(MasterData.MasterCharacterInfo character)
    {
        this.labelLevel.text = DefsString.ToLevelString(character.Level);
        this.labelHP.text = character.HP.ToString("N0");
        this.labelArmor.text = character.Armor.ToString("N0");
        this.labelRegen.text = character.HPRegen.ToString("N0");
    }
}
