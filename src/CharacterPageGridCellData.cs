/*
 * Page grid cell data that adds a character ID to the lock flag.
 */
using UnityEngine;

public class CharacterPageGridCellData : PageGridCellData 
{
    public uint CharacterID;

    public CharacterPageGridCellData(bool isLocked, uint charID) : base(isLocked)
    {
        this.CharacterID = charID;
    }
}
