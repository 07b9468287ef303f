using System;
using System.Collections.Generic;
using MafiaPacket;
using Singleton;

namespace MasterData {
/// <summary>
/// 플레이어 정보.
/// </summary>
[Serializable]
public class MasterPlayerInfo {
    /// <summary>ID.</summary>
    public uint ID;
	/// <summary>이름.</summary>
	public string Name;
	/// <summary>플레이어 타입.</summary>
	public string PlayerType;
	/// <summary>설명</summary>
	public string Desc;
	/// <summary>차량.</summary>
	public uint CarID;
    /// <summary>드라이버.</summary>
	public uint Driver;
    /// <summary>패신저1.</summary>
	public uint Passenger1;
    /// <summary>패신저2.</summary>
	public uint Passenger2;
    /// <summary>패신저3.</summary>
	public uint Passenger3;
    /// <summary>패신저4.</summary>
	public uint Passenger4;
    /// <summary>연출에서 사용하는 이름.</summary>
	public string PlayerCutsceneName;
	/// <summary>
	/// [AdditionalData]
	/// 1. 플레이어 타입 enum
	/// </summary>
	SpawnTypeEnum PlayerTypeEnum;
    /// <summary>
    /// [AdditionalData]
    /// 1. 플레이어 타입을 파싱해 캐시해 두고 반환한다.
    /// </summary>
	public SpawnTypeEnum GetPlayerType {
		get {
			// SpawnInitial, the default, means not yet parsed. A PlayerType that names it is parsed
			// again on every read. An unknown name makes Enum.Parse throw.
			if (PlayerTypeEnum == SpawnTypeEnum.SpawnInitial) {
				PlayerTypeEnum = (SpawnTypeEnum)Enum.Parse(typeof(SpawnTypeEnum), PlayerType);
			}
			return PlayerTypeEnum;
		}
    }
    /// <summary>
    /// NPC 전용. NPC가 사용하는 데이터.
    /// </summary>
    public List<PrepareAsset> GetLoadAssetKeyListForNPCPlayer(LoadedAssetType assetType)
    {
        List<PrepareAsset> data = new List<PrepareAsset>();

        // The NPC tables are used here, not the player tables. Missing IDs, including zero if it
        // has no row, are skipped.
        MasterCarInfo car = Singleton<CSVManager>.Instance.carNpcTable.GetInfo(CarID);
        if (car != null)
            data.AddRange(car.GetLoadAssetKeyList(assetType));

        // The driver and the four passengers are all looked up in the same NPC character table.
        // Assets are appended in order, and duplicates are not removed.
        MasterCharacterInfo chr = Singleton<CSVManager>.Instance.characterNpcTable.GetInfo(Driver);
        if (chr != null)
            data.AddRange(chr.GetLoadAssetKeyList(assetType));

        chr = Singleton<CSVManager>.Instance.characterNpcTable.GetInfo(Passenger1);
        if (chr != null)
            data.AddRange(chr.GetLoadAssetKeyList(assetType));

        chr = Singleton<CSVManager>.Instance.characterNpcTable.GetInfo(Passenger2);
        if (chr != null)
            data.AddRange(chr.GetLoadAssetKeyList(assetType));

        chr = Singleton<CSVManager>.Instance.characterNpcTable.GetInfo(Passenger3);
        if (chr != null)
            data.AddRange(chr.GetLoadAssetKeyList(assetType));

        chr = Singleton<CSVManager>.Instance.characterNpcTable.GetInfo(Passenger4);
        if (chr != null)
            data.AddRange(chr.GetLoadAssetKeyList(assetType));

        return data;
    }
}
}
