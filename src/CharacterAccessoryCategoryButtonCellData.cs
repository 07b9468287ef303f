/*
 * Carries a character master id and the category grid that created it, so each button cell can
 * report clicks back to that grid.
 */
using UnityEngine;

public class CharacterAccessoryCategoryButtonCellData
{
    public uint CharacterID;           // Character Master ID
    public CharacterAccessoryCategoryButtonGrid CategoryGrid;

    public CharacterAccessoryCategoryButtonCellData(uint characterID, CharacterAccessoryCategoryButtonGrid grid)
    {
        CharacterID = characterID;
        CategoryGrid = grid;
    }
}
