/*
 * Cell data that pairs an accessory ID with one of its skill slots. It also carries whether the
 * card belongs to the player, since only the player's own cards can show skills as unlocked.
 */
using UnityEngine;
using MasterData;

public class CharacterAccessoryStatInfoCellData
{
    public uint accessoryID;
    public CharacterAccessorySkillNumber skillNumber;
    public bool IsMyCard;

    public CharacterAccessoryStatInfoCellData(uint accID, CharacterAccessorySkillNumber skill,bool isMyCard)
    {
        this.accessoryID = accID;
        this.skillNumber = skill;
        this.IsMyCard = isMyCard;
    }
}
