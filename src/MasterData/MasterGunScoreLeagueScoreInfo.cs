/*
 * Pairs a league ID with the level it unlocks.
 */
using System;

namespace MasterData {
[Serializable]
public class MasterGunScoreLeagueScoreInfo
{
    public uint UnlockLeague_TLeague_ID;
    public uint UnlockLevel;
}
}
