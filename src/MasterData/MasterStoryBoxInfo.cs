/*
 * Holds one story box: difficulty, art, star count, reward pool ID, count and price.
 */
using System;

namespace MasterData {
[Serializable]
public class MasterStoryBoxInfo
{
    public uint     ID;
    public uint     Difficulty;
    public string   BoxArt;
    public uint     Star;
    public uint     PoolID;
    public uint     Count;
    public uint     PriceType;
    public uint     Price;
}
}
