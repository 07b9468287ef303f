/*
 * Holds the shop costume record that one costume grid cell displays.
 */
using UnityEngine;

public class CharacterCostumeCellData
{
    public MasterData.MasterShop_Costume costumeInfo;

    public CharacterCostumeCellData(MasterData.MasterShop_Costume costume)
    {
        this.costumeInfo = costume;
    }
}
