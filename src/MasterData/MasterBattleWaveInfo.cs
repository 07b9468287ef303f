using System;
using System.Collections.Generic;
using Singleton;

namespace MasterData {
/// <summary>
/// 배틀 진행 Wave 정보.
/// </summary>
[Serializable]
public class MasterBattleWaveInfo {
    /// <summary>ID.</summary>
	public uint ID;
	/// <summary>설명</summary>
	public string Desc;
    /// <summary>M1 캐릭터 스폰.</summary>
    public uint M1_TSpawn_ID;
    /// <summary>M2 캐릭터 스폰.</summary>
    public uint M2_TSpawn_ID;
    /// <summary>M3 캐릭터 스폰.</summary>
    public uint M3_TSpawn_ID;
    /// <summary>M4 캐릭터 스폰.</summary>
    public uint M4_TSpawn_ID;
    /// <summary>F1 캐릭터 스폰.</summary>
    public uint F1_TSpawn_ID;
    /// <summary>F2 캐릭터 스폰.</summary>
    public uint F2_TSpawn_ID;
    /// <summary>F3 캐릭터 스폰.</summary>
    public uint F3_TSpawn_ID;
    /// <summary>F4 캐릭터 스폰.</summary>
    public uint F4_TSpawn_ID;
    /// <summary>대전 로비 웨이브 표시 판넬</summary>
    public string WavePlate_RSprite;
    /// <summary>
    /// Localization keys for the wave's lobby text.
    /// </summary>
    public string WaveLocal1;
    public string WaveLocal2;
    public string WaveGoal_Name;
    public string WaveGoal_Desc;

	/// <summary>
	/// 웨이브의 모든 스폰에서 로드할 에셋 목록.
	/// </summary>
	/// <returns>The load asset key list.</returns>
	/// <param name="assetType">Asset type.</param>
	public List<PrepareAsset> GetLoadAssetKeyList(LoadedAssetType assetType) {
		
		// Eight spawn slots, M1 to M4 and F1 to F4, are collected in that fixed order. Missing
		// spawns are skipped, and shared assets can appear more than once.
		List<PrepareAsset> retVal = new List<PrepareAsset>();

		MasterSpawnInfo spawnData = Singleton<CSVManager>.Instance.spawnTable.GetInfo(M1_TSpawn_ID);
		if (spawnData != null) {
			retVal.AddRange(spawnData.GetLoadAssetKeyList(assetType));
		}
		spawnData = Singleton<CSVManager>.Instance.spawnTable.GetInfo(M2_TSpawn_ID);
		if (spawnData != null) {
			retVal.AddRange(spawnData.GetLoadAssetKeyList(assetType));
		}
		spawnData = Singleton<CSVManager>.Instance.spawnTable.GetInfo(M3_TSpawn_ID);
		if (spawnData != null) {
			retVal.AddRange(spawnData.GetLoadAssetKeyList(assetType));
		}
		spawnData = Singleton<CSVManager>.Instance.spawnTable.GetInfo(M4_TSpawn_ID);
		if (spawnData != null) {
			retVal.AddRange(spawnData.GetLoadAssetKeyList(assetType));
		}
		spawnData = Singleton<CSVManager>.Instance.spawnTable.GetInfo(F1_TSpawn_ID);
		if (spawnData != null) {
			retVal.AddRange(spawnData.GetLoadAssetKeyList(assetType));
		}
		spawnData = Singleton<CSVManager>.Instance.spawnTable.GetInfo(F2_TSpawn_ID);
		if (spawnData != null) {
			retVal.AddRange(spawnData.GetLoadAssetKeyList(assetType));
		}
		spawnData = Singleton<CSVManager>.Instance.spawnTable.GetInfo(F3_TSpawn_ID);
		if (spawnData != null) {
			retVal.AddRange(spawnData.GetLoadAssetKeyList(assetType));
		}
		spawnData = Singleton<CSVManager>.Instance.spawnTable.GetInfo(F4_TSpawn_ID);
		if (spawnData != null) {
			retVal.AddRange(spawnData.GetLoadAssetKeyList(assetType));
		}

		return retVal;
		
	}
}
}
