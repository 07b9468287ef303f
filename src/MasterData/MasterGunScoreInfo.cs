/*
 * Holds the rarity and level weights used for one gun rarity.
 */
using System;

namespace MasterData {
[Serializable]
public class MasterGunScoreInfo
{
    public uint Rarity_TGunRarity_ID;
    public float RarityWeight;
    public float LevelWeight;
}
}
