/*
 * Holds one spawn type row: for each of four slots P1 to P4, a player type name, a spawn type name
 * and a spawn time.
 */
using System;

namespace MasterData {
/// <summary>
/// 스폰 타입 정보.
/// </summary>
[Serializable]
public class MasterSpawnTypeInfo
{
	public uint ID;
	public string Desc;
	public string P1_PlayerType;
	public string P1_SpawnType;
	public double P1_SpawnTime;
	public string P2_PlayerType;
	public string P2_SpawnType;
	public double P2_SpawnTime;
	public string P3_PlayerType;
	public string P3_SpawnType;
	public double P3_SpawnTime;
	public string P4_PlayerType;
	public string P4_SpawnType;
	public double P4_SpawnTime;
}
}
